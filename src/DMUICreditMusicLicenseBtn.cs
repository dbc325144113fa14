/*
 * Plays the normal click sound, then opens the license page through Application.OpenURL.
 */
using UnityEngine;

public class DMUICreditMusicLicenseBtn : MonoBehaviour {
	
	//==================================================================================
	//
	// Event Method
	//
	//==================================================================================
	
	private void OnClick() {
		//== Click ==//
		NGUITools.PlaySound(DMSoundManager.Instance.uiClickNormalAudioClip);
		
		Application.OpenURL("http://creativecommons.org/licenses/by/3.0/");
	}
}
