/*
 * On click, plays the click sound, shows the credit container and hides the home screen
 * containers.
 */
using UnityEngine;

public class DMUICreditBtn : MonoBehaviour {

	void OnClick()
	{
		NGUITools.PlaySound(DMSoundManager.Instance.uiClickNormalAudioClip);
		
		DMUICreditContainer.Instance.Show();
		DMUIHomeContainer.Instance.Hide();
		DMUIGeneralItemContainer.Instance.Hide();
		DMHomeContainer.Instance.Hide();
	}
}
