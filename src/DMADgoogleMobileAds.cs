/*
 * Wraps Google Mobile Ads for a bottom smart banner, a medium-rectangle exit banner and
 * interstitials. Start initializes the SDK, creates both banners so they stay hidden until shown,
 * and begins loading the first interstitial. The interstitial-loaded flag is set by the load
 * callback and cleared on close, when the next interstitial is requested. Open and close events
 * are forwarded to DMADInterstitialManager.
 */
using UnityEngine;

public class DMADGoogleMobileAds : DMADFrame
{
	GoogleMobileAdBanner smartBanner;
	GoogleMobileAdBanner exitBanner;

	bool isInterstitialLoaded;

	void Start ()
	{
		GoogleMobileAd.Init();

		GoogleMobileAd.AddKeyword( "game" );

		smartBanner = GoogleMobileAd.CreateAdBanner( TextAnchor.LowerCenter, GADBannerSize.SMART_BANNER );
		smartBanner.OnLoadedAction += OnBannerLoaded;
		smartBanner.ShowOnLoad = false;

		// Worked example: with Screen.height 1280, the limit is (1280 - 250) * 0.5 = 515. An exit
		// panel of height 400 gets a centred banner; a panel of height 600 gets a top-anchored
		// one.
		if( DMUIExitPanel.Height < ( Screen.height - 250 ) * 0.5f )
		{
			exitBanner = GoogleMobileAd.CreateAdBanner( TextAnchor.MiddleCenter, GADBannerSize.MEDIUM_RECTANGLE );
		}
		else
		{
			exitBanner = GoogleMobileAd.CreateAdBanner( TextAnchor.UpperCenter, GADBannerSize.MEDIUM_RECTANGLE );
		}

		exitBanner.OnLoadedAction += OnBannerLoaded;
		exitBanner.ShowOnLoad = false;

		GoogleMobileAd.OnInterstitialLoaded += OnInterstisialsLoaded;
		GoogleMobileAd.OnInterstitialOpened += OnInterstitialOpened;
		GoogleMobileAd.OnInterstitialClosed += OnInterstisialsClosed;
		GoogleMobileAd.LoadInterstitialAd();
	}

	void OnBannerLoaded( GoogleMobileAdBanner _banner )
	{
		// Unsubscribing inside the handler makes it run only on each banner's first load.
		_banner.OnLoadedAction -= OnBannerLoaded;
	}
	void OnInterstisialsLoaded()
	{
		isInterstitialLoaded = true;
	}
	void OnInterstitialOpened()
	{
		DMADInterstitialManager.Instance.DidShow();
	}
	void OnInterstisialsClosed()
	{
		DMADInterstitialManager.Instance.DidClose();

		isInterstitialLoaded = false;
		GoogleMobileAd.LoadInterstitialAd();
	}

	#region public function
	#region banner
	/// only smartBanner
	public override bool HasBannerAD()
	{
		if( this.smartBanner == null ) return false;
		
		return this.smartBanner.IsLoaded;
	}
	/// show only smartBanner
	public override void ShowBannerAD()
	{
		// Call only after Start has created the banner.
		this.smartBanner.Show();
	}
	/// hide only smartBanner
	public override void HideBannerAD()
	{
		this.smartBanner.Hide();
	}
	#endregion
	#region interstitial
	public override bool HasInterstitial()
	{
		return isInterstitialLoaded;
	}
	public override void ShowInterstitial()
	{
		GoogleMobileAd.ShowInterstitialAd();
	}
	#endregion
	#region exit
	/// only exitBanner
	public override bool HasExitAD()
	{
		if( this.exitBanner == null ) return false;

		return this.exitBanner.IsLoaded;
	}
	/// only exitBanner
	public override void ShowExitAD()
	{
		this.exitBanner.Show();
	}
	/// hide only exitBanner
	public override void HideExitAD()
	{
		this.exitBanner.Hide();
	}
	#endregion
	#endregion
}
