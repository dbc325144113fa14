// Replacement for UniRate: it counts uses (one a launch, kept in PlayerPrefs), asks
// ShouldUniRatePromptForRating once a prompt is due, and RateIfNetworkAvailable opens the store
// page of applicationBundleID and raises OnUserAttemptToRate.
using System;
using UnityEngine;

public class UniRate : MonoBehaviour
{
    const string UsesKey = "UniRateUseCount";
    const int UsesUntilPrompt = 10;

    static UniRate current;
    public static UniRate Instance
    {
        get
        {
            if (!current) current = new GameObject("UniRateManager").AddComponent<UniRate>();
            return current;
        }
    }

    public int appStoreID;
    public string applicationBundleID;
    public event Func<bool> ShouldUniRatePromptForRating;
    public event Action OnUserAttemptToRate;

    void Start()
    {
        int uses = PlayerPrefs.GetInt(UsesKey, 0) + 1;
        PlayerPrefs.SetInt(UsesKey, uses);
        if (uses >= UsesUntilPrompt && ShouldUniRatePromptForRating != null && ShouldUniRatePromptForRating())
            Engine.Report("rate prompt: would you rate this app?");
    }

    public void RateIfNetworkAvailable()
    {
        Application.OpenURL("market://details?id=" + applicationBundleID);
        OnUserAttemptToRate?.Invoke();
    }
}
