/*
 * Connects Chartboost's static SDK events to the game's ad managers and exposes Chartboost ads
 * through the DMADFrame overrides. Handlers are attached in OnEnable and detached in OnDisable, so
 * a disabled component stays off the static events. Start pre-caches interstitial, rewarded video
 * and more-apps ads and turns on auto-caching. The interstitial close handler and the
 * rewarded-video completion handler each request a fresh cache. Every cache, query and show call
 * uses CBLocation.Default.
 */
using ChartboostSDK;

public class DMADChartboost : DMADFrame
{
	void OnEnable()
	{
		Chartboost.didDisplayInterstitial += didDisplayInterstitial;
		Chartboost.didClickInterstitial += didClickInterstitial;
		Chartboost.didCloseInterstitial += didCloseInterstitial;

		Chartboost.didCloseRewardedVideo += didCloseRewardedVideo;
		Chartboost.didCompleteRewardedVideo += didCompleteRewardedVideo;
		Chartboost.didDisplayRewardedVideo += didDisplayRewardedVideo;
		Chartboost.didDismissMoreApps += didDismissMoreApps;
	}
	/// <summary>
	/// Each handler added in OnEnable must be removed here as well, or the static event keeps
	/// calling this component after it is disabled or destroyed.
	/// </summary>
	void OnDisable()
	{
		Chartboost.didDisplayInterstitial -= didDisplayInterstitial;
		Chartboost.didClickInterstitial -= didClickInterstitial;
		Chartboost.didCloseInterstitial -= didCloseInterstitial;

		Chartboost.didCloseRewardedVideo -= didCloseRewardedVideo;
		Chartboost.didCompleteRewardedVideo -= didCompleteRewardedVideo;
		Chartboost.didDisplayRewardedVideo -= didDisplayRewardedVideo;
		Chartboost.didDismissMoreApps -= didDismissMoreApps;
	}

	void Start ()
	{
		Chartboost.cacheInterstitial( CBLocation.Default );
		Chartboost.cacheRewardedVideo( CBLocation.Default );
		Chartboost.cacheMoreApps( CBLocation.Default );
		Chartboost.setAutoCacheAds( true );
	}

	#region interstitial delegate
	void didDisplayInterstitial( CBLocation location )
	{
		DMADInterstitialManager.Instance.DidShow();
	}
	void didClickInterstitial( CBLocation location )
	{
		DMADInterstitialManager.Instance.DidClose();
	}
	void didCloseInterstitial( CBLocation location )
	{
		DMADInterstitialManager.Instance.DidClose();

		// Requesting the next interstitial as soon as one closes lets a later HasInterstitial
		// check return true.
		Chartboost.cacheInterstitial( CBLocation.Default );
	}
	void didCloseRewardedVideo( CBLocation location )
	{
		DMADRewardVideoManager.Instance.DidClose();
	}
	/// <summary>
	/// The reward amount comes from the SDK and is passed through unchanged.
	/// </summary>
	void didCompleteRewardedVideo( CBLocation location, int reward )
	{
		DMADRewardVideoManager.Instance.DidComplete( reward );

		Chartboost.cacheRewardedVideo( CBLocation.Default );
	}
	void didDisplayRewardedVideo( CBLocation location )
	{
		DMADRewardVideoManager.Instance.DidShow();
	}
	void didDismissMoreApps( CBLocation location )
	{
		DMADMoreAppsManager.Instance.DidClose();
	}
	#endregion

	#region interstitial
	public override bool HasInterstitial()
	{
		return Chartboost.hasInterstitial( CBLocation.Default );
	}
	public override void ShowInterstitial()
	{
		Chartboost.showInterstitial( CBLocation.Default );
	}
	#endregion
	#region moreApp method
	public override bool HasMoreApps()
	{
		return Chartboost.hasMoreApps( CBLocation.Default );
	}
	public override void ShowMoreApps()
	{
		Chartboost.showMoreApps( CBLocation.Default );
	}
	#endregion
	#region reward video method
	public override bool HasRewardVideo()
	{
		return Chartboost.hasRewardedVideo( CBLocation.Default );
	}
	public override void ShowRewardVideo()
	{
		Chartboost.showRewardedVideo( CBLocation.Default );
	}
	#endregion
}
