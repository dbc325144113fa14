/*
 * Clips a panel to the screen width and the given height, then stacks the members block and the
 * games block from top to bottom. The members block starts half a big line plus one padding below
 * the panel's top. Its Create returns the offset below its content, which is added to the start y
 * so that the games block begins one more padding lower.
 */
using UnityEngine;

public class DMUICreditScrollView : MonoBehaviour {
	// ========================================================= //
	// === Instance Method
	// ========================================================= //

	public void Create(int width, int height, int bigFontSize, int middleFontSize) {
		UIPanel panel = GetComponent<UIPanel>();

		panel.SetRect(0, 0, Screen.width, height);
		panel.clipSoftness = new Vector2(0, DMUIManager.DefaultPadding);

		int paddingHor = DMUIManager.DefaultPadding;
		float posY = (height - bigFontSize) * 0.5F - paddingHor;

		//== Members ==//
		Transform memberTransform = transform.Find("Members");

		memberTransform.localPosition = new Vector3(0, posY, 0);
		posY += memberTransform.GetComponent<DMUICreditMembers>().Create(width, bigFontSize, middleFontSize);
		posY -= DMUIManager.DefaultPadding;

		//== Game ==//
		Transform gameTransform = transform.Find("Games");
		gameTransform.localPosition = new Vector3(0, posY, 0);
		gameTransform.GetComponent<DMUICreditGames>().Create(paddingHor);
	}
}
