/*
 * Owns the home screen's bottom play-button strip and the chip info box, and fades them together.
 * Awake keeps a single instance and destroys later copies. Start hides the container and lays out
 * the strip. Show and Hide tween the object stored in Start, so they need Start to have run. Both
 * turn on the click-prevent collider for the fade and turn it off when the tween finishes, which
 * blocks input during the transition.
 */
using UnityEngine;

public class DMUIHomeContainer : MonoBehaviour {
	
	/// <summary>
	/// Assigned in Start from base.gameObject; the tweens in Show and Hide target it.
	/// </summary>
	GameObject gameObject;
	
	protected static DMUIHomeContainer instance = null;
    public static DMUIHomeContainer Instance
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
            Destroy(base.gameObject);
            return;
        }

        instance = this;
    }

    void OnApplicationQuit()
    {
        // Clears the static reference on quit.
        instance = null;
    }
	
	public DMUIPlayBtnScrollView playBtnScrollView { get; private set; }
	public DMUIChipInfoContainer chipInfoContainer { get; private set; }
	GameObject playBtnScrollBgObject;
	
	void Start () {
		gameObject = base.gameObject;
		
		GetComponent<UIWidget>().alpha = 0;
		
		CreatePlayBtnScroll();
	}
	
	void CreatePlayBtnScroll()
	{
		Transform playBtnScrollBg = transform.Find("Play Btn Scroll Background");
		playBtnScrollBgObject = playBtnScrollBg.gameObject;
		
		Transform playBtnScrollView = transform.Find("Play Btn Scroll View");
		this.playBtnScrollView = playBtnScrollView.GetComponent<DMUIPlayBtnScrollView>();
		
		Transform infoContainer = transform.Find("Chip Info Container");
		chipInfoContainer = infoContainer.GetComponent<DMUIChipInfoContainer>();
		
		// Play Btn Scroll
		int margin = DMUIManager.DefaultPadding;
		// The strip spans the screen minus one margin on each side, and its bottom edge sits one
		// margin above the screen bottom. Screen height 800, strip height 100 and margin 10 give y
		// = -(350 - 10) = -340.
		int width = Screen.width - margin * 2;
		int height = DMUIManager.HomePlayBtnHeight;
		float playBtnScrollViewPosY = -((Screen.height - height) * 0.5f - margin);
		
		Vector3 vec3Pos = Vector3.zero;
		vec3Pos.x = 0;
		vec3Pos.y = playBtnScrollViewPosY;
		playBtnScrollView.localPosition = vec3Pos;
		
		this.playBtnScrollView.Create(this, width, height);
		
		UISprite sprPlayBtnScrollBg = playBtnScrollBg.GetComponent<UISprite>();
		sprPlayBtnScrollBg.width = Screen.width;
		// The background is two paddings taller and shares the strip's centre, so with the numbers
		// above it reaches down to -400, the screen's bottom edge. It starts transparent.
		sprPlayBtnScrollBg.height = height + DMUIManager.DefaultPadding * 2;
		sprPlayBtnScrollBg.alpha = 0;
		
		vec3Pos.x = 0;
		vec3Pos.y = playBtnScrollViewPosY;
		playBtnScrollBg.localPosition = vec3Pos;
	}
	
	public void Show()
	{
		DMUIClickPrevent.Instance.EnableCollider();
		
		chipInfoContainer.Show();
		TweenAlpha alphaTween = TweenAlpha.Begin(gameObject, DMUIManager.UIFadeAniDurationNormal, 1);
		// The true flag removes the callback after it has run once.
		EventDelegate.Add(alphaTween.onFinished, FinishAlphaShowAnimation, true);
	}
	
	public void FinishAlphaShowAnimation()
	{
		DMUIClickPrevent.Instance.DisableCollider();
	}
	
	public void Hide()
	{
		DMUIClickPrevent.Instance.EnableCollider();
		
		chipInfoContainer.Hide();
		TweenAlpha alphaTween = TweenAlpha.Begin(gameObject, DMUIManager.UIFadeAniDurationNormal, 0);
		EventDelegate.Add(alphaTween.onFinished, FinishAlphaHideAnimation, true);
	}
	
	public void FinishAlphaHideAnimation()
	{
		DMUIClickPrevent.Instance.DisableCollider();
	}
	
	public void ShowPlayBtnScrollBackground()
	{
		// Fades only the strip background, separately from the container's own fade.
		TweenAlpha.Begin(playBtnScrollBgObject, DMUIManager.UIFadeAniDurationNormal, 1);
	}
	
	public void HidePlayBtnScrollBackground()
	{
		TweenAlpha.Begin(playBtnScrollBgObject, DMUIManager.UIFadeAniDurationNormal, 0);
	}
}
