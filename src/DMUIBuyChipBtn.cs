/*
 * Lays out one chip-purchase button and starts an in-app purchase when it is clicked. Create must
 * run before Show, Hide or UpdateTitleLabel, because it caches the GameObject and the title label
 * those methods use. The title shows a localized price and the amount line shows a chip count,
 * both fetched from DMDataManager by shopType. The icon and both labels are then centered as one
 * group, using whichever label prints wider.
 */
using UnityEngine;

public class DMUIBuyChipBtn : MonoBehaviour {
	public DMShopType shopType;

	private GameObject gameObject;
	private UILabel titleLabel;

	public void Create(int itemHeight) {
		gameObject = base.gameObject;

		Transform bgTrans = transform.Find("Background");
		Transform titleTrans = transform.Find("Title");
		titleLabel = titleTrans.GetComponent<UILabel>();

		Transform chipIconTrans = transform.Find("Chip Icon");

		Transform amountTrans = transform.Find("Amount");
		UILabel amount_label = amountTrans.GetComponent<UILabel>();

		// Example: itemHeight 100 gives itemPadding 15, two text lines of (100 - 45) / 2 = 27, an
		// amount font of (int)32.4 = 32 and an icon of 85.
		int itemPadding = (int)(itemHeight * 0.15F);
		int borderPadding = DMUIManager.DefaultPadding / 3;
		// Takes what is left after two general items and three border gaps, then halves it so two
		// such buttons fit side by side; integer division drops any odd pixel.
		int contentsWidth = (Screen.width - DMUIManager.GeneralItemWidth * 2 - borderPadding * 3) / 2;

		int heightOfOneLine = (itemHeight - itemPadding * 3) / 2;
		int amountFontsSize = (int)(heightOfOneLine * 1.2F);
		int iconSize = itemHeight - itemPadding;
		int labelWidth = contentsWidth - iconSize - itemPadding * 2;

		float posX_iconCenter = 0;
		float posX_contentsCenter = 0;

		Vector3 pos = Vector3.zero;

		//== Dimentions ==//
		UIWidget widget = transform.GetComponent<UIWidget>();
		widget.width = contentsWidth;
		widget.height = itemHeight;

		// Offsets the button right of its parent's center by half its own width plus half a border
		// gap.
		pos.x = (contentsWidth + borderPadding) * 0.5F;
		pos.y = 0;
		transform.localPosition = pos;

		UISprite bgSprite = bgTrans.GetComponent<UISprite>();
		bgSprite.width = contentsWidth;
		bgSprite.height = itemHeight;

		titleLabel.trueTypeFont = DMUIManager.Instance.customFont;
		titleLabel.width = labelWidth;
		titleLabel.height = titleLabel.fontSize = heightOfOneLine;
		// Fills the title text now so that printedSize, read below, reflects the real price
		// string.
		UpdateTitleLabel();

		amount_label.trueTypeFont = DMUIManager.Instance.customFont;
		amount_label.width = labelWidth;
		amount_label.height = amount_label.fontSize = amountFontsSize;
		amount_label.text = "+ " + DMDataManager.Instance.GetShopBuyAmountChipsText(shopType);

		// The wider printed label sets the group's width. When that label is wider than the icon,
		// the icon center moves left by half their difference, and the text center sits half a
		// label width to the right of it. Example: label 200 and icon 85 give an icon center of
		// -57.5 and a text center of 42.5.
		if (titleLabel.printedSize.x > amount_label.printedSize.x) {
			posX_iconCenter = (titleLabel.printedSize.x - iconSize) * 0.5F;
			if (titleLabel.printedSize.x > iconSize) {
				posX_iconCenter *= -1;
			}
			posX_contentsCenter = posX_iconCenter + titleLabel.printedSize.x * 0.5F;
		}
		else {
			posX_iconCenter = (amount_label.printedSize.x - iconSize) * 0.5F;
			if (amount_label.printedSize.x > iconSize) {
				posX_iconCenter *= -1;
			}
			posX_contentsCenter = posX_iconCenter + amount_label.printedSize.x * 0.5F;
		}

		pos.x = posX_contentsCenter;
		// The amount sits in the lower half and the title in the upper half, each pulled in from
		// its edge by itemPadding.
		pos.y = -((itemHeight - amountFontsSize) * 0.5F - itemPadding);
		amountTrans.localPosition = pos;

		pos.x = posX_contentsCenter;
		pos.y = (itemHeight - heightOfOneLine) * 0.5F - itemPadding;
		titleTrans.localPosition = pos;

		bgSprite = chipIconTrans.GetComponent<UISprite>();
		DMGlobalFunctions.SetSpriteSize(bgSprite, iconSize);

		// Moves the icon a further half padding left to leave a gap before the text.
		pos.x = posX_iconCenter - itemPadding * 0.5F;
		pos.y = 0;
		chipIconTrans.localPosition = pos;
	}

	public void Show() {
		// Fades in to full alpha using the shared normal fade duration.
		TweenAlpha.Begin(gameObject, DMUIManager.UIFadeAniDurationNormal, 1);
	}

	public void Hide() {
		TweenAlpha.Begin(gameObject, DMUIManager.UIFadeAniDurationNormal, 0);
	}

	public void UpdateTitleLabel() {
		// Can be called again when the price text changes; it needs the label cached by Create.
		titleLabel.text = DMDataManager.Instance.GetLocalizedShopPrice(shopType);
	}

	// ========================================================= //
	// === Event Method
	// ========================================================= //

	private void OnClick() {
		bool isValide = true;

		//== Shop Type 체크 ==//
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
		default:
			isValide = false;
			Debug.Log("Warning!" + "\n" + "DMUIShopPriceBtn - shopType '" + shopType + "' is not defined");
			break;
		}

		//== Click ==//
		if (isValide) {
			NGUITools.PlaySound(DMSoundManager.Instance.uiClickNormalAudioClip);
		}
		else {
			NGUITools.PlaySound(DMSoundManager.Instance.uiClickWarningAudioClip);
		}
	}
}
