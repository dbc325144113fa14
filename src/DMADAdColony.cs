/*
 * Connects the AdColony plugin to the DMADFrame reward-video calls. Start hooks the plugin
 * callbacks and configures one zone, and each callback forwards to
 * DMADRewardVideoManager.Instance.
 */
using UnityEngine;

// AdColony Unity ad function
public class DMADAdColony : DMADFrame
{
	private string zoneID;
	
	void Start()
	{
		AdColony.OnVideoStarted = OnVideoStarted;
		AdColony.OnVideoFinished = OnVideoFinished;
		AdColony.OnV4VCResult = OnV4VCResult;
		
		string client_options = null;
		zoneID = "YOUR_ADCOLONY_ZONE_ID";
		client_options = "YOUR_ADCOLONY_APP_ID";
		// Configure AdColony
		AdColony.Configure(
		string.Empty, // optional
		client_options,
		new string[]{zoneID} );
	}
	
	void OnVideoStarted () {
		DMADRewardVideoManager.Instance.DidShow();
	}
	
	void OnVideoFinished (bool ad_was_shown) {
		DMADRewardVideoManager.Instance.DidClose();
	}
	
	void OnV4VCResult (bool success, string name, int amount) {
		// Only successful results reach DidComplete, which also runs DidClose if the close
		// callback has not yet done so.
		if(success) DMADRewardVideoManager.Instance.DidComplete( amount );
	}
		
	public override bool HasRewardVideo(){
		return AdColony.IsV4VCAvailable( zoneID );
	}
	
	public override void ShowRewardVideo(){
		AdColony.ShowV4VC( false, zoneID );
	}
}
