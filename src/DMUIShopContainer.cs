/*
 * Runs the shop overlay panel. Start hides it, sizes and places a full-screen background button,
 * the title, the close button, the scroll view and its drag area in the space below the top bar,
 * and builds the scroll view's contents with the computed sizes. Show and Hide pass the call on to
 * the scroll view and fade the panel's alpha. Other code reaches the single live instance through
 * Instance, and the isShown flag keeps repeated Show calls from re-running.
 */
using UnityEngine;

public class DMUIShopContainer : MonoBehaviour {

	//Instance
	protected static DMUIShopContainer instance = null;
	public static DMUIShopContainer Instance { get { return instance; } }
	/// <summary>
	/// Keeps the first instance and destroys any later duplicate's GameObject; base.gameObject is
	/// used because the private field hides it and is only set in Start.
	/// </summary>
	void Awake () {
		if (instance != null && instance != this) {
			Destroy (base.gameObject);
			return;
		} else {
			instance = this;
		}
	}
	void OnApplicationQuit() {
		instance = null;
	}

	//Game object
	private GameObject gameObject;

	//Scroll view grid
	private DMUIShopScrollView shopScrollView;

	//Variables
	private bool isShown = false;

	// Use this for initialization
	void Start () {
		//Init
		gameObject = base.gameObject;
		UIWidget wiget = base.GetComponent<UIWidget> ();
		wiget.alpha = 0;

		//Background button to disable press
		Transform bgBtnTrans = transform.Find ("Background Btn");
		
		//Close button
		Transform closeBtnTrans = transform.Find ("Close Btn");
		
		//Title
		Transform titleTrans = transform.Find ("Title");
		
		//Scroll drag
		Transform scrollDragTrans = transform.Find ("Scroll Drag");
		
		//Scroll view
		Transform scrollViewTrans = transform.Find ("Scroll View");
		shopScrollView = scrollViewTrans.GetComponent<DMUIShopScrollView> ();

		//Layout
		int padding = DMUIManager.DefaultPadding;
		int topHeight = DMUIManager.GeneralTopContainerHeight;
		int containerWidth = Screen.width - padding * 2;
		int containerHeight = Screen.height - topHeight - padding;
		int titleHeight = DMUIManager.WidgetHeightSmallest;
		int titleFontHeight = (int)(titleHeight * 0.75f);
		int scrollviewHeight = (int)(containerHeight - titleHeight - padding * 1.5f);
		float posYTitle = (containerHeight - titleHeight) * 0.5f - padding;
		// The scroll view is shifted down so its bottom edge lines up with the container's bottom;
		// the title row and 1.5 paddings take the space above it.
		float posYScrollView = -((containerHeight - scrollviewHeight) * 0.5f);

		Vector3 pos = Vector3.zero;
		//======================
		pos.x = 0f;
		// The container's top edge lands at Screen.height/2 - topHeight, just under the top bar,
		// and its bottom edge lands one padding above -Screen.height/2.
		pos.y = (Screen.height - containerHeight) * 0.5f - topHeight;
		transform.localPosition = pos;
		wiget = bgBtnTrans.GetComponent<UIWidget> ();
		wiget.width = Screen.width;
		wiget.height = Screen.height;
		pos.x = 0f;
		pos.y = -transform.localPosition.y;
		// The full-screen background button is offset by the negated container position so it
		// still covers the whole screen behind the panel.
		bgBtnTrans.localPosition = pos;
		//Close btn
		pos.x = (containerWidth - titleHeight) * 0.5f - padding;
		pos.y = posYTitle;
		closeBtnTrans.localPosition = pos;
		wiget = closeBtnTrans.GetComponent<UIWidget> ();
		wiget.width = wiget.height = titleHeight;
		//Title label
		pos.x = 0f;
		pos.y = posYTitle;
		titleTrans.localPosition = pos;
		UILabel titleLabel = titleTrans.GetComponent<UILabel> ();
		titleLabel.trueTypeFont = DMUIManager.Instance.customFont;
		titleLabel.fontSize = titleLabel.height = titleHeight;
		titleLabel.width = (int)(containerWidth * 0.5f - titleHeight - padding * 2);
		//Scroll view
		pos.x = 0f;
		pos.y = posYScrollView;
		scrollViewTrans.localPosition = pos;
		shopScrollView.Create (containerWidth, scrollviewHeight, titleHeight, titleFontHeight);
		//Scroll drag
		scrollDragTrans.localPosition = scrollViewTrans.localPosition;
		wiget = scrollDragTrans.GetComponent<UIWidget> ();
		wiget.width = Screen.width;
		wiget.height = scrollviewHeight;
	}

	//Show
	public void Show () {
		// Repeated Show calls are ignored until Hide clears the flag; Hide itself always runs.
		if (isShown) {
			return;
		}
		isShown = true;
		/*Scroll view Show()*/
		shopScrollView.Show ();
		//Fade in
		TweenAlpha.Begin (gameObject, DMUIManager.UIFadeAniDurationNormal, 1f);
	}

	//Hide
	public void Hide () {
		isShown = false;
		/*Scroll view Hide()*/
		shopScrollView.Hide ();
		//Fade out
		TweenAlpha.Begin (gameObject, DMUIManager.UIFadeAniDurationNormal, 0f);
	}
}
