/*
 * Plays the normal click sound and opens the achievements view on click.
 */
using UnityEngine;

public class DMUIAchievementBtn : MonoBehaviour {
	
	void OnClick()
	{
		NGUITools.PlaySound(DMSoundManager.Instance.uiClickNormalAudioClip);
		DMAchievementManager.Instance.ShowAchievements();
	}
}
