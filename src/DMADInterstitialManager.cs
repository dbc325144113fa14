using UnityEngine;
using System.Collections.Generic;

public class DMADInterstitialManager : MonoBehaviour
{
	#region singleton

	protected static DMADInterstitialManager instance = null;
	public static DMADInterstitialManager Instance
	{
		get { return instance; }
	}

	void Awake()
	{
		if (instance != null && instance != this)
		{
			Destroy(this.gameObject);
			return;
		}
		instance = this;
		
		Create();
	}
	
	void OnApplicationQuit()
	{
		instance = null;
	}
	#endregion
	
	private List<DMADFrame> lAdFrame;
	private int showIndex;
	
	private bool isClosed = false;
	
	private void Create()
	{
		lAdFrame = new List<DMADFrame>( 2 );
		
		DMADFrame adFrame = null;
		
		#if UNITY_IPHONE || UNITY_ANDROID || UNITY_WP8
		adFrame = this.gameObject.GetComponent<DMADChartboost>();
		if(adFrame == null) adFrame = this.gameObject.AddComponent<DMADChartboost>();
		lAdFrame.Add ( adFrame );
		#endif
		
		#if (UNITY_IPHONE && ! UNITY_EDITOR) || (UNITY_ANDROID && ! UNITY_EDITOR) || UNITY_WP8
		adFrame = this.gameObject.GetComponent<DMADGoogleMobileAds>();
		if(adFrame == null) adFrame = this.gameObject.AddComponent<DMADGoogleMobileAds>();
		lAdFrame.Add ( adFrame );
		#endif
		
		showIndex = 0;
	}
	
	
	public bool HasInterstitial()
	{
		if(this.lAdFrame != null)
		{
			for(int i = 0; i< lAdFrame.Count; i++)
			{
				if( lAdFrame[showIndex].HasInterstitial() )
				{
					return true;
				}
				else
				{
					// find next
					showIndex ++;
					if(showIndex >= lAdFrame.Count) showIndex = 0;
				}
			}
		}
		return false;
	}
	
	public void ShowInterstitial()
	{	
		if(this.lAdFrame != null)
		{	
			lAdFrame[showIndex].ShowInterstitial();
			
			// next
			showIndex ++;
			if(showIndex >= lAdFrame.Count) showIndex = 0;
		}
	}
	
	public void DidShow()
	{
		isClosed = false;
		
		DMUIAlertPanel.Instance.Show ( "Loading ...", string.Empty, false );
		DMSoundManager.Instance.StopBGM();
	}
	
	public void DidClose()
	{
		if(isClosed) return;
		
		isClosed = true;
		DMUIAlertPanel.Instance.Hide ( false );
		DMSoundManager.Instance.PlayBGM ();
	}
}
