/*
 * Lays out one shop tile from a prefab whose children are named Background, Title, Amount and
 * Price Btn, and can flash the tile's background to draw attention. Create finds those children
 * and picks a title, chip icon and price-button colours from the shop type. It then stacks the
 * title, the amount panel and the price button from top to bottom, with one padding between each
 * part. It caches the background sprite, its starting colour and the title label for
 * StartTwinkleAni and StopTwinkleAni, so Create must run before either. The price button's
 * DMUIShopPriceBtn receives the shop type, so a click knows what to buy or show.
 */
using UnityEngine;
using System.Collections;

public class DMUIShopItem : MonoBehaviour {
    /// <summary>
    /// Background colour read in Create; every twinkle frame and StopTwinkleAni restore it.
    /// </summary>
    private Color originalBgColor;

    private UISprite bgSprite;
    private UILabel titleLabel;

    /// <summary>
    /// Positions are local, centred on the tile, with y pointing up. With height 400, titleHeight
    /// 50 and padding 20, the amount panel gets 180 and the price button gets 400 - 180 - 50 - 80 =
    /// 90. The three parts plus four paddings then fill the height exactly, with centres at 155, 20
    /// and -135.
    /// </summary>
    public void Create(DMShopType shopType, int width, int height, int bigFontSize, int middleFontSize, int titleHeight, int padding) {
      // References
      Transform bgTrans = transform.Find("Background");
      bgSprite = bgTrans.GetComponent<UISprite>();
      originalBgColor = bgSprite.color;
      Transform titleTrans = transform.Find("Title");
      titleLabel = titleTrans.GetComponent<UILabel>();
      Transform amountTrans = transform.Find("Amount");
      Transform priceTrans = transform.Find("Price Btn");
      Transform widgetTrans, underlineTrans, beforeTrans, newTrans;
      UISprite sprite;
      UISpriteData spriteData;
      UILabel label;
      // Variables
      Vector3 pos = Vector3.zero;
      int amountHeight = (int)(height * 0.45f);
      int contentWidth, priceBtnHeight, middleFitFontsize;
      int beforeWidth, newWidth, newIconHeight, beforeLabelHeight;
      float deltaX, deltaY;
      string title = null;
      string icon = null;
      string beforeText = null;
      string amountText = DMDataManager.Instance.GetShopBuyAmountChipsText(shopType);
      string priceText = DMDataManager.Instance.GetLocalizedShopPrice(shopType);
      Color priceBtnSpriteColor, priceBtnLabelColor;
      float iconScaleMulti = 0.0f;
      // The three Buy cases only choose an icon and an icon scale, then jump to default for the
      // shared Buy title and the red price button. List and Video get a localized title built from
      // the enum name and a white button with black text. Every path assigns both button colours,
      // which the compiler requires before they are read.
      switch(shopType) {
        case DMShopType.List:
          title = Localization.Get("ShopItem" + shopType.ToString());
          icon = "chips_02";
          priceBtnSpriteColor = Color.white;
          priceBtnLabelColor = Color.black;
          iconScaleMulti = 0;
          break;
        case DMShopType.Video:
          title = Localization.Get("ShopItem" + shopType.ToString());
          icon = "chips_01";
          priceBtnSpriteColor = Color.white;
          priceBtnLabelColor = Color.black;
          iconScaleMulti = 0;
          break;
        case DMShopType.Buy_10:
          icon = "chips_05";
          // Widens the chip icon by this fraction of two paddings, so larger packs show a larger
          // icon.
          iconScaleMulti = 1;
          goto default;
        case DMShopType.Buy_5:
          icon = "chips_04";
          iconScaleMulti = 0.7f;
          goto default;
        case DMShopType.Buy_1:
          icon = "chips_03";
          iconScaleMulti = 0.4f;
          goto default;
        default:
          title = Localization.Get("ShopItemBuy");
          priceBtnSpriteColor = new Color(0.8784314f, 0, 0);
          priceBtnLabelColor = Color.white;
          break;
      }

      // UI Alignment

      // Background
      bgSprite.width = width;
      bgSprite.height = height;
      // Title
      titleLabel.text = title;
      titleLabel.trueTypeFont = DMUIManager.Instance.customFont;
      titleLabel.width = width - padding * 2;
      titleLabel.height = titleLabel.fontSize = middleFontSize;
      pos.x = 0;
      pos.y = (height - titleHeight) * 0.5f - padding;
      titleTrans.localPosition = pos;
      // Amount
      widgetTrans = amountTrans.Find("Icon");
      underlineTrans = amountTrans.Find("Line");
      beforeTrans = amountTrans.Find("Before");
      newTrans = amountTrans.Find("New");
      sprite = amountTrans.GetComponent<UISprite>();
      contentWidth = width - padding * 2;
      priceBtnHeight = height - amountHeight - titleHeight - padding * 4;
      // The price text is capped at half the button height; a 90-high button with middleFontSize
      // 60 gives 45.
      middleFitFontsize = priceBtnHeight * 0.5f < middleFontSize ? (int)(priceBtnHeight * 0.5f) : middleFontSize;
      // The amount panel is split horizontally: the icon column takes 30% of the content width and
      // the label column takes the rest minus three paddings. With contentWidth 360 and padding
      // 20, beforeWidth is 108, newWidth is 192 and the label column's x offset deltaX is 64.
      beforeWidth = (int)(contentWidth * 0.3f);
      newWidth = contentWidth - beforeWidth - padding * 3;
      newIconHeight = (int)(amountHeight * 0.45f);
      // 45% of the amount panel height goes to the new-amount label; what remains, less 2.5
      // paddings, goes to the before label placed above it.
      beforeLabelHeight = (int)(amountHeight - newIconHeight - padding * 2.5f);
      deltaX = (contentWidth - newWidth) * 0.5f - padding;
      deltaY = (amountHeight - beforeLabelHeight) * 0.5f - padding;

      sprite.width = contentWidth;
      sprite.height = amountHeight;
      pos.x = 0;
      pos.y = (height - amountHeight) * 0.5f - titleHeight - padding * 2;
      amountTrans.localPosition = pos;

      sprite = widgetTrans.GetComponent<UISprite>();
      sprite.spriteName = icon;
      spriteData = sprite.GetAtlasSprite();
      // Height keeps the atlas sprite's aspect ratio at the widened width; with beforeWidth 108
      // and padding 20, Buy_10 is 148 wide and Buy_1 is 124.
      sprite.width = (int)(beforeWidth + iconScaleMulti * padding * 2);
      sprite.height = (int)((float)(sprite.width * spriteData.height) / spriteData.width);
      // Centres the icon in the left column: -((360 - 108) / 2 - 20) = -106.
      pos.x = -((contentWidth - beforeWidth) * 0.5f - padding);
      pos.y = 0;
      widgetTrans.localPosition = pos;

      label = beforeTrans.GetComponent<UILabel>();
      // With no before text, the label and its underline are made transparent rather than removed,
      // and the new-amount label is centred vertically instead of sitting in the lower row.
      if (beforeText == null) {
          label.alpha = 0;
      } else {
          label.text = beforeText;
          label.trueTypeFont = DMUIManager.Instance.customFont;
          label.width = newWidth - padding * 2;
          label.height = label.fontSize = Mathf.Min(beforeLabelHeight, middleFontSize);
          pos.x = deltaX;
          pos.y = deltaY;
          beforeTrans.localPosition = pos;
      }

      sprite = underlineTrans.GetComponent<UISprite>();
      if (beforeText == null) {
          sprite.alpha = 0;
      } else {
          // The strike line is sized from the before label's printed width, so this must come
          // after that label's text and font are set.
          sprite.width = (int)(label.printedSize.x + padding);
          sprite.height = 2;
          pos.x = deltaX;
          pos.y = deltaY;
          underlineTrans.localPosition = pos;
      }

      label = newTrans.GetComponent<UILabel>();
      label.text = amountText;
      label.trueTypeFont = DMUIManager.Instance.customFont;
      label.width = newWidth;
      label.height = label.fontSize = Mathf.Min(newIconHeight, bigFontSize);
      pos.x = deltaX;
      if (beforeText == null) {
          pos.y = 0;
      } else {
          pos.y = -((amountHeight - newIconHeight) * 0.5f - padding);
      }
      newTrans.localPosition = pos;

      // Price Button
      pos.x = 0;
      pos.y = -((height - priceBtnHeight) * 0.5f - padding);
      priceTrans.localPosition = pos;
      sprite = priceTrans.GetComponent<UISprite>();
      sprite.width = contentWidth;
      sprite.height = priceBtnHeight;
      sprite.color = priceBtnSpriteColor;

      // Without this, every button would act on the enum's zero value, Buy_10.
      priceTrans.GetComponent<DMUIShopPriceBtn>().shopType = shopType;

      widgetTrans = priceTrans.Find("Label");
      label = widgetTrans.GetComponent<UILabel>();
      label.text = priceText;
      label.trueTypeFont = DMUIManager.Instance.customFont;
      label.width = width - padding * 2;
      label.height = label.fontSize = middleFitFontsize;
      label.color = priceBtnLabelColor;
    }

    public void StartTwinkleAni() {
      // Starts the coroutine by name because StopCoroutine(string) in StopTwinkleAni only stops
      // coroutines started by name.
      StartCoroutine("EnuTwinkleAni");
    }

    /// <summary>
    /// Runs until stopped, switching every half second between the original look and a bright
    /// background with a black title.
    /// </summary>
    IEnumerator EnuTwinkleAni() {
      Color changeBgColor;
      // set background color
      changeBgColor.r = changeBgColor.g = changeBgColor.b = 0.25f;
      int rand = Random.Range(0, 3);
      switch(rand) {
        case 0:
          changeBgColor.r = 1;
          break;
        case 1:
          changeBgColor.g = 1;
          break;
        case 2:
          changeBgColor.b = 1;
          break;
      }
      rand = Random.Range(0, 3);
      switch(rand) {
        case 0:
          changeBgColor.r = 1;
          break;
        case 1:
          changeBgColor.g = 1;
          break;
        case 2:
          changeBgColor.b = 1;
          break;
      }
      // Keeps the background's original transparency.
      changeBgColor.a = originalBgColor.a;

      // The first pass shows the original colours, so the bright colour first appears after 0.5
      // seconds.
      bool isOriginalColor = true;
      while(true) {
        if (isOriginalColor) {
          bgSprite.color = originalBgColor;
          titleLabel.color = Color.white;
        } else {
          titleLabel.color = Color.black;
          bgSprite.color = changeBgColor;
        }
        isOriginalColor = !isOriginalColor;

        yield return new WaitForSeconds(0.5f);
      }
    }

    /// <summary>
    /// Colours are reset here as well, because the stopped coroutine may have left the bright state
    /// on screen.
    /// </summary>
    public void StopTwinkleAni() {
      StopCoroutine("EnuTwinkleAni");
      bgSprite.color = originalBgColor;
      titleLabel.color = Color.white;
    }
}
