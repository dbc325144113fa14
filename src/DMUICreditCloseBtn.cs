/*
 * Plays the normal click sound and hides the credit screen, whose Hide brings the home UI back.
 */
using UnityEngine;

public class DMUICreditCloseBtn : MonoBehaviour {
	
	//==================================================================================
	//
	// Event Method
	//
	//==================================================================================
	
	private void OnClick() {
		//== Click ==//
		NGUITools.PlaySound(DMSoundManager.Instance.uiClickNormalAudioClip);

		DMUICreditContainer.Instance.Hide();
	}
}
