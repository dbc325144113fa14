/*
 * On click, plays the click sound and shows the home tutorial panel.
 */
using UnityEngine;

public class DMUITutoBtn : MonoBehaviour {

	void OnClick()
	{
		NGUITools.PlaySound(DMSoundManager.Instance.uiClickNormalAudioClip);
		
		DMUITutorialHomePanel.Instance.Show();
	}
}
