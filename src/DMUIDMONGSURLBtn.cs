/*
 * Plays the normal click sound, then opens a web site through Application.OpenURL.
 */
using UnityEngine;

public class DMUIDMONGSURLBtn : MonoBehaviour {

	//==================================================================================
	//
	// Event Method
	//
	//==================================================================================
	
	private void OnClick() {
		//== Click ==//
		NGUITools.PlaySound(DMSoundManager.Instance.uiClickNormalAudioClip);
		
		Application.OpenURL("http://www.gamestudio.example");
	}
}
