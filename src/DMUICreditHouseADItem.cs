/*
 * Defines the four promoted games and a list item that shows one of them with an icon, a title and
 * a description, and opens its store listing when clicked. Create stores the chosen entry for
 * OnClick, loads its icon from Resources, and takes either a fixed description or a localized one.
 * It then sizes and places the parts inside the given width and height.
 */
using UnityEngine;

public enum DMHouseAD
{
	Daebark,
	StepByStep,
	RunnerRun,
	BlocKing
}

public class DMUICreditHouseADItem : MonoBehaviour {
	private DMHouseAD houseAD;

	public void Create(DMHouseAD _houseAD, int width, int height) {
		houseAD = _houseAD;

		Transform iconTrans = transform.Find("Icon");
		Transform titleTrans = transform.Find("Title");
		UILabel titleLabel = titleTrans.GetComponent<UILabel>();
		Transform descTrans = transform.Find("Desc");

		// Example: height 120 and width 600 give padding 18, icon 84 (under the cap of 120), title
		// height 24, description font 19, line spacing 7 and a text width of 462.
		int padding = (int)(height * 0.15F);
		int iconSize = height - padding * 2;
		// Caps the icon at a fifth of the width so that a short, wide item does not get an
		// oversized icon.
		if (iconSize > width * 0.2F) {
			iconSize = (int)(width * 0.2F);
		}

		int titleHeight = (int)(height * 0.2F);
		int descFontSize = (int)(titleHeight * 0.8F);
		int lineSpacing = (int)(descFontSize * 0.4F);
		int contentsWidth = width - iconSize - padding * 3;
		// Left edge of the text column: the item's left side plus padding, icon and padding; the
		// example gives -300 + 84 + 36 = -180.
		float posXCenter = -width * 0.5F + iconSize + padding * 2;
		Vector3 pos = Vector3.zero;

		//== Create ==//
		UILabel label;
		Texture icon = null;
		string title = string.Empty;
		string desc = string.Empty;

		// An entry missing from the switch leaves the icon null and both strings empty.
		switch (_houseAD) {
		case DMHouseAD.Daebark:
			icon = Resources.Load("Texture/HouseAD/Daebark_icon_128x128") as Texture;
			title = "Daebark";
			desc = "It's a fun puzzle game which makes sums by connecting the circles.";
			break;
		case DMHouseAD.StepByStep:
			icon = Resources.Load("Texture/HouseAD/StepByStep_128x128") as Texture;
			title = "Step by Step - Run Flee Horror";
			desc = Localization.Get("HouseADDescStepByStep");
			break;
		case DMHouseAD.RunnerRun:
			icon = Resources.Load("Texture/HouseAD/RunnerRun_128x128") as Texture;
			title = "Runner Run - Fun Paint Color";
			desc = Localization.Get("HouseADDescRunnerRun");
			break;
		case DMHouseAD.BlocKing:
			icon = Resources.Load("Texture/HouseAD/BlocKing_icon_128x128") as Texture;
			title = "BlocKing - light in the dark";
			desc = Localization.Get("HouseADDescBlocKing");
			break;
		}

		UISprite sprite = transform.GetComponent<UISprite>();
		sprite.width = width;
		sprite.height = height;

		//== Icon ==//
		pos.x = -((width - iconSize) * 0.5F - padding);
		pos.y = 0;
		iconTrans.localPosition = pos;

		UITexture iconTexture = iconTrans.GetComponent<UITexture>();
		iconTexture.mainTexture = icon;
		iconTexture.width = iconTexture.height = iconSize;

		//== Title ==//
		titleLabel.text = title;
		titleLabel.depth = 9999;
		titleLabel.width = contentsWidth;
		titleLabel.height = titleLabel.fontSize = titleHeight;

		pos.x = posXCenter;
		pos.y = (height - titleHeight) * 0.5F - padding;
		titleTrans.localPosition = pos;

		//== Desc ==//
		label = descTrans.GetComponent<UILabel>();
		label.depth = 9999;
		label.text = desc;
		label.width = contentsWidth;
		// The description gets the height left after the title and three paddings, which is 42 in
		// the example.
		label.height = height - titleHeight - padding * 3;
		label.fontSize = descFontSize;
		label.spacingY = lineSpacing;

		pos.x = posXCenter;
		// Places the description one padding above the bottom edge, lowered by half the line
		// spacing; the example gives -24.5.
		pos.y = -((height - label.height + lineSpacing) * 0.5F - padding);
		descTrans.localPosition = pos;
	}

	// ========================================================= //
	// === Event Method
	// ========================================================= //

	private void OnClick() {
		// Each entry maps to a store package id, and the store URI is opened only when one
		// matched.
		string package = null;
		switch (houseAD) {
		case DMHouseAD.Daebark:
			package = "com.gamestudio.games.daebark00";
			break;
		case DMHouseAD.BlocKing:
			package = "com.gamestudio.games.blocking";
			break;
		case DMHouseAD.RunnerRun:
			package = "com.gamestudio.games.runnerrunpro";
			break;
		case DMHouseAD.StepByStep:
			package = "com.gamestudio.games.stepbystep";
			break;
		}

		if (package != null) {
			Application.OpenURL("market://details?id=" + package);
		}
	}
}
