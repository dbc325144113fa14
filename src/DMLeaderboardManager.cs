/*
 * Keeps one scene-wide instance that forwards leaderboard display and score reports to a
 * DMGooglePlayServiceManager found or added on the same GameObject in Start.
 */
using UnityEngine;

public class DMLeaderboardManager : MonoBehaviour
{
    #region Singleton pattern
    protected static DMLeaderboardManager instance = null;

    public static DMLeaderboardManager Instance
    {
        get
        {
            return instance;
        }
    }

    void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(this.gameObject);
            return;
        }
        instance = this;
    }

    void OnApplicationQuit()
    {
        instance = null;
    }
    #endregion

    #region member variable
    DMGooglePlayServiceManager googlePlayServiceManager;
    #endregion

    #region initialize
    void Start()
    {
        googlePlayServiceManager = gameObject.GetComponent<DMGooglePlayServiceManager>();
        if (googlePlayServiceManager == null)
        {
            googlePlayServiceManager = gameObject.AddComponent<DMGooglePlayServiceManager>();
        }
    }
    #endregion

    public void ShowLeaderboardBestScore()
    {
        // Unlike ReportScore this has no check, so it must not be called before Start has set the
        // field.
        googlePlayServiceManager.ShowLeaderboardBestScore();
    }

    /// 게임 종료 시 고득점 리더보드에 점수를 전송한다.
    public void ReportScore(int score)
    {
        if (googlePlayServiceManager)
        {
            // The int score widens to the long that the service method takes.
            googlePlayServiceManager.ReportScore(score);
        }
    }
}
