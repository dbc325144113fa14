/*
 * Plays the normal click sound and requests a restore of the remove-ads purchase.
 */
using UnityEngine;

public class DMUIShopRemoveAdRestoreItem : MonoBehaviour {
  void OnClick() {
    NGUITools.PlaySound(DMSoundManager.Instance.uiClickNormalAudioClip);
    DMIAPManager.Instance.RestoreRemoveAds();
  }
}
