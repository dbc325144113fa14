/*
 * Plays the normal click sound, then opens the music site's page through Application.OpenURL.
 */
using UnityEngine;

public class DMUICreditMusicUrlBtn : MonoBehaviour {
	
	//==================================================================================
	//
	// Event Method
	//
	//==================================================================================
	
	private void OnClick() {
		//== Click ==//
		NGUITools.PlaySound(DMSoundManager.Instance.uiClickNormalAudioClip);
		
		Application.OpenURL("http://www.incompetech.com");
	}
}
