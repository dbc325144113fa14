/*
 * Lays out the remove-ads tile, with a restore button under the title and, below it, a buy button
 * showing the localized price; it can later switch to a purchased state. A single instance is kept
 * through a static reference, and any later copy destroys its own game object in Awake. Create
 * caches the widgets, height and padding. LockButtons uses them to hide the restore button and
 * stretch the disabled buy button over both buttons' space, so Create must run first.
 */
using UnityEngine;

public class DMUIShopRemoveAdItem : MonoBehaviour {
  // Singleton
  protected static DMUIShopRemoveAdItem instance = null;
  /// <summary>
  /// Null until the first Awake, and null again after the application quits.
  /// </summary>
  public static DMUIShopRemoveAdItem Instance { get { return instance; } }
  void Awake() {
    if ((instance != null) && (instance != this)) {
      Destroy(gameObject);
      return;
    }
    instance = this;
  }
  void OnApplicationQuit() {
    instance = null;
  }

  UISprite restoreBtnSprite;
  Transform buyBtnTrans;
  UISprite buyBtnSprite;
  UILabel buyLabel;
  UILabel priceLabel;

  int height;
  int padding;

  /// <summary>
  /// Height of the merged button after purchase: buy height plus restore height plus the padding
  /// between them.
  /// </summary>
  int buyBtnHeightAfterPurchased;

  public void Create(int width, int _height, int bigFontSize, int middleFontSize, int titleHeight, int _padding) {
    // Assign Variables
    height = _height;
    padding = _padding;

    // References
    Transform bgTrans = transform.Find("Background");
    Transform titleTrans = transform.Find("Title");
    Transform restoreBtnTrans = transform.Find("Restore Btn");
    restoreBtnSprite = restoreBtnTrans.GetComponent<UISprite>();
    buyBtnTrans = transform.Find("Buy Btn");
    buyBtnSprite = buyBtnTrans.GetComponent<UISprite>();
    Transform restoreLabelTrans = restoreBtnTrans.Find("Label");
    Transform buyTextTrans = buyBtnTrans.Find("Buy");
    Transform priceTextTrans = buyBtnTrans.Find("Price");

    // Variables
    int buyBtnHeight = (int)(height * 0.45f);
    int contentWidth = width - padding * 2;

    int restoreBtnHeight = height - buyBtnHeight - titleHeight - padding * 4;
    buyBtnHeightAfterPurchased = buyBtnHeight + restoreBtnHeight + padding;

    Vector3 pos = Vector3.zero;

    UISprite sprite;
    UILabel label;

    // UI Alignment

    // Background
    sprite = bgTrans.GetComponent<UISprite>();
    sprite.width = width;
    sprite.height = height;

    // Title
    label = titleTrans.GetComponent<UILabel>();
    label.trueTypeFont = DMUIManager.Instance.customFont;
    label.width = width - padding * 2;
    label.height = label.fontSize = middleFontSize;
    pos.x = 0;
    pos.y = (height - titleHeight) * 0.5f - padding;
    titleTrans.localPosition = pos;

    // Restore Btn
    restoreBtnSprite.width = contentWidth;
    restoreBtnSprite.height = restoreBtnHeight;
    pos.x = 0;
    // The restore button sits right below the title: its centre is (400 - 90) / 2 - 50 - 40 = 65,
    // so it spans 20 to 110.
    pos.y = (height - restoreBtnHeight) * 0.5f - titleHeight - padding * 2;
    restoreBtnTrans.localPosition = pos;

    label = restoreLabelTrans.GetComponent<UILabel>();
    label.trueTypeFont = DMUIManager.Instance.customFont;
    label.width = contentWidth;
    label.height = label.fontSize = middleFontSize;

    // Buy Btn
    buyLabel = buyTextTrans.GetComponent<UILabel>();
    priceLabel = priceTextTrans.GetComponent<UILabel>();
    buyBtnSprite.width = contentWidth;
    buyBtnSprite.height = buyBtnHeight;
    pos.x = 0;
    // The buy button rests on the bottom padding: centre -90, spanning -180 to 0, with one padding
    // above it.
    pos.y = -((height - buyBtnHeight) * 0.5f - padding);
    buyBtnTrans.localPosition = pos;

    buyLabel.trueTypeFont = DMUIManager.Instance.customFont;
    buyLabel.width = contentWidth;
    buyLabel.height = buyLabel.fontSize = middleFontSize;
    pos.x = 0;
    // The buy text and the price are placed symmetrically about the button centre, one padding
    // apart.
    pos.y = (middleFontSize + padding) * 0.5f;
    buyTextTrans.localPosition = pos;

    priceLabel.trueTypeFont = DMUIManager.Instance.customFont;
    priceLabel.width = contentWidth;
    priceLabel.height = priceLabel.fontSize = bigFontSize;
    priceLabel.text = DMDataManager.Instance.GetLocalizedPrice(DMIAPProduct.RemoveAds);
    pos.x = 0;
    pos.y = -(bigFontSize + padding) * 0.5f;
    priceTextTrans.localPosition = pos;
  }

  public void LockButtons() {
    restoreBtnSprite.alpha = 0;
    // Disabling the colliders stops further clicks on both buttons.
    restoreBtnSprite.GetComponent<Collider>().enabled = false;

    // The bottom edge stays where it was and the button extends upward to the gap below the title;
    // with the numbers above, the centre moves to -35 and the button spans -180 to 110.
    buyBtnTrans.localPosition = new Vector3(0, -((height - buyBtnHeightAfterPurchased) * 0.5f - padding), 0);
    buyBtnSprite.height = buyBtnHeightAfterPurchased;
    buyBtnSprite.GetComponent<Collider>().enabled = false;
    buyLabel.alpha = 0;
    priceLabel.text = Localization.Get("BoughtDesc");
    priceLabel.height = buyBtnHeightAfterPurchased;
    // Shrinks from the current size, so each call multiplies the font by 0.8 again.
    priceLabel.fontSize = (int)(priceLabel.fontSize * 0.8f);
    priceLabel.transform.localPosition = Vector3.zero;
  }
}
