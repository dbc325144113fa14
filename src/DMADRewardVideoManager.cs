using UnityEngine;
using System.Collections.Generic;

public class DMADRewardVideoManager : MonoBehaviour
{
	#region singleton
	protected static DMADRewardVideoManager instance = null;
	public static DMADRewardVideoManager Instance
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
		
		Create ();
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
		adFrame = this.gameObject.GetComponent<DMADAdColony>();
		if(adFrame == null) adFrame = this.gameObject.AddComponent<DMADAdColony>();
		lAdFrame.Add ( adFrame );
		#endif

		showIndex = 0;
	}
	
	
	public bool HasRewardVideo()
	{
		if(this.lAdFrame != null)
		{
			for(int i = 0; i< lAdFrame.Count; i++)
			{
				if( lAdFrame[showIndex].HasRewardVideo() )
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
	
	public void ShowRewardVideo()
	{	
		if(this.lAdFrame != null)
		{	
			lAdFrame[showIndex].ShowRewardVideo();
			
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
	
	public void DidComplete(int amount = 0)
	{
		if(! isClosed) DidClose ();
		
		DMDataManager.Instance.AddChipAmount ( DMDataManager.Instance.GetShopBuyAmountChipsNum( DMShopType.Video ) );
	}
}
