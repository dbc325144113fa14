/*
 * Lays out the home screen's top row of square menu buttons and can pulse one of them to draw
 * attention. Start places five buttons evenly across the width: leaderboard, achievement, then
 * rate or share, then credit and tutorial. Whether the player has tried rating decides which of
 * rate and share is shown, and the shown one becomes the highlight target. HighlightButton starts
 * a chain of scale tweens whose finish callbacks call each other until five pulses are done, so it
 * needs Start to have chosen the target first.
 */
using UnityEngine;

public class DMUIHomeMenuContainer : MonoBehaviour {
	
	/// <summary>
	/// Set in Start to whichever of the rate and share buttons is shown.
	/// </summary>
	GameObject highlightBtnObj;
	/// <summary>
	/// Completed pulses; the chain stops when this reaches MaxHilightPinPong.
	/// </summary>
	int highlightCount = 0;
	float HighlightAniDuration = 0.6f;
	int MaxHilightPinPong = 5;
	
	protected static DMUIHomeMenuContainer instance = null;
    public static DMUIHomeMenuContainer Instance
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
	
	// Use this for initialization
	void Start () {
		
		Transform leaderboardBtn = transform.Find("Leaderboard Btn");
		Transform achievementBtn = transform.Find("Achievement Btn");
		Transform shareBtn = transform.Find("Share Btn");
		Transform rateBtn = transform.Find("Rate Btn");
		Transform creditBtn = transform.Find("Credit Btn");
		Transform tutoBtn = transform.Find("Tuto Btn");
		
		// Horizontal Align
		int padding = DMUIManager.DefaultPadding;
		int height = DMUIManager.HomeMenuBtnHeight;
		int margin = padding;
		float eachPosX = 0;
		// The spacing puts the first button's centre one margin plus half a button from the left
		// edge and the fifth at the mirrored spot on the right. Width 1000, margin 10 and size 80
		// give (1000 - 20 - 80) / 4 = 225, with centres from -450 to 450.
		eachPosX = (Screen.width - margin * 2 - height) / (6 - 2f);
		
		Vector3 vec3Pos = Vector3.zero;
		vec3Pos.x = 0;
		// The row sits below the top container with a gap of one padding.
		vec3Pos.y =  (Screen.height - height) * 0.5f - DMUIManager.GeneralTopContainerHeight - padding;
		transform.localPosition = vec3Pos;
		
		vec3Pos.x = -((Screen.width - height) * 0.5f - margin);
		vec3Pos.y = 0;
		
		leaderboardBtn.gameObject.SetActive(true);
		leaderboardBtn.localPosition = vec3Pos;
		UISprite widget = leaderboardBtn.GetComponent<UISprite>();
		widget.height = height;
		widget.width = height;
		
		vec3Pos.x += eachPosX;
		
		achievementBtn.gameObject.SetActive(true);
		achievementBtn.localPosition = vec3Pos;
		widget = achievementBtn.GetComponent<UISprite>();
		widget.height = height;
		widget.width = height;
		
		vec3Pos.x += eachPosX;
		// Rate stays offered until the player has tried rating; after that, share takes the same
		// slot.
		if(!DMDataManager.Instance.DidAttemptToRate())
		{
			// Button to be highlighted
			highlightBtnObj = rateBtn.gameObject;
			
			shareBtn.gameObject.SetActive(false);
			
			rateBtn.localPosition = vec3Pos;
			widget = rateBtn.GetComponent<UISprite>();
			widget.height = height;
			widget.width = height;
		}
		else
		{
			// Button to be highlighted
			highlightBtnObj = shareBtn.gameObject;
			
			rateBtn.gameObject.SetActive(false);
			
			shareBtn.localPosition = vec3Pos;
			widget = shareBtn.GetComponent<UISprite>();
			widget.height = height;
			widget.width = height;
		}
		
		vec3Pos.x += eachPosX;
		
		creditBtn.localPosition = vec3Pos;
		widget = creditBtn.GetComponent<UISprite>();
		widget.height = height;
		widget.width = height;
		
		vec3Pos.x += eachPosX;
		
		tutoBtn.localPosition = vec3Pos;
		widget = tutoBtn.GetComponent<UISprite>();
		widget.height = height;
		widget.width = height;
	}
	
	public void HighlightButton()
	{
		// Resets the count so a new request gets the full five pulses.
		highlightCount = 0;
		StartHighlightButton();
	}
	
	public void StartHighlightButton()
	{
		if(highlightCount >= MaxHilightPinPong) return;
		
		// Grows to 1.1 over half of the 0.6 s duration, and PeakHighlightButton then shrinks it
		// back. Each pulse therefore lasts 0.6 s, and five pulses last 3 s.
		TweenScale tween = TweenScale.Begin(highlightBtnObj, 
											HighlightAniDuration * 0.5f, 
											new Vector3(1.1f, 1.1f, 1));
		EventDelegate.Add(tween.onFinished, PeakHighlightButton, true);
	}
	
	public void PeakHighlightButton()
	{
		// Counted at the peak; after the fifth shrink, StartHighlightButton sees the limit and
		// returns.
		highlightCount++;
		
		TweenScale tween = TweenScale.Begin(highlightBtnObj, 
									        HighlightAniDuration * 0.5f, 
									        Vector3.one);
		EventDelegate.Add(tween.onFinished, StartHighlightButton, true);
	}
}
