/*
 * Plays the normal click sound, then opens a Twitter profile through Application.OpenURL.
 */
using UnityEngine;

public class DMUIDMONGSTWBtn : MonoBehaviour {
	
	//==================================================================================
	//
	// Event Method
	//
	//==================================================================================
	
	private void OnClick() {
		//== Click ==//
		NGUITools.PlaySound(DMSoundManager.Instance.uiClickNormalAudioClip);
		
		Application.OpenURL("https://twitter.com/gamestudio");
	}
}
