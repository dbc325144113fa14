/*
 * Lays out the left and right tap instructions, an arrow above a label on each side, in Start,
 * scaling sizes and offsets from the screen width and height. Show pops the group in with a scale
 * overshoot, and Hide fades it out. The gameObject, transform and widget are cached into private
 * fields that hide the inherited members, so Show and Hide depend on Start having run first.
 */
using UnityEngine;

public class DMUIPlayTapInfoContainer : MonoBehaviour {

	//Game object
	private GameObject gameObject;
	private Transform transform;
	private UIWidget wiget;

	//Variables
	private AnimationCurve aniCurveShowScale;
	private float InitShowScale = 0.5f;

	// Use this for initialization
	void Start () {
		//Init
		gameObject = base.gameObject;
		transform = base.transform;
		wiget = base.GetComponent<UIWidget> ();

		//Animation curve
		aniCurveShowScale = new AnimationCurve(new Keyframe(0f, InitShowScale, 0f, 1f), new Keyframe(0.7f, 1.2f, 1f, 1f), new Keyframe(1f, 1f, 1f, 0f));

		//Get the containers
		Transform arrowLeftTrans = transform.Find ("Arrow Left");
		Transform arrowRightTrans = transform.Find ("Arrow Right");
		Transform tapLeftTrans = transform.Find ("Tap Left Label");
		Transform tapRightTrans = transform.Find ("Tap Right Label");

		//Layout instructions
		int widgetHeight = 0;
		int arrowSize = (int)(Screen.width * 0.15f);
		int defaultFontSize = (int)(Screen.width * 0.065f);
		float arrowDistanceFromCenter = Screen.width * 0.275f;
		float tapLabelPosY = -Screen.height * 0.25f;
		// Arrows sit one font height plus padding above the labels, at the same horizontal offset
		// from centre.
		float arrowPosY = tapLabelPosY + defaultFontSize + DMUIManager.DefaultPadding;
		arrowLeftTrans.localPosition = new Vector3 (-arrowDistanceFromCenter, arrowPosY, 0f);
		UISprite sp = arrowLeftTrans.GetComponent<UISprite> ();
		UISpriteData spriteData = sp.GetAtlasSprite ();
		// widgetHeight is used as the arrow width, scaled from arrowSize by the atlas sprite's
		// width-to-height ratio: on a 1080-wide screen arrowSize is 162, so a 100x200 sprite gives
		// 81.
		widgetHeight = (int)((float)(arrowSize * spriteData.width) / (float)spriteData.height);
		sp.width = widgetHeight;
		sp.height = arrowSize;
		arrowRightTrans.localPosition = new Vector3 (arrowDistanceFromCenter, arrowPosY, 0f);
		sp = arrowRightTrans.GetComponent<UISprite> ();
		sp.width = widgetHeight;
		sp.height = arrowSize;
		UILabel uiLabel = tapLeftTrans.GetComponent<UILabel> ();
		uiLabel.trueTypeFont = DMUIManager.Instance.customFont;
		uiLabel.fontSize = uiLabel.height = defaultFontSize;
		tapLeftTrans.localPosition = new Vector3 (-arrowDistanceFromCenter, tapLabelPosY, 0f);
		uiLabel = tapRightTrans.GetComponent<UILabel> ();
		uiLabel.trueTypeFont = DMUIManager.Instance.customFont;
		uiLabel.fontSize = uiLabel.height = defaultFontSize;
		tapRightTrans.localPosition = new Vector3 (arrowDistanceFromCenter, tapLabelPosY, 0f);
	}

	//Show
	public void Show () {
		// Scale is reset to 0.5 so every Show replays the tween to full size. The curve peaks at
		// 1.2 at 70% of the 0.3 s tween and ends at 1, giving an overshoot before settling. Alpha
		// is set straight to 1 because Hide may have faded it out.
		transform.localScale = new Vector3 (InitShowScale, InitShowScale, 1f);
		TweenScale ts = TweenScale.Begin (gameObject, 0.3f, Vector3.one);
		ts.animationCurve = aniCurveShowScale;
		wiget.alpha = 1f;
	}

	//Hide
	public void Hide () {
		TweenAlpha.Begin (gameObject, DMUIManager.UIFadeAniDurationNormal, 0f);
	}
}
