// Stand-in for the Android plug-in's GoogleMobileAd (banners and interstitials): every ad loads at
// once; showing one reports it on the engine's output and raises its events in a network's order.
using System;
using UnityEngine;

public enum GADBannerSize { BANNER, SMART_BANNER, MEDIUM_RECTANGLE }

public class GoogleMobileAdBanner
{
    readonly TextAnchor anchor;
    readonly GADBannerSize size;
    public Action<GoogleMobileAdBanner> OnLoadedAction = delegate { };
    public bool ShowOnLoad { get; set; } = true;
    /// <summary>
    /// IsLoaded is fixed at true here and OnLoadedAction is never raised, whereas the plug-in's
    /// banner reports loaded only once the network has delivered an ad.
    /// </summary>
    public bool IsLoaded { get { return true; } }
    internal GoogleMobileAdBanner(TextAnchor anchor, GADBannerSize size) { this.anchor = anchor; this.size = size; }
    public void Show() { Engine.Report("ad: banner " + size + " shown at " + anchor); }
    public void Hide() { Engine.Report("ad: banner " + size + " hidden"); }
}

public static class GoogleMobileAd
{
    public static event Action OnInterstitialLoaded;
    public static event Action OnInterstitialOpened;
    public static event Action OnInterstitialClosed;
    static GoogleMobileAd() { Engine.Quitting += () => OnInterstitialLoaded = OnInterstitialOpened = OnInterstitialClosed = null; }

    public static void Init() { }
    public static void AddKeyword(string keyword) { }
    public static GoogleMobileAdBanner CreateAdBanner(TextAnchor anchor, GADBannerSize size) { return new GoogleMobileAdBanner(anchor, size); }
    public static void LoadInterstitialAd() { OnInterstitialLoaded?.Invoke(); }
    public static void ShowInterstitialAd()
    {
        Engine.Report("ad: admob interstitial");
        OnInterstitialOpened?.Invoke();
        OnInterstitialClosed?.Invoke();
    }
}
