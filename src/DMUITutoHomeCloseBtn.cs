/*
 * Hides the tutorial panel and plays the normal click sound on click.
 */
using UnityEngine;

public class DMUITutoHomeCloseBtn : MonoBehaviour {
  void OnClick() {
    DMUITutorialHomePanel.Instance.Hide();
    NGUITools.PlaySound(DMSoundManager.Instance.uiClickNormalAudioClip);
  }
}
