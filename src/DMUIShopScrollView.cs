/*
 * Defines the shop item types and builds the shop grid: a remove-ads tile plus one tile per shop
 * type, arranged as square tiles in two columns. Slots are numbered row by row; even slots go in
 * the right column and odd slots in the left. Before remove-ads is bought it takes slot 0 and the
 * shop types follow from slot 1. After purchase the shop types take slots 0 to 4 and the locked
 * remove-ads tile takes the last cell. Show may pick one tile to twinkle, and Hide stops it.
 */
using UnityEngine;

public enum DMShopType
{
    Buy_10,
    Buy_5,
    Buy_1,
    Video,
    List,
    /// <summary>
    /// Count is not a shop item; it sizes the array and ends the build loop.
    /// </summary>
    Count
}

public class DMUIShopScrollView : MonoBehaviour {
    DMUIShopItem[] arrShopItem;
    int twinkleAniIndex = -1;

    public void Create(int width, int height, int bigFontSize, int middleFontSize) {
      // Variable
      int padding = DMUIManager.DefaultPadding;

      UIPanel panel = GetComponent<UIPanel>();
      panel.SetRect(0, 0, Screen.width, height);
      panel.clipSoftness = new Vector2(0, padding * 0.5f);
      
      // Example: width 1000 and padding 20 give 490-wide tiles at x = ±255, leaving one padding
      // between the columns.
      int itemWidth = (int)((width - padding) * 0.5f);
      float originalY = (height - itemWidth) * 0.5f - padding * 0.5f;
      float originalX = - (width - itemWidth) * 0.5f;
      int titleHeight = (int)(itemWidth * 0.05f);
      int buyBtnHeight = (int)(itemWidth * 0.125f);

      bool boughtRemoveAds = DMDataManager.Instance.BoughtRemoveAds();

      Vector3 pos = Vector3.zero;

      // Remove Ads Item
      GameObject adItemAsset = Resources.Load("Prefab/UI/Shop Remove Ads Item") as GameObject;
      DMUIShopRemoveAdItem removeAds = NGUITools.AddChild(gameObject, adItemAsset).GetComponent<DMUIShopRemoveAdItem>();

      // The fifth and sixth arguments fill the item's titleHeight and padding parameters, so
      // padding inside the tiles is 5% of the tile width.
      removeAds.Create(itemWidth, itemWidth, bigFontSize, middleFontSize, buyBtnHeight, titleHeight);
      if (boughtRemoveAds) {
        pos.x = originalX;
        pos.y = originalY - (itemWidth + padding) * 2;
        removeAds.LockButtons();
      } else {
        pos.x = -originalX;
        pos.y = originalY;
      }
      removeAds.transform.localPosition = pos;

      // main items
      arrShopItem = new DMUIShopItem[(int)DMShopType.Count];
      GameObject itemAsset = Resources.Load("Prefab/UI/Shop Item") as GameObject;
      DMUIShopItem shopItem;

      int idx = boughtRemoveAds ? 0 : 1;
      for(DMShopType shopType = DMShopType.Buy_10; shopType < DMShopType.Count; shopType++) {
        shopItem = NGUITools.AddChild(gameObject, itemAsset).GetComponent<DMUIShopItem>();
        shopItem.Create(shopType, itemWidth, itemWidth, bigFontSize, middleFontSize, buyBtnHeight, titleHeight);
        pos.x = (idx % 2 == 0) ? -originalX : originalX;
        pos.y = originalY - (itemWidth + padding) * (idx / 2);
        shopItem.transform.localPosition = pos;

        // arrShopItem stays indexed by shop type in both layouts; the slot number only drives
        // placement.
        if (boughtRemoveAds) {
          arrShopItem[idx] = shopItem;
        } else {
          arrShopItem[idx - 1] = shopItem;
        }
        idx++;
      }
    }

    public void Show() {
      // The integer range is -1 to Length - 1, and -1 means no tile twinkles, so with five tiles
      // each outcome has a one-in-six chance.
      twinkleAniIndex = Random.Range(-1, arrShopItem.Length);
      if (twinkleAniIndex >= 0) {
        arrShopItem[twinkleAniIndex].StartTwinkleAni();
      }      
    }

    public void Hide() {
      if (twinkleAniIndex >= 0) {
        arrShopItem[twinkleAniIndex].StopTwinkleAni();
      }
    }
}
