/*
 * On click, plays the click sound and opens the rating prompt.
 */
using UnityEngine;

public class DMUIRateBtn : MonoBehaviour {
	
	void OnClick()
	{
		NGUITools.PlaySound(DMSoundManager.Instance.uiClickNormalAudioClip);
		DMDataManager.Instance.ShowRateUI();
	}
}
