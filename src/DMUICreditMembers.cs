/*
 * Lays out the credits block. It has three rows that pair a role label on the left with a name on
 * the right, followed by a sound title and a license line whose colliders are fitted to their
 * printed text. Create returns the y just below the last line plus one padding, relative to this
 * object, and DMUICreditScrollView uses it to place the next block.
 */
using UnityEngine;

public class DMUICreditMembers : MonoBehaviour {

	public float Create(int width, int bigFontSize, int middleFontSize) {
		Transform codeLabel = transform.Find("Code");
		Transform coderNameLabel = transform.Find("Coder Name");
		Transform artLabel = transform.Find("Art");
		Transform artistNameLabel = transform.Find("Artist Name");
		Transform musicLabel = transform.Find("Music");
		Transform songwriterLabel = transform.Find("Songwriter");
		Transform soundTitleLabel = transform.Find("Sont Title");
		Transform licenseLabel = transform.Find("License");

		int padding = DMUIManager.DefaultPadding;
		// Example: width 600, middle font 40 and padding 20 give an option font of 30, line
		// spacing of 12, role labels 150 wide, names 420 wide, and x positions of -280 and 280.
		int optionFontSize = (int)(middleFontSize * 0.75F);
		int posCodeName = (int)(width * 0.25F);
		int posArtName = (int)(width * 0.7F);
		int lineSpacing = (int)(optionFontSize * 0.4F);

		float posXLeft = -width * 0.5F + padding;
		float posXRight = width * 0.5F - padding;
		Vector3 pos = Vector3.zero;

		//== BIG : Code - Coder Name ==//
		UILabel label;

		pos.x = posXLeft;
		codeLabel.localPosition = pos;
		label = codeLabel.GetComponent<UILabel>();
		label.trueTypeFont = DMUIManager.Instance.customFont;
		label.width = posCodeName;
		label.height = label.fontSize = bigFontSize;

		pos.x = posXRight;
		coderNameLabel.localPosition = pos;
		label = coderNameLabel.GetComponent<UILabel>();
		label.trueTypeFont = DMUIManager.Instance.customFont;
		label.width = posArtName;
		label.height = label.fontSize = bigFontSize;

		//== BIG : Art - Artist Name ==//
		pos.x = posXLeft;
		// Each row steps down one big font height plus one padding; with a big font of 40, the
		// rows sit at 0, -60 and -120.
		pos.y -= bigFontSize + padding;
		artLabel.localPosition = pos;
		label = artLabel.GetComponent<UILabel>();
		label.trueTypeFont = DMUIManager.Instance.customFont;
		label.width = posCodeName;
		label.height = label.fontSize = bigFontSize;

		pos.x = posXRight;
		artistNameLabel.localPosition = pos;
		label = artistNameLabel.GetComponent<UILabel>();
		label.trueTypeFont = DMUIManager.Instance.customFont;
		label.width = posArtName ;
		label.height = label.fontSize = bigFontSize;

		//== BIG : Music - Songwriter ==//
		pos.x = posXLeft;
		pos.y -= bigFontSize + padding;
		musicLabel.localPosition = pos;
		label = musicLabel.GetComponent<UILabel>();
		label.trueTypeFont = DMUIManager.Instance.customFont;
		label.width = posCodeName ;
		label.height = label.fontSize = bigFontSize;

		pos.x = posXRight;
		songwriterLabel.localPosition = pos;
		label = songwriterLabel.GetComponent<UILabel>();
		label.trueTypeFont = DMUIManager.Instance.customFont;
		label.width = posArtName;
		label.height = label.fontSize = bigFontSize;

		//== Sound ==//
		pos.y -= bigFontSize * 0.5F + lineSpacing;
		soundTitleLabel.localPosition = pos;
		label = soundTitleLabel.GetComponent<UILabel>();
		label.trueTypeFont = DMUIManager.Instance.customFont;
		label.width = width - padding;
		label.fontSize = middleFontSize;
		label.spacingY = lineSpacing;

		// Sizes the box to the printed text and offsets its center by minus half its size, so it
		// extends left and down from the label's position; the cast gives null if the collider is
		// not a BoxCollider.
		BoxCollider collider = soundTitleLabel.GetComponent<Collider>() as BoxCollider;
		collider.size = new Vector3(label.printedSize.x, label.printedSize.y, 1);
		collider.center = new Vector3(-collider.size.x * 0.5F, -collider.size.y * 0.5F, 0);

		// The license line is placed by the sound title's height plus line spacing.
		pos.y -= label.height + lineSpacing;
		licenseLabel.localPosition = pos;
		label = licenseLabel.GetComponent<UILabel>();
		label.trueTypeFont = DMUIManager.Instance.customFont;
		label.width = width - padding;
		label.fontSize = optionFontSize;
		label.spacingY = lineSpacing;

		collider = licenseLabel.GetComponent<Collider>() as BoxCollider;
		collider.size = new Vector3(label.printedSize.x, label.printedSize.y, 1);
		collider.center = new Vector3(-collider.size.x * 0.5F, -collider.size.y * 0.5F, 0);

		// A trailing padding is added so the returned value already includes the gap below the
		// block.
		pos.y -= label.height + padding;

		return pos.y;
	}
}
