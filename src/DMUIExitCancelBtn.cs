/*
 * Plays the normal click sound and hides the exit confirmation panel, which also restores the time
 * scale.
 */
using UnityEngine;

public class DMUIExitCancelBtn : MonoBehaviour {

	//==================================================================================
	//
	// Event Method
	//
	//==================================================================================
	
	private void OnClick() {
		//== Click ==//
		NGUITools.PlaySound(DMSoundManager.Instance.uiClickNormalAudioClip);

		DMUIExitPanel.Instance.Hide();
	}
}
