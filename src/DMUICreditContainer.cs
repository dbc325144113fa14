/*
 * Builds and toggles the credit screen: a full-screen backdrop, a close button, a heading row,
 * three link buttons and a scrolling list. Start sets it invisible, lays everything out from the
 * screen size and DMUIManager sizes, and passes the scroll area's size to
 * DMUICreditScrollView.Create. Show fades the screen in. Hide shows the home containers again and
 * fades the screen out. Show and Hide rely on the GameObject cached in Start, and the singleton
 * keeps the first instance to wake.
 */
using UnityEngine;

public class DMUICreditContainer : MonoBehaviour {

	// ========================================================= //
	// === Singleton
	// ========================================================= //

	protected static DMUICreditContainer instance = null;
	public static DMUICreditContainer Instance {
		get {
			return instance;
		}
	}

	void Awake() {
		if(instance != null && instance != this) {
			Destroy(base.gameObject);
			return;
		}

		instance = this;
	}

	void OnApplicationQuit() {
		instance = null;
	}

	// ========================================================= //
	// === Properties
	// ========================================================= //

	private GameObject gameObject;

	/// <summary>
	/// Set only by Show and Hide, so callers can ask whether the credit screen is up.
	/// </summary>
	public bool isShown {
		get;
		private set;
	}

	// ========================================================= //
	// === Event Method
	// ========================================================= //

	void Start () {
		gameObject = base.gameObject;
		
		UIWidget widget = GetComponent<UIWidget>();
		// Starts invisible; Show tweens alpha up to 1.
		widget.alpha = 0;

		//== Find ==//
		Transform bgBtnTrans = transform.Find("Background Btn");
		Transform closeBtnTrans = transform.Find("Close Btn");

		Transform developByTrans = transform.Find("Developed By");
		Transform zalnovexTrans = transform.Find("ZALNOVEX");
		Transform zalnovexUrlBtnTrans = transform.Find("ZALNOVEX URL Btn");
		Transform zalnovexFbBtnTrans = transform.Find("ZALNOVEX FB Btn");
		Transform zalnovexTwBtnTrans = transform.Find("ZALNOVEX TW Btn");

		Transform scrollDragTrans = transform.Find("Scroll Drag");
		Transform scrollDragPanelTrans = transform.Find("Scroll View");

		// == Calculate ==//
		int paddingHor = DMUIManager.DefaultPadding;
		int topPanelHeight = DMUIManager.GeneralTopContainerHeight;

		int width = Screen.width - paddingHor * 2;
		// Example: screen height 1200, top panel 160 and padding 20 give a container height of
		// 1000.
		int height = Screen.height - topPanelHeight - paddingHor * 2;

		int closeBtnSize = DMUIManager.WidgetHeightNormal;
		int topLabelHeight = DMUIManager.WidgetHeightSmallest;
		int topBtnSmallerSize = (int)(topLabelHeight * 0.75F);
		int topBtnSize = DMUIManager.WidgetHeightNormal;

		// The scroll area gets what remains after the heading row, the button row and one padding;
		// with label 40 and button 80 in the example, that is 860.
		int scrollViewHeight = height - topLabelHeight - topBtnSize - paddingHor;  
		
		// Colliders on the link buttons are 1.5 times the button size, so the tap area is larger
		// than the drawn icon.
		Vector3 scale = new Vector3(topBtnSize * 1.5F, topBtnSize * 1.5F, 1);

		//== Position ==//
		float yTop = (height - topLabelHeight) * 0.5F - paddingHor;
		float yBtm = yTop - (topLabelHeight + topBtnSize) * 0.5F - paddingHor;
		float posYScroll = yBtm - (topBtnSize + scrollViewHeight) * 0.5F - paddingHor;

		Vector3 pos = Vector3.zero;

		//== Position ==//
		pos.x = 0;
		// Moves the container below the top panel; the example gives 100 - 160 = -60.
		pos.y = (Screen.height - height) * 0.5F - topPanelHeight;
		transform.localPosition = pos;		

		widget = bgBtnTrans.GetComponent<UIWidget>();
		widget.width = Screen.width;
		widget.height = Screen.height;
		pos.x = 0;
		// The backdrop is shifted back by the container's offset so it stays centered on the
		// screen while covering all of it.
		pos.y = -transform.localPosition.y;
		bgBtnTrans.localPosition = pos;

		// Places the close button at the right edge, one padding in, on the heading row.
		pos.x = (width - closeBtnSize) * 0.5F - paddingHor;
		pos.y = yTop;
		closeBtnTrans.localPosition = pos;
		widget = closeBtnTrans.GetComponent<UIWidget>();
		widget.width = widget.height = closeBtnSize;

		// Both heading labels share this position; only their widths and font sizes differ.
		pos.x = paddingHor;
		pos.y = yTop;
		developByTrans.localPosition = pos;
		UILabel label = developByTrans.GetComponent<UILabel>();
		label.trueTypeFont = DMUIManager.Instance.customFont;
		label.width = (int)(width * 0.4F);
		label.height = label.fontSize = topBtnSmallerSize;

		pos.x = paddingHor;
		pos.y = yTop;
		zalnovexTrans.localPosition = pos;
		label = zalnovexTrans.GetComponent<UILabel>();
		label.trueTypeFont = DMUIManager.Instance.customFont;
		label.width = (int)(width * 0.5F - closeBtnSize - paddingHor * 2);
		label.height = label.fontSize = topLabelHeight;

		// The three link buttons sit at -2, 0 and +2 button sizes along the bottom row.
		pos.x = -topBtnSize * 2;
		pos.y = yBtm;
		zalnovexUrlBtnTrans.localPosition = pos;
		widget = zalnovexUrlBtnTrans.GetComponent<UIWidget>();
		widget.width = widget.height = topBtnSize;
		zalnovexUrlBtnTrans.GetComponent<Collider>().GetComponent<BoxCollider>().size = scale;
		
		pos.x = 0;
		pos.y = yBtm;
		zalnovexFbBtnTrans.localPosition = pos;
		widget = zalnovexFbBtnTrans.GetComponent<UIWidget>();
		widget.width = widget.height = topBtnSize;
		zalnovexFbBtnTrans.GetComponent<Collider>().GetComponent<BoxCollider>().size = scale;
		
		pos.x = topBtnSize * 2;
		pos.y = yBtm;
		zalnovexTwBtnTrans.localPosition = pos;
		widget = zalnovexTwBtnTrans.GetComponent<UIWidget>();
		widget.width = widget.height = topBtnSize;
		zalnovexTwBtnTrans.GetComponent<Collider>().GetComponent<BoxCollider>().size = scale;
		
		pos.x = 0;
		pos.y = posYScroll;
		scrollDragPanelTrans.localPosition = pos;
		// The heading height becomes the scroll list's big font, and the smaller button size
		// becomes its middle font.
		scrollDragPanelTrans.GetComponent<DMUICreditScrollView>().Create(width, scrollViewHeight, topLabelHeight, topBtnSmallerSize);

		// The drag area gets the same position and size as the scroll view.
		scrollDragTrans.localPosition = scrollDragPanelTrans.localPosition;
		widget = scrollDragTrans.GetComponent<UIWidget>();
		widget.width = width;
		widget.height = scrollViewHeight;
	}

	// ========================================================= //
	// === Instance Method
	// ========================================================= //

	public void Show() {
		isShown = true;
		TweenAlpha.Begin(gameObject, DMUIManager.UIFadeAniDurationNormal, 1);
	}

	public void Hide() {
		// Brings the home containers back before fading the credit screen out.
		DMUIHomeContainer.Instance.Show();
		DMUIGeneralItemContainer.Instance.Show();
		DMHomeContainer.Instance.Show();

		TweenAlpha.Begin(gameObject, DMUIManager.UIFadeAniDurationNormal, 0);
		isShown = false;
	}
}
