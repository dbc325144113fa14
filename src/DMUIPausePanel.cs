/*
 * Pause dialog made of a full-screen blocker and a box with a title and two buttons, plus a flag
 * for whether the dialog is up. Awake keeps a single instance. Start hides the panel and sizes
 * everything from the UI manager's widget sizes. Show freezes game time by setting Time.timeScale
 * to 0 and fades in. Hide sets timeScale back to 1, closes the exit ad and vanishes almost at
 * once.
 */
using UnityEngine;

public class DMUIPausePanel : MonoBehaviour {
	protected static DMUIPausePanel instance = null;
    public static DMUIPausePanel Instance
    {
        get
        {
            return instance;
        }
    }

    void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }

        instance = this;
    }

    void OnApplicationQuit()
    {
        instance = null;
    }
	
	/// <summary>
	/// Tracks whether the dialog is up; only Start, Show and Hide set it.
	/// </summary>
	public bool isShown	{ get; private set; }
	
	// Use this for initialization
	void Start () {
		GetComponent<UIPanel>().alpha = 0;
		isShown = false;
		
		Transform clickPrevent = transform.Find("Click Prevent");
		Transform back = transform.Find("Background");
		Transform pause = transform.Find("Pause");
		Transform homeBtn = transform.Find("Home Btn");
		Transform cancelBtn = transform.Find("Cancel Btn");
		
		int boxHeight = DMUIManager.WidgetHeightSmall;
		int margin = DMUIManager.DefaultPadding;
		
		int btnSize = DMUIManager.WidgetHeightBig;
		// The box is four buttons plus two margins wide, and one label, one button and three
		// margins tall.
		int totalWidth = btnSize * 4 + margin * 2;
		int totalHeight = boxHeight + btnSize + margin * 3;
		
		Vector3 vec3Pos = Vector3.zero;
		
		// Click Prevent
		UIWidget widgetClickPrevent = clickPrevent.GetComponent<UIWidget>();
		// Sized to the full screen, unlike the other parts, which follow the box size.
		widgetClickPrevent.width = Screen.width;
		widgetClickPrevent.height = Screen.height;
		
		
		UISprite back_spr = back.GetComponent<UISprite>();
		back_spr.width = totalWidth;
		back_spr.height = totalHeight;
		
		// Pause Label Set
		UILabel pauseLabel = pause.GetComponent<UILabel>();
		pauseLabel.trueTypeFont = DMUIManager.Instance.customFont;
		pauseLabel.width = totalWidth - margin * 2;
		pauseLabel.height = pauseLabel.fontSize = boxHeight;
		
		vec3Pos.x = 0;
		// The title's top edge sits one margin below the top of the box.
		vec3Pos.y = (totalHeight - boxHeight) * 0.5f - margin;
		pause.localPosition = vec3Pos;
		
		// The buttons' bottom edges sit one margin above the bottom of the box.
		vec3Pos.y = -((totalHeight - btnSize) * 0.5f - margin);
		
		// HomeBtn Set
		UISprite btnSpr = homeBtn.GetComponent<UISprite>();
		btnSpr.height = btnSize;
		btnSpr.width = btnSize;
		// Home and cancel sit one button width either side of centre, which leaves a one-button
		// gap between them.
		vec3Pos.x = -btnSize;
		homeBtn.localPosition = vec3Pos;
		
		btnSpr = cancelBtn.GetComponent<UISprite>();
		btnSpr.height = btnSize;
		btnSpr.width = btnSize;
		vec3Pos.x = btnSize;
		vec3Pos.y = homeBtn.localPosition.y;
		cancelBtn.localPosition = vec3Pos;
	}
	
	public void Show()
	{
		isShown = true;
		
		// A timeScale of zero stops time-scaled updates while paused; Hide sets it back to 1.
		Time.timeScale = 0;
		TweenAlpha.Begin(this.gameObject, DMUIManager.UIFadeAniDurationNormal, 1);
	}
	
	public void Hide()
	{
		DMDataManager.Instance.HideExitAD();
		
		isShown = false;
		
		Time.timeScale = 1;
		// The near-instant fade lets the game resume with the dialog already gone.
		TweenAlpha.Begin(this.gameObject, 0.01f, 0);
	}
}
