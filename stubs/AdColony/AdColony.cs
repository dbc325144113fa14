// Stand-in for the AdColony SDK's rewarded video (V4VC): zones are ready once configured; showing
// one reports it on the engine's output and raises started, reward and finished in that order.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class AdColony
{
    public static Action OnVideoStarted;
    public static Action<bool> OnVideoFinished;
    public static Action<bool, string, int> OnV4VCResult;
    /// <summary>The reward a zone attaches to a watched video.</summary>
    const int VideoReward = 1;
    static readonly HashSet<string> zones = new HashSet<string>();
    static AdColony() { Engine.Quitting += () => { zones.Clear(); OnVideoStarted = null; OnVideoFinished = null; OnV4VCResult = null; }; }

    public static void Configure(string appVersion, string appId, params string[] zoneIds) { zones.UnionWith(zoneIds); }
    public static bool IsV4VCAvailable(string zoneId) { return zones.Contains(zoneId); }
    public static void ShowV4VC(bool popup, string zoneId)
    {
        if (!zones.Contains(zoneId)) return;
        Engine.Report("ad: adcolony rewarded video");
        OnVideoStarted?.Invoke();
        OnV4VCResult?.Invoke(true, "chips", VideoReward);
        OnVideoFinished?.Invoke(true);
    }
}
