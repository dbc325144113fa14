/*
 * Singleton that rotates among DMADFrame reward-list providers, starting at showIndex and moving
 * on after each show. It relays show, close and completion events to the sound and data managers.
 */
using UnityEngine;
using System.Collections.Generic;

public class DMADRewardListManager : MonoBehaviour
{
	#region singleton
	protected static DMADRewardListManager instance = null;
	public static DMADRewardListManager Instance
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
	{}
	
	
	public bool HasRewardList()
	{
		if(this.lAdFrame != null)
		{
			for(int i = 0; i< lAdFrame.Count; i++)
			{
				// Each failed check advances showIndex, wrapping to zero, so a later
				// ShowRewardList uses the provider found here. With three providers and showIndex
				// 2, indexes 2, 0 and 1 are tried in turn.
				if( lAdFrame[showIndex].HasRewardList() )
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
	
	public void ShowRewardList()
	{	
		// While lAdFrame is null nothing is shown.
		if(this.lAdFrame != null)
		{	
			lAdFrame[showIndex].ShowRewardList();
			
			// next
			showIndex ++;
			if(showIndex >= lAdFrame.Count) showIndex = 0;
		}
	}
	
	public void DidShow()
	{
		DMSoundManager.Instance.StopBGM();
	}
	
	public void DidClose()
	{
		DMSoundManager.Instance.PlayBGM ();
	}
	
	public void DidComplete(int amount)
	{
		DMDataManager.Instance.AddChipAmount ( amount );
	}
}
