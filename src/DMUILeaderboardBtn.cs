/*
 * On click, plays the click sound and shows the best-score leaderboard.
 */
using UnityEngine;

public class DMUILeaderboardBtn : MonoBehaviour {

	void OnClick()
	{
		NGUITools.PlaySound(DMSoundManager.Instance.uiClickNormalAudioClip);
		DMLeaderboardManager.Instance.ShowLeaderboardBestScore();
	}
}
