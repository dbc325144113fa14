/*
 * On click, plays the click sound and reports the press to the game manager.
 */
using UnityEngine;

public class DMUIPlayBtn : MonoBehaviour {
	
	void OnClick()
	{
		NGUITools.PlaySound(DMSoundManager.Instance.uiClickNormalAudioClip);
		
		DMGameManager.Instance.PlayButtonClicked();
	}
}
