/*
 * Plays the click sound and returns the game to home mode.
 */
using UnityEngine;

public class DMUIResultCloseBtn : MonoBehaviour {

	void OnClick () {
		//Sound
		NGUITools.PlaySound (DMSoundManager.Instance.uiClickNormalAudioClip);
		//Start home mode
		DMGameManager.Instance.StartHomeMode ();
	}

}
