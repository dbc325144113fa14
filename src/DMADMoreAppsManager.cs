using UnityEngine;
using System.Collections.Generic;

public class DMADMoreAppsManager : MonoBehaviour
{
	#region singleton
	protected static DMADMoreAppsManager instance = null;
	public static DMADMoreAppsManager Instance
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
	
	private void Create()
	{
		lAdFrame = new List<DMADFrame>( 1 );

		DMADFrame adFrame = null;
		
		#if UNITY_IPHONE || UNITY_ANDROID || UNITY_WP8
		adFrame = this.gameObject.GetComponent<DMADChartboost>();
		if(adFrame == null) adFrame = this.gameObject.AddComponent<DMADChartboost>();
		lAdFrame.Add ( adFrame );
		#endif

		showIndex = Random.Range ( 0, lAdFrame.Count );
	}
	
	
	public bool HasMoreApps()
	{
		if(this.lAdFrame != null)
		{
			for(int i = 0; i< lAdFrame.Count; i++)
			{
				if( lAdFrame[showIndex].HasMoreApps() )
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
	
	public void ShowMoreApps()
	{	
		if(this.lAdFrame != null)
		{	
			DMUIAlertPanel.Instance.Show ( "Loading ...", string.Empty, false );
			lAdFrame[showIndex].ShowMoreApps();
			
			// next
			showIndex ++;
			if(showIndex >= lAdFrame.Count) showIndex = 0;
		}
	}
	
	public void DidClose()
	{
		DMUIAlertPanel.Instance.Hide ( false );
	}
}
