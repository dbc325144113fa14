/*
 * On click, plays the click sound and closes the pause panel.
 */
using UnityEngine;

public class DMUIPauseCancelBtn : MonoBehaviour {
	
	void OnClick()
	{
		NGUITools.PlaySound(DMSoundManager.Instance.uiClickNormalAudioClip);
		DMUIPausePanel.Instance.Hide();
	}
}
