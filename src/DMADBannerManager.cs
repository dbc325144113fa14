using UnityEngine;
using System.Collections.Generic;

public class DMADBannerManager : MonoBehaviour
{
	#region singleton
	protected static DMADBannerManager instance = null;
	public static DMADBannerManager Instance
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
	private DMADFrame shownADFrame;
	private int showIndex;
	
	private void Create()
	{
		lAdFrame = new List<DMADFrame>( 1 );
		DMADFrame adFrame = null;
		#if (UNITY_IPHONE && ! UNITY_EDITOR) || (UNITY_ANDROID && ! UNITY_EDITOR) || UNITY_WP8
		adFrame = this.gameObject.GetComponent<DMADGoogleMobileAds>();
		if(adFrame == null) adFrame = this.gameObject.AddComponent<DMADGoogleMobileAds>();
		lAdFrame.Add ( adFrame );
		#endif
		
		showIndex = Random.Range ( 0, lAdFrame.Count );
	}
	
	
	public bool HasBannerAD()
	{
		if(this.lAdFrame != null)
		{
			for(int i = 0; i< lAdFrame.Count; i++)
			{
				if( lAdFrame[showIndex].HasBannerAD() )
				{
					return true;
				}
				else
				{
					// find next
					showIndex ++;
					if(showIndex >= lAdFrame.Count)
					showIndex = 0;
				}
			}
		}
		return false;
	}
	
	public void ShowBannerAD()
	{	
		if(this.lAdFrame != null)
		{
			lAdFrame[showIndex].ShowBannerAD();
			shownADFrame = lAdFrame[showIndex];
			
			// next
			showIndex ++;
			if(showIndex >= lAdFrame.Count) showIndex = 0;
		}
	}
	
	public void HideBannerAD()
	{
		if(shownADFrame != null)
		{
			shownADFrame.HideBannerAD();
		}
	}
}
