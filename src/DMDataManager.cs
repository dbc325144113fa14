/*
 * Keeps the game's persistent state in PlayerPrefs and the anti-cheat ObscuredPrefs: score, chips,
 * items, play counts, user name and photo, purchases and localized prices. It also paces
 * full-screen ads and gates the rating prompt. Create must run first, because it configures
 * encryption and the cheat detectors, loads counters and items, and adds ad managers unless
 * remove-ads was bought. A round then flows through FinishPlayMode, StartResultMode and
 * StartHomeMode, which banks rewards, updates the best score, may show one full-screen ad and
 * resets the round. Writes only set dirty flags, and Save flushes each store only when its flag is
 * set.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;

using CodeStage.AntiCheat.Detectors;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// The integer values index arrItemCount, so Create's loop bound of 2 must match the number of
/// members.
/// </summary>
public enum DMItemType
{
	Ice,
	Fill
}

public class DMDataManager : MonoBehaviour
{
	/// <summary>
	/// ItemPrice is also the default chip balance when none is saved, and the video-share reward.
	/// </summary>
	public const int ItemPrice = 50;
	public const int MinVideoShareRewardScore = 30;

	// Save (count)
	const string strBoughtChipCount						= "bcc";
	const string strPlayCount							= "pc";

	// Save (etc)		
	const string strSavedUserName						= "sun";
	const string strSavedVideoShareFaceCamOption		= "svsfco";

	// Save (stat)
	const string strPlayingCountAllMode					= "pcam";

	// ObscuredSave
	const string strBestScoreObscured					= "bs";
	/// <summary>
	/// Item counts are stored per type by appending the numeric type, so Fill uses the key "icp1".
	/// </summary>
	const string strItemCountPrefObscured				= "icp";
	const string strChipAmountObscured					= "ca";

	// LocalizedPrice
	const string strLocalizedRemoveAds					= "lra";
	const string strLocalizedChip_1						= "lc_1";
	const string strLocalizedChip_5						= "lc_5";
	const string strLocalizedChip_10					= "lc_10";

	// Buy
	const string strBuyIAPRemoveAds						= "biapra";

	// Rate
	const string strAttemptToRate						= "atr";

	// Counter
	int boughtChipCount;
	int playCount;
	
	// User's Photo
	Texture userPhotoTex;

	// Contest
	ObscuredInt bestScoreObscured;
	ObscuredInt currScoreObscured;
	ObscuredInt[] arrItemCount;

	// Reward
	ObscuredInt playItemChipRewardAmountObscured;
	ObscuredInt playResultRewardAmountObscured;

	// Rate
	bool isRateConditionDone;
	bool canRate;
	bool isShownRatePopUp;
	
	// AD IAP
	DMADInterstitialManager adInterstitialManager;
	DMADMoreAppsManager adAppWallManager;
	DMADSurveyManager adSurveyManager;
	DMADBannerManager adBannerManager;
	DMADExitManager adExitManager;
	
	/// <summary>
	/// Times are in seconds from Time.realtimeSinceStartup, so the delays are 180, 300 and 240
	/// seconds.
	/// </summary>
	float lastInterstitialShownTime;
	float NextInterstitialMinAppearDelay = 60.0f * 3;
	float NextInterstitialMaxAppearDelay = 60.0f * 5;
	float NextInterstitialAvgAppearDelay = 60.0f * 4;
	float nextInterstitialAppearDelay = 60.0f * 3;

	#region Singleton
	/// instance of this class
	protected static DMDataManager instance = null;
	/// access for instance of this class
	public static DMDataManager Instance
	{
		get { return instance; }
	}
	void Awake()
	{
		// The first instance wins, and any later duplicate destroys its own GameObject.
		if( instance != null && instance != this )
		{
			Destroy( gameObject );
			return;
		}
		else
		{
			instance = this;
		}
	}
	#endregion
	#region OnApplicationQuit
	void OnApplicationQuit()
	{
		Save();

		instance = null;
	}
	#endregion
	public bool needToObscuredPrefSave
	{
		get;
		set;
	}
	public bool needToPlayerPrefSave
	{
		get;
		set;
	}
	public void Save()
	{
		// Each flag is cleared before its flush, so repeated Save calls without new writes do
		// nothing.
		if( needToObscuredPrefSave == true )
		{
			needToObscuredPrefSave = false;
			ObscuredPrefs.Save();
		}

		if( needToPlayerPrefSave == true )
		{
			needToPlayerPrefSave = false;
			PlayerPrefs.Save();
		}
	}

	#region Data Initialize
	public void Create()
	{
		// Create Instance
		instance = this;

		// Set Language
		SetLocalizationLanguage();

		// Obscured Encoding key
		ObscuredInt.SetNewCryptoKey( 911421 );
		
		ObscuredPrefs.SetNewCryptoKey( "step" );
		ObscuredPrefs.onAlterationDetected = OnAlterationDetected;
		ObscuredPrefs.lockToDevice = ObscuredPrefs.DeviceLockLevel.Strict;
		ObscuredPrefs.onPossibleForeignSavesDetected = OnPossibleForeignSavesDetected;
		ObscuredPrefs.ForceLockToDeviceInit();

		// cheating detect
		ObscuredCheatingDetector.StartDetection( OnObscuredTypeCheatingDetected );

		SpeedHackDetector.StartDetection( OnSpeedHackDetected );

		// Count
		playCount				= PlayerPrefs.GetInt( strPlayCount, 0 );
		boughtChipCount			= PlayerPrefs.GetInt( strBoughtChipCount, 0 );

		// Worked example: a player with any chip purchase waits 300 s. A non-buyer with 51 or more
		// plays waits 240 s, and everyone else waits 180 s.
		nextInterstitialAppearDelay = NextInterstitialMinAppearDelay;
		if( boughtChipCount > 0 )
		{
			nextInterstitialAppearDelay = NextInterstitialMaxAppearDelay;
		}
		else if( playCount > 50 )
		{
			nextInterstitialAppearDelay = NextInterstitialAvgAppearDelay;
		}

		// User's info
		StartCoroutine( "EnuLoadUserPhoto" );

		// Video Share
		DMGameManager.Instance.selectedVideoShareFaceCamOption = ( DMVideoShareFaceCamOption )PlayerPrefs.GetInt( strSavedVideoShareFaceCamOption, 0 );

		// Rate
		UniRate.Instance.ShouldUniRatePromptForRating += ShouldUniRatePromptForRating;
		UniRate.Instance.OnUserAttemptToRate += OnUserAttemptToRate;

		// AD
		if( ObscuredPrefs.GetBool( strBuyIAPRemoveAds ) == false )
		{
			// Requires a child named "AD"; without it Find returns null and the AddComponent calls
			// fail.
			Transform adTrans = transform.Find( "AD" );
			
			adInterstitialManager				= adTrans.gameObject.AddComponent<DMADInterstitialManager>();
			adAppWallManager					= adTrans.gameObject.AddComponent<DMADMoreAppsManager>();
			adSurveyManager						= adTrans.gameObject.AddComponent<DMADSurveyManager>();
			adBannerManager						= adTrans.gameObject.AddComponent<DMADBannerManager>();
			adExitManager						= adTrans.gameObject.AddComponent<DMADExitManager>();

			// Starting the pacing clock here means the first full-screen ad waits out a full delay
			// after launch.
			lastInterstitialShownTime = Time.realtimeSinceStartup;
		}

		// Contest
		arrItemCount							= new ObscuredInt[ 2 ];
		for( DMItemType itemType = DMItemType.Ice ; ( int )itemType < 2 ; itemType++ )
			arrItemCount[ ( int )itemType ]		= ObscuredPrefs.GetInt( strItemCountPrefObscured + ( ( int )itemType ).ToString(), 1 );
		
		bestScoreObscured						= ObscuredPrefs.GetInt( strBestScoreObscured, 0 );
		Save();
	}
	void SetLocalizationLanguage()
	{
		// Devices whose model contains "Nexus" use English whatever the system language is.
		if( SystemInfo.deviceModel.IndexOf( "Nexus" ) >= 0 )
		{
			Localization.language = "English";
		}
		else
		{
			switch( Application.systemLanguage )
			{
				case SystemLanguage.Korean :
					Localization.language = "Korean";
					break;
				case SystemLanguage.Japanese :
					Localization.language = "Japanese";
					break;
				default :
					Localization.language = "English";
					break;
			}
		}
	}
	#endregion

	public void StartHomeMode()
	{
		// first rate UI
		if( ( int )currScoreObscured >= ( int )bestScoreObscured * 0.5f )
		{
			canRate = true;

			if( isRateConditionDone == true && isShownRatePopUp == false )
			{
				ShowRateUI();
			}
		}

		// Best Score
		if( ( int )currScoreObscured > ( int )bestScoreObscured ) bestScoreObscured = currScoreObscured;
		DMUIGeneralTopContainer.Instance.myInfoContainer.SetBestScore( bestScoreObscured );

		// Post Process
		if( ( int )playResultRewardAmountObscured > 0 )
		{
			// The result reward is banked once and then zeroed, so entering home mode again adds
			// nothing.
			AddChipAmount( playResultRewardAmountObscured );
		}
		playResultRewardAmountObscured = 0;

		// Player Interstitial AD
		if( Time.realtimeSinceStartup - lastInterstitialShownTime > nextInterstitialAppearDelay )
		{
			if( adSurveyManager != null && adSurveyManager.HasSurvey() )
			{
				lastInterstitialShownTime = Time.realtimeSinceStartup;
				adSurveyManager.ShowSurvey();

				Destroy( adSurveyManager );
				adSurveyManager = null;
			}
			else if( Random.Range( 0, 2 ) == 0 )
			{
				if( adInterstitialManager != null && adInterstitialManager.HasInterstitial() )
				{
					lastInterstitialShownTime = Time.realtimeSinceStartup;
					adInterstitialManager.ShowInterstitial();
				}
				else if( adAppWallManager != null && adAppWallManager.HasMoreApps() )
				{
					lastInterstitialShownTime = Time.realtimeSinceStartup;
					adAppWallManager.ShowMoreApps();
				}
			}
			else
			{
				if( adAppWallManager != null && adAppWallManager.HasMoreApps() )
				{
					lastInterstitialShownTime = Time.realtimeSinceStartup;
					adAppWallManager.ShowMoreApps();
				}
				else if( adInterstitialManager != null && adInterstitialManager.HasInterstitial() )
				{
					lastInterstitialShownTime = Time.realtimeSinceStartup;
					adInterstitialManager.ShowInterstitial();
				}
			}
		}

		// Banner
		if( adBannerManager != null ) adBannerManager.HideBannerAD();

		// Contest
		currScoreObscured						= 0;
		playItemChipRewardAmountObscured		= 0;

		// Save
		Save();
	}
	/// <summary>Press Game Over</summary>
	public void FinishPlayMode()
	{
		// Best Score
		if( ( int )currScoreObscured > ( int )bestScoreObscured )
		{
			// The best score is persisted at game over, before StartHomeMode raises the in-memory
			// copy.
			ObscuredPrefs.SetInt( strBestScoreObscured, currScoreObscured );
		}

		// Leadoard Report
		DMLeaderboardManager.Instance.ReportScore( currScoreObscured );
		DMAchievementManager.Instance.SubmitAchievementSingleplay();

		// Save Count
		++playCount;
		PlayerPrefs.SetInt( strPlayCount, playCount );
		needToPlayerPrefSave = true;
		needToObscuredPrefSave = true;

		// Save
		Save();
	}

	/// <summary>result 지난 점수</summary>
	public void StartResultMode()
	{
		// Squence reward chips on result mode 
		playResultRewardAmountObscured = GetResultRewardAmountWithoutVideoShare();

		// Stat
		{
			int iPlayingCountAllMode = PlayerPrefs.GetInt( strPlayingCountAllMode, 0 );
			// The cap keeps the +1 from overflowing int.
			if( iPlayingCountAllMode < int.MaxValue - 1 )
			{
				PlayerPrefs.SetInt( strPlayingCountAllMode, iPlayingCountAllMode + 1 );
			}
			needToPlayerPrefSave = true;
		}

		// Banner
		if( adBannerManager != null && adBannerManager.HasBannerAD() == true )
		{
			adBannerManager.ShowBannerAD();
		}
	}
	#region User's Info
	#region User's Name
	/// <summary>User's name</summary>
	public string GetUserName()
	{
		// Returns null when no name has been saved.
		return PlayerPrefs.GetString( strSavedUserName, null );
	}
	public void SetUserName( string name )
	{
		PlayerPrefs.SetString( strSavedUserName, name );
		needToPlayerPrefSave = true;

		DMUIGeneralTopContainer.Instance.myInfoContainer.SetUserName( name );
	}
	#endregion
	#region User's Photo
	/// <summary>Called at main_menu scene</summary>
	public Texture GetUserPhoto()
	{
		return userPhotoTex;
	}
	/// <summary>Save to mobile device</summary>
	public void SetUserPhoto( Texture2D photo )
	{
		var bytes = photo.EncodeToPNG();
		// This writes the same file that EnuLoadUserPhoto reads at startup.
		File.WriteAllBytes( Application.persistentDataPath + "/user.png", bytes );

		DMUIGeneralTopContainer.Instance.myInfoContainer.SetUserPhoto( photo );
	}
	/// <summary>
	/// Started by name from Create. If the UI is not ready when loading finishes, the texture is
	/// still kept for GetUserPhoto.
	/// </summary>
	IEnumerator EnuLoadUserPhoto()
	{
		// Loads Downloaded Image from .persistentDataPath/user.png.
		var www = new WWW( "file://" + Application.persistentDataPath + "/user.png" );
		yield return www;

		if( www != null && www.error == null && www.texture != null )
		{
			userPhotoTex = www.texture;

			if( DMUIGeneralTopContainer.Instance && DMUIGeneralTopContainer.Instance.myInfoContainer )
			{
				DMUIGeneralTopContainer.Instance.myInfoContainer.SetUserPhoto( userPhotoTex );
			}
		}
	}
	#endregion
	#region FaceCam
	public void SetVideoShareFaceCamOption( DMVideoShareFaceCamOption faceCamOption )
	{
		PlayerPrefs.SetInt( strSavedVideoShareFaceCamOption, ( int )faceCamOption );
		needToPlayerPrefSave = true;

		Save();
	}
	#endregion
	#endregion

	#region Contest
	#region CurrScore
	/// <summary>Footstep count at previous play mode</summary>
	public int GetBestScoreNum()
	{
		return bestScoreObscured;
	}
	public string GetBestScoreText()
	{
		return DMGlobalFunctions.GetModifiedNumberText( bestScoreObscured );
	}
	/// <summary>just amount of footsteps</summary>
	public void AddCurrScore( int addScore )
	{
		currScoreObscured += addScore;
		// The second argument is true only while the current score exceeds the best.
		DMUIGeneralTopContainer.Instance.myInfoContainer.SetCurrScore( GetCurrScoreNum(), ( int )currScoreObscured > bestScoreObscured ? true : false );
	}
	/// <summary>Footstep count at current play mode</summary>
	public int GetCurrScoreNum()
	{
		return currScoreObscured;
	}
	private string GetCurrScoreText()
	{
		return DMGlobalFunctions.GetModifiedNumberText( currScoreObscured );
	}
	#endregion

	#region playing Count
	public int GetPlayingCountAllMode()
	{
		return PlayerPrefs.GetInt( strPlayingCountAllMode, 0 );
	}
	#endregion
	#region Tutorial
	public bool IsTutorialFinished()
	{
		return playCount > 0 ? true : false;
	}
	#endregion

	#region Item
	#region Count
	public int GetItemCount( DMItemType itemType )
	{
		return arrItemCount[ ( int )itemType ];
	}
	public void AddItemCount( DMItemType itemType, int amount )
	{
		// The new count is written to ObscuredPrefs and saved immediately.
		arrItemCount[ ( int )itemType ] += amount;

		ObscuredPrefs.SetInt( strItemCountPrefObscured + ( ( int )itemType ).ToString(), arrItemCount[ ( int )itemType ] );
		needToObscuredPrefSave = true;

		Save();
	}
	#endregion
	#region Buy Item
	/// <summary>
	/// Worked example: with 120 chips, the item count rises by 1 and the balance drops to 70. With
	/// 40 chips, an alert is shown and false is returned with nothing changed.
	/// </summary>
	public bool BuyItem( DMItemType itemType )
	{
		// Check Buy
		if( GetCurrentChipAmountNum() < ItemPrice )
		{
			DMUIAlertPanel.Instance.Show( string.Empty, Localization.Get( "LackChips" ), true );
			return false;
		}

		// Tick Item amount
		AddItemCount( itemType, 1 );

		// Charge to Chips
		AddChipAmount( -ItemPrice );
		return true;
	}
	#endregion
	#endregion
	#endregion

	#region Reward
	#region Footsteps Item
	/// <summary>Result mode</summary>
	public int GetResultRewardAmountWithoutVideoShare()
	{
		return playItemChipRewardAmountObscured;
	}
	/// <summary>Called once a item</summary>
	public void AddPlayItemChipRewardAmount()
	{
		// Each collected item is worth 10 chips at the result screen.
		playItemChipRewardAmountObscured += 10;
	}
	public void AddPlayResultRewardAmount( int addAmount )
	{
		playResultRewardAmountObscured += addAmount;
	}
	#endregion
	#endregion

	#region AD
	#region Exit
	public void ShowExitAD()
	{
		if( adExitManager != null && adExitManager.HasExitAD() )
		{
			// The banner is hidden before the exit ad so the two do not show together.
			if( adBannerManager != null ) adBannerManager.HideBannerAD();
			
			adExitManager.ShowExitAD();
		}
	}
	public void HideExitAD()
	{
		if( adExitManager != null ) adExitManager.HideExitAD();
	}
	#endregion
	#endregion

	#region Rate
	public void ShowRateUI()
	{
		UniRate.Instance.RateIfNetworkAvailable();
	}
	public bool DidAttemptToRate()
	{
		return PlayerPrefs.GetInt( strAttemptToRate, 0 ) == 0 ? false : true; 
	}
	/// <summary>
	/// UniRate callback. It records that UniRate's own conditions were met, and marks the popup as
	/// shown only when canRate lets it through.
	/// </summary>
	bool ShouldUniRatePromptForRating()
	{
		isRateConditionDone = true;

		if( canRate == false ) return canRate;

		isShownRatePopUp = true;

		return canRate;
	}
	void OnUserAttemptToRate()
	{
		PlayerPrefs.SetInt( strAttemptToRate, 1 );
		needToPlayerPrefSave = true;

		Save();
	}
	#endregion

	#region Chips
	public int GetCurrentChipAmountNum()
	{
		// The balance is read from ObscuredPrefs on every call rather than cached. It defaults to
		// ItemPrice, which is 50.
		return ObscuredPrefs.GetInt( strChipAmountObscured, ItemPrice );
	}
	public string GetCurrentChipAmountText()
	{
		return DMGlobalFunctions.GetModifiedNumberText( GetCurrentChipAmountNum() );
	}
	public void AddChipAmount( int addAmount )
	{
		// Charges pass a negative amount, and BuyItem checks the balance before doing so.
		ObscuredPrefs.SetInt( strChipAmountObscured, GetCurrentChipAmountNum() + addAmount );
		needToObscuredPrefSave = true;

		Save();

		DMUIHomeContainer.Instance.chipInfoContainer.AddAmount( addAmount );
	}
	// Informations
	public int GetShopBuyAmountChipsNum( DMShopType shopType )
	{
		switch( shopType )
		{
			case DMShopType.Buy_1 :		return 2000;
			case DMShopType.Buy_5 :		return 10000;
			case DMShopType.Buy_10 :	return 20000;
			case DMShopType.Video :		return 70;
			default :
										// Unknown shop types log a warning and return -1.
										Debug.Log( "Warning! - shopType '" + shopType + "' is not defined" );
										return -1;
		}
	}
	public int GetVideoShareRewardAmount()
	{
		return ItemPrice;
	}
	public int GetWatchVideoRewardAmount()
	{
		return 70;
	}
	#endregion
	#region Shop
	#region Shop Information
	/// <summary>for button label text</summary>
	public string GetShopBuyAmountChipsText( DMShopType shopType )
	{
		switch( shopType )
		{
			case DMShopType.List :
				// The List entry shows fixed placeholder text instead of a number.
				return "? ~ ????";
			default :
				return DMGlobalFunctions.GetModifiedNumberText( GetShopBuyAmountChipsNum( shopType ) );
		}
	}
	/// <summary>for button label price</summary>
	public string GetLocalizedShopPrice( DMShopType shopType )
	{
		switch( shopType )
		{
			case DMShopType.Buy_1 :			return GetLocalizedPrice( DMIAPProduct.Chip_1 );
			case DMShopType.Buy_5 :			return GetLocalizedPrice( DMIAPProduct.Chip_5 );
			case DMShopType.Buy_10 :		return GetLocalizedPrice( DMIAPProduct.Chip_10 );
			case DMShopType.List :			
			case DMShopType.Video :			return Localization.Get( "PriceFree" );
			default :
											Debug.Log( "Warning! - shopType '" + shopType + "' is not defined" );
											return "??";
		}
	}
	#endregion
	#region Buy Info
	public bool BoughtRemoveAds()
	{
		return ObscuredPrefs.GetBool( strBuyIAPRemoveAds );
	}
	public void SuccessIAP( DMIAPProduct iapProduct )
	{
		switch( iapProduct )
		{
			case DMIAPProduct.RemoveAds :
				// Remove-ads destroys the survey, interstitial and banner managers. The more-apps
				// and exit managers remain.
				ObscuredPrefs.SetBool( strBuyIAPRemoveAds, true );
				DMUIShopRemoveAdItem.Instance.LockButtons();

				// remove AD
				if( adSurveyManager != null )
				{
					Destroy( adSurveyManager );
					adSurveyManager = null;
				}
				if( adInterstitialManager != null )
				{
					Destroy( adInterstitialManager );
					adInterstitialManager = null;
				}
				if( adBannerManager != null )
				{
					Destroy( adBannerManager );
					adBannerManager = null;
				}
				break;
			case DMIAPProduct.Chip_10 : AddChipAmount( GetShopBuyAmountChipsNum( DMShopType.Buy_10 ) ); break;
			case DMIAPProduct.Chip_5 : AddChipAmount( GetShopBuyAmountChipsNum( DMShopType.Buy_5 ) ); break;
			case DMIAPProduct.Chip_1 : AddChipAmount( GetShopBuyAmountChipsNum( DMShopType.Buy_1 ) ); break;
		}

		// save
		++boughtChipCount;
		PlayerPrefs.SetInt( strBoughtChipCount, boughtChipCount );
		needToPlayerPrefSave = true;

		needToObscuredPrefSave = true;
		Save();
	}
	#region Localized
	public string GetLocalizedPrice( DMIAPProduct iapProduct )
	{
		switch( iapProduct )
		{
			// These defaults apply until SetLocalizedPrice stores a price string.
			case DMIAPProduct.RemoveAds :	return PlayerPrefs.GetString( strLocalizedRemoveAds, "$ 1.99" );
			case DMIAPProduct.Chip_1 :		return PlayerPrefs.GetString( strLocalizedChip_1, "$ 0.99" );
			case DMIAPProduct.Chip_5 :		return PlayerPrefs.GetString( strLocalizedChip_5, "$ 4.99" );
			case DMIAPProduct.Chip_10 :		return PlayerPrefs.GetString( strLocalizedChip_10, "$ 9.99" );
			default:						return null;
		}
	}
	public void SetLocalizedPrice( DMIAPProduct iapProduct, string strLocalizedPrice )
	{
		switch( iapProduct )
		{
			case DMIAPProduct.RemoveAds :	PlayerPrefs.SetString( strLocalizedRemoveAds, strLocalizedPrice ); break;
			case DMIAPProduct.Chip_1 :		PlayerPrefs.SetString( strLocalizedChip_1, strLocalizedPrice ); break;
			case DMIAPProduct.Chip_5 :		PlayerPrefs.SetString( strLocalizedChip_5, strLocalizedPrice ); break;
			case DMIAPProduct.Chip_10 :		PlayerPrefs.SetString( strLocalizedChip_10, strLocalizedPrice ); break;
		}

		DMUIGeneralItemContainer.Instance.buyChipIAPBtn.UpdateTitleLabel();

		// Only marks the data dirty; the next Save call writes it.
		needToPlayerPrefSave = true;
	}
	#endregion
	#endregion
	#endregion

	#region Cheating Detect Action
	void ForceQuit()
	{
		// Wipes every ObscuredPrefs value, including chips, items, best score and the remove-ads
		// flag, then shows the cheat alert. Every detector callback that Create registers routes
		// here.
		ObscuredPrefs.DeleteAll();
		DMUIAlertPanel.Instance.ShowCheatDetectLocalize();
	}
	void OnObscuredTypeCheatingDetected()
	{
		ForceQuit();
	}
	void OnAlterationDetected()
	{
		ForceQuit();
	}
	void OnPossibleForeignSavesDetected()
	{
		ForceQuit();
	}
	void OnSpeedHackDetected()
	{
		ForceQuit();
	}
	void OnInjectionDetected()
	{
		ForceQuit();
	}
	#endregion
}
