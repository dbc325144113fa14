/*
 * Click handler for a shop tile's price button; it acts on the shop type set by
 * DMUIShopItem.Create. Buy types start the matching chip purchase. List and Video show a reward
 * list or video only when one is available; otherwise the click counts as having no effect.
 */
using UnityEngine;

public class DMUIShopPriceBtn : MonoBehaviour {
  public DMShopType shopType { get; set; }

  void OnClick() {
    // Chooses the click sound: normal when the click started something, warning otherwise. A
    // missing video also shows an alert.
    bool hasFunction = true;
    switch (shopType) {
      case DMShopType.Buy_1:
        DMIAPManager.Instance.Buy(DMIAPProduct.Chip_1);
        break;
      case DMShopType.Buy_5:
        DMIAPManager.Instance.Buy(DMIAPProduct.Chip_5);
        break;
      case DMShopType.Buy_10:
        DMIAPManager.Instance.Buy(DMIAPProduct.Chip_10);
        break;
      case DMShopType.List:
        if (DMADRewardListManager.Instance.HasRewardList()) {
          DMADRewardListManager.Instance.ShowRewardList();
        } else {
          hasFunction = false;
        }
        break;
      case DMShopType.Video:
        if (DMADRewardVideoManager.Instance.HasRewardVideo()) {
          DMADRewardVideoManager.Instance.ShowRewardVideo();
        } else {
          DMUIAlertPanel.Instance.Show(Localization.Get("ADErrorCacheTitle"), Localization.Get("ADErrorCacheDesc"), true);
          hasFunction = false;
        }
        break;
      default:
        hasFunction = false;
        Debug.Log("Warning!\nDMUIShopPriceBtn - shopType '" + shopType + "' is not defined");
        break;
    }

    if (hasFunction) {
      NGUITools.PlaySound(DMSoundManager.Instance.uiClickNormalAudioClip);
    } else {
      NGUITools.PlaySound(DMSoundManager.Instance.uiClickWarningAudioClip);
    }
  }
}
