/*
 * Shows a full-screen exit confirmation with a message and exit and cancel buttons, and pauses
 * time while it is up. Start hides the panel, lays it out along the bottom of the screen, and
 * publishes the block's height in the static Height. Show sets time scale to 0 and fades in. Hide
 * asks DMDataManager to hide the exit ad, restores time scale to 1 and fades out almost at once.
 */
using UnityEngine;

public class DMUIExitPanel : MonoBehaviour {

	// ========================================================= //
	// === Singleton Implement
	// ========================================================= //

	protected static DMUIExitPanel instance = null;
	public static DMUIExitPanel Instance {
		get {
			return instance;
		}
	}

	void Awake() {
		if(instance != null && instance != this) {
			Destroy(gameObject);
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

	public static int Height;

	public bool isShown {
		get;
		private set;
	}

	void Start () {
		GetComponent<UIPanel>().alpha = 0;
		isShown = false;

		//== Find ==//
		Transform background = transform.Find("Background");
		Transform descLabel = transform.Find("Exit Confirm Desc");
		Transform exitBtn = transform.Find("Exit Btn");
		Transform cancelBtn = transform.Find("Cancel Btn");

		//== Calculating Position ==//
		int labelHeight = DMUIManager.WidgetHeightSmallest;
		int padding = DMUIManager.DefaultPadding;
		int widgetSize = DMUIManager.WidgetHeightBig;
		
		// Example: label 40, button 100 and padding 20 give a height of 200.
		Height = labelHeight + widgetSize + padding * 3;
		Vector3 pos = Vector3.zero;

		//== Position ==//
		UISprite sprite = background.GetComponent<UISprite>();
		sprite.width = Screen.width;
		sprite.height = Screen.height;

		UILabel label = descLabel.GetComponent<UILabel>();
		label.trueTypeFont = DMUIManager.Instance.customFont;
		label.width = Screen.width;
		label.height = label.fontSize = labelHeight;

		pos.x = 0;
		// Puts the message's center one padding plus half a label below the top of a band of that
		// height at the screen bottom; with a screen height of 1200, this is -(620 - 200 + 20) =
		// -440.
		pos.y = -((Screen.height + labelHeight) * 0.5F - Height + padding); 
		descLabel.localPosition = pos;
		
		// The button row goes one padding below the message, at -530 in the example.
		pos.y -= (labelHeight + widgetSize) * 0.5F + padding;

		sprite = exitBtn.GetComponent<UISprite>();
		sprite.height = widgetSize;
		sprite.width = widgetSize;

		// The exit and cancel buttons sit one button size plus one padding to the left and right
		// of center.
		pos.x = -(widgetSize + padding);
		exitBtn.localPosition = pos;

		sprite = cancelBtn.GetComponent<UISprite>();
		sprite.height = widgetSize;
		sprite.width = widgetSize;

		pos.x = widgetSize + padding;
		pos.y = exitBtn.localPosition.y;
		cancelBtn.localPosition = pos;
	}

	// ========================================================= //
	// === Instance Method
	// ========================================================= //

	public void Show () {
		isShown = true;

		// Time scale 0 stops time-scaled updates until Hide sets it back to 1.
		Time.timeScale = 0;
		TweenAlpha.Begin(gameObject, DMUIManager.UIFadeAniDurationNormal, 1);
	}
	
	public void Hide () {
		DMDataManager.Instance.HideExitAD();

		isShown = false;
		Time.timeScale = 1;
		// Fades out over a very short fixed duration rather than the normal one.
		TweenAlpha.Begin(gameObject, 0.01F, 0);
	}
}
