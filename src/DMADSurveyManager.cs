/*
 * Singleton that picks a DMADFrame survey provider in rotation. It shows an alert panel with empty
 * text while the survey opens, and hides the panel on completion or close.
 */
using UnityEngine;
using System.Collections.Generic;

public class DMADSurveyManager : MonoBehaviour
{
	#region singleton
	protected static DMADSurveyManager instance = null;
	public static DMADSurveyManager Instance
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
	
	
	public bool HasSurvey()
	{
		if(this.lAdFrame != null)
		{
			for(int i = 0; i< lAdFrame.Count; i++)
			{
				if( lAdFrame[showIndex].HasSurvey() )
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
	
	public void ShowSurvey()
	{	
		if(this.lAdFrame != null)
		{	
			// The panel is shown before the provider call, so DidComplete or DidClose must follow
			// to hide it.
			DMUIAlertPanel.Instance.Show ( string.Empty, string.Empty, false );
			lAdFrame[showIndex].ShowSurvey();
			
			// next
			showIndex ++;
			if(showIndex >= lAdFrame.Count) showIndex = 0;
		}
	}
	
	public void DidReceive()
	{

	}
	
	/// <summary>
	/// rewardCount is not used; completion only hides the panel.
	/// </summary>
	public void DidComplete(int rewardCount = 0)
	{
		DMUIAlertPanel.Instance.Hide( false );
	}
	
	public void DidClose()
	{
		DMUIAlertPanel.Instance.Hide( false );
	}
}
