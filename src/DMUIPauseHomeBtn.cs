/*
 * On click, closes the pause panel, then ends play, runs result mode and returns home, in that
 * order.
 */
using UnityEngine;

public class DMUIPauseHomeBtn : MonoBehaviour {
	
	void OnClick()
	{
		NGUITools.PlaySound(DMSoundManager.Instance.uiClickNormalAudioClip);
		DMUIPausePanel.Instance.Hide();
		DMGameManager.Instance.FinishPlayMode();
		DMGameManager.Instance.StartResultMode();
		DMGameManager.Instance.StartHomeMode();
	}
}
