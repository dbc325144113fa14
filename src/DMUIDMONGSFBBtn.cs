/*
 * Plays the normal click sound, then opens a Facebook page link through Application.OpenURL.
 */
using UnityEngine;

public class DMUIDMONGSFBBtn : MonoBehaviour {

	//==================================================================================
	//
	// Event Method
	//
	//==================================================================================
	
	private void OnClick() {
		//== Click ==//
		NGUITools.PlaySound(DMSoundManager.Instance.uiClickNormalAudioClip);
		
		Application.OpenURL("http://bit.ly/gamestudiofb");
	}
}
