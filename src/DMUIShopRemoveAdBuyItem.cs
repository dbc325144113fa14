/*
 * Plays the normal click sound and starts the remove-ads purchase on click.
 */
using UnityEngine;

public class DMUIShopRemoveAdBuyItem : MonoBehaviour {
  void OnClick() {
    NGUITools.PlaySound(DMSoundManager.Instance.uiClickNormalAudioClip);
    DMIAPManager.Instance.Buy(DMIAPProduct.RemoveAds);
  }
}
