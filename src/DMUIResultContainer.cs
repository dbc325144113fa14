/*
 * Shows the end-of-run result panel. Start builds the layout once: it sizes the panel to the
 * screen's aspect ratio and places three evenly spaced buttons, a reward row and a score row. Show
 * stacks these rows from the top and pops the panel in. It then counts score and reward up from 0
 * in a named coroutine, and on the first play it starts a tween-driven pulse on the close button.
 * AddVideoShareReward cuts the count short and animates the extra reward on top. Hide stops both
 * the counting and the pulse loop and fades the panel out.
 */
using UnityEngine;
using System.Collections;

public class DMUIResultContainer : MonoBehaviour {

	//Instance
	protected static DMUIResultContainer instance = null;
	public static DMUIResultContainer Instance { get { return instance; } }
	/// <summary>
	/// Keeps the first instance as the singleton and destroys the GameObject of any later
	/// duplicate.
	/// </summary>
	void Awake () {
		if (instance != null && instance != this) {
			Destroy (gameObject);
			return;
		} else {
			instance = this;
		}
	}
	void OnApplicationQuit() {
		instance = null;
	}

	//Game object
	private Transform transform;

	//Trans and Wigets
	//title=======================================
	private Transform titleTrans;
	private UILabel titleLabel;
	private int titleFontSize;

	//btns========================================
	private Transform bgTrans;
	private Transform btnContainerTrans;
	private int btnHeight;
	private GameObject closeBtnObj;

	//prize=======================================
	private Transform prizeContainerTrans;
	private UIWidget prizeContainerWiget;
	private UILabel prizeLabel;
	private UILabel prizeAmountLabel;
	private int prizeHeight;

	//process=====================================
	private Transform processContainerTrans;
	private UIWidget processContainerWiget;
	private UILabel processScoreValueLabel;
	private int processHeight;

	//Counting animation
	private float CountAniDelay = 0.05f;

	//SinglePlay result
	private Vector3 vec3SingleResultPos;
	private int singleResultFinalHeight;
	private int singleResultHeightWithoutVideoShare;
	private bool isHighlightCloseButton = false;

	// Use this for initialization
	void Start () {
		//Init
		transform = base.transform;
		UIWidget wiget = base.GetComponent<UIWidget> ();
		wiget.alpha = 0;

		//Trans and Wigets
		//title===================================
		titleTrans = transform.Find ("Title");
		titleLabel = titleTrans.GetComponent<UILabel> ();

		//bg======================================
		bgTrans = transform.Find ("Background");

		//btns====================================
		btnContainerTrans = transform.Find ("Btn Container");

		//prize===================================
		prizeContainerTrans = transform.Find ("Prize Container");
		prizeContainerWiget = prizeContainerTrans.GetComponent<UIWidget> ();

		//process=================================
		processContainerTrans = transform.Find ("Process Container");
		processContainerWiget = processContainerTrans.GetComponent<UIWidget> ();

		//Layout information
		int singleResultWidth = 0;
		// Maps the height-to-width ratio to a 0 to 1 factor: ratios at or below 1.3 give 0 and
		// ratios at or above 1.8 give 1. A 1920x1080 portrait screen gives (1.778 - 1.3) * 2 =
		// 0.956, so the panel is 1080 * (0.6 + 0.239) = 906 wide. Taller screens therefore get a
		// wider panel, from 60% up to 85% of the width.
		float screenRatio = ((float)Screen.height / (float)Screen.width) - 1f;
		screenRatio -= 0.3f;
		screenRatio *= 2f;
		if (screenRatio < 0f) {
			screenRatio = 0f;
		} else if (screenRatio > 1f) {
			screenRatio = 1f;
		}
		singleResultWidth = (int)(Screen.width * (0.6f + 0.25f * screenRatio));
		int padding = DMUIManager.DefaultPadding;
		int titleHeight = DMUIManager.WidgetHeightSmallest;
		int prizeInfoHeight = (int)(titleHeight * 0.75f);

		titleFontSize = titleHeight;
		prizeHeight = prizeInfoHeight;
		processHeight = prizeInfoHeight;
		btnHeight = DMUIManager.WidgetHeightBig;
		// Total panel height is the four row heights plus five paddings: one above the title,
		// three between rows and one below the buttons.
		singleResultHeightWithoutVideoShare = titleFontSize + btnHeight + prizeHeight + processHeight + padding * 5;
		singleResultFinalHeight = singleResultHeightWithoutVideoShare;
		vec3SingleResultPos = Vector3.zero;

		//Layout
		float posXElementLeft = -singleResultWidth * 0.3f;
		Vector3 vec3Pos = Vector3.zero;

		titleLabel.trueTypeFont = DMUIManager.Instance.customFont;
		titleLabel.fontSize = titleLabel.height = titleFontSize;
		titleLabel.width = singleResultWidth - padding * 2;

		//========================
		UISprite sp = bgTrans.GetComponent<UISprite> ();
		sp.width = singleResultWidth;

		Transform rateBtnTrans = btnContainerTrans.Find ("Rate Btn");
		Transform shareBtnTrans = btnContainerTrans.Find ("Share Btn");
		Transform closeBtnTrnas = btnContainerTrans.Find ("Close Btn");
		closeBtnObj = closeBtnTrnas.gameObject;
		// The three square buttons share the panel width with four equal gaps. With a 906 width
		// and a 150 button height, the gap is 114 and the step is 264, so the buttons sit at -264,
		// 0 and 264. The first x is the left edge plus one gap plus half a button.
		int btnPadding = (singleResultWidth - btnHeight * 3) / 4;
		int btnDistance = btnPadding + btnHeight;
		vec3Pos.x = -((singleResultWidth - btnHeight) * 0.5f - btnPadding);
		vec3Pos.y = 0f;
		sp = rateBtnTrans.GetComponent<UISprite>();
		sp.height = sp.width = btnHeight;
		rateBtnTrans.localPosition = vec3Pos;
		vec3Pos.x += btnDistance;
		sp = shareBtnTrans.GetComponent<UISprite>();
		sp.height = sp.width = btnHeight;
		shareBtnTrans.localPosition = vec3Pos;
		vec3Pos.x += btnDistance;
		sp = closeBtnTrnas.GetComponent<UISprite>();
		sp.height = sp.width = btnHeight;
		closeBtnTrnas.localPosition = vec3Pos;

		//========================
		Transform iconTrans = prizeContainerTrans.Find ("Icon");
		Transform amountTrans = prizeContainerTrans.Find ("Amount");
		Transform prizeTrans = prizeContainerTrans.Find ("Label");
		// The reward icon is one padding larger than the row height and is placed so its left edge
		// starts at posXElementLeft.
		int prizeInfoIconSize = prizeHeight + padding;
		sp = iconTrans.GetComponent<UISprite> ();
		DMGlobalFunctions.SetSpriteSize (sp, prizeInfoIconSize);
		vec3Pos.x = posXElementLeft + sp.width * 0.5f;
		vec3Pos.y = 0f;
		iconTrans.localPosition = vec3Pos;
		// The caption's x is a quarter of the panel width right of centre, less padding, and its
		// width is that x minus the icon centre minus one icon size. The amount label sits one
		// padding to its right.
		float prizeInfoTextPos = singleResultWidth * 0.25f - padding;
		prizeLabel = prizeTrans.GetComponent<UILabel> ();
		prizeLabel.trueTypeFont = DMUIManager.Instance.customFont;
		prizeLabel.fontSize = prizeLabel.height = prizeInfoHeight;
		prizeLabel.width = (int)(prizeInfoTextPos - iconTrans.localPosition.x - prizeInfoIconSize);
		vec3Pos.x = prizeInfoTextPos;
		vec3Pos.y = 0f;
		prizeTrans.localPosition = vec3Pos;
		prizeAmountLabel = amountTrans.GetComponent<UILabel> ();
		prizeAmountLabel.trueTypeFont = DMUIManager.Instance.customFont;
		prizeAmountLabel.fontSize = prizeAmountLabel.height = titleHeight;
		prizeAmountLabel.width = (int)(singleResultWidth * 0.2f - padding);
		vec3Pos.x = prizeTrans.localPosition.x + padding;
		vec3Pos.y = 0f;
		amountTrans.localPosition = vec3Pos;

		//=========================
		Transform scoreTextTrans = processContainerTrans.Find ("Score Text");
		Transform scoreValueTrans = processContainerTrans.Find ("Score Value");
		UILabel scoreValueLabel = scoreTextTrans.GetComponent<UILabel> ();
		scoreValueLabel.trueTypeFont = DMUIManager.Instance.customFont;
		scoreValueLabel.fontSize = scoreValueLabel.height = prizeInfoHeight;
		scoreValueLabel.width = (int)(-posXElementLeft);
		vec3Pos.x = posXElementLeft;
		// Both heights are prizeInfoHeight, so this vertical offset comes out as 0.
		vec3Pos.y = (processHeight - prizeInfoHeight) * 0.5f;
		scoreTextTrans.localPosition = vec3Pos;
		processScoreValueLabel = scoreValueTrans.GetComponent<UILabel> ();
		processScoreValueLabel.trueTypeFont = DMUIManager.Instance.customFont;
		processScoreValueLabel.fontSize = processScoreValueLabel.height = prizeInfoHeight;
		processScoreValueLabel.width = (int)(-posXElementLeft);
		vec3Pos.x = -posXElementLeft;
		vec3Pos.y = scoreTextTrans.localPosition.y;
		scoreValueTrans.localPosition = vec3Pos;
	}

	//=======================================================SinglePlay==================================================

	//Show in home
	public void Show () {
		/*process*/
		processContainerWiget.alpha = 1f;
		//Reward label and amount label
		prizeContainerWiget.alpha = 1f;
		//Set the size
		SetSinglePlayResult ();
		// Layout must come before the count coroutine because SetSinglePlayResult resets both
		// labels to 0. The coroutine is started by name so that AddVideoShareReward can stop it.
		StartCoroutine ("EnuSinglePlayResult");
		//Animation
		float aniT = 0.3f;
		// The panel pops from 0.3 scale over 0.3 s. The curve peaks at 1.2 at 70% of the tween
		// before settling at full size, and the alpha fades in alongside.
		transform.localScale = new Vector3 (aniT, aniT, 1f);
		AnimationCurve ac = new AnimationCurve (new Keyframe (0f, aniT, 0f, 1f), new Keyframe(0.7f, 1.2f, 1f, 1f), new Keyframe(1f, 1f, 1f, 0f));
		TweenScale ts = TweenScale.Begin (gameObject, 0.3f, Vector3.one);
		ts.animationCurve = ac;
		TweenAlpha.Begin (gameObject, DMUIManager.UIFadeAniDurationNormal, 1f);

		//The first time to play, hightlight the close button
		if (DMDataManager.Instance.GetPlayingCountAllMode () <= 1) {
			isHighlightCloseButton = true;
			StartHighlightCloseButton ();
		}
	}

	//Hightlight close btn
	public void StartHighlightCloseButton () {
		// The pulse loop is driven by tweens, not a coroutine. This method grows the button to 1.1
		// over 0.3 s, and the tween's finish calls PeakHighlightCloseButton, which shrinks it back
		// and registers this method again. Both delegates are added as one-shot, so each finish
		// fires only once. Hide clears the flag, and the loop ends at this check after the current
		// cycle.
		if (!isHighlightCloseButton) {
			return;
		}
		TweenScale tsGrow = TweenScale.Begin (closeBtnObj, 0.3f, new Vector3 (1.1f, 1.1f, 1f));
		EventDelegate.Add (tsGrow.onFinished, PeakHighlightCloseButton, true);
	}

	public void PeakHighlightCloseButton () {
		TweenScale tsShrink = TweenScale.Begin (closeBtnObj, 0.3f, Vector3.one);
		EventDelegate.Add (tsShrink.onFinished, StartHighlightCloseButton, true);
	}
	
	//Hide down
	public void Hide () {
		//Stop highlight close button
		isHighlightCloseButton = false;
		//Stop count animation
		StopAllCoroutines ();
		//Hide
		TweenAlpha.Begin (gameObject, DMUIManager.UIFadeAniDurationNormal, 0f);
	}

	//Update results layout
	private void SetSinglePlayResult () {
		//Padding
		int padding = DMUIManager.DefaultPadding;

		//Pos
		Vector3 pos = Vector3.zero;

		// Rows are stacked from the top of a panel of height H. With padding 20, title 100, score
		// and reward 75 and buttons 150, H is 500. That puts the title at 180, the score row at
		// 72.5, the reward row at -22.5 and the buttons at -155, leaving 20 below them.
		transform.localPosition = vec3SingleResultPos;

		//Title
		titleLabel.text = Localization.Get("Result");
		pos.x = 0f;
		pos.y = (singleResultFinalHeight - titleLabel.fontSize) * 0.5f - padding;
		titleTrans.localPosition = pos;

		//Background
		UISprite bg = bgTrans.GetComponent<UISprite>();
		bg.height = singleResultFinalHeight;

		//Process container
		pos.x = 0f;
		pos.y = (singleResultFinalHeight - processHeight) * 0.5f - titleFontSize - padding * 2;
		processContainerTrans.localPosition = pos;
		// Both counters are zeroed so that each Show counts up from 0.
		processScoreValueLabel.text = "0";
		
		//Prize container
		pos.x = 0f;
		pos.y = processContainerTrans.localPosition.y - (processHeight + prizeHeight) * 0.5f - padding;
		prizeContainerTrans.localPosition = pos;
		prizeLabel.text = Localization.Get("Reward");
		prizeAmountLabel.text = "0";

		//Btn container
		pos.x = 0f;
		pos.y = prizeContainerTrans.localPosition.y - (prizeHeight + btnHeight) * 0.5f - padding;
		btnContainerTrans.localPosition = pos;
	}

	//Single play single mode result animation
	IEnumerator EnuSinglePlayResult () {
		yield return new WaitForSeconds (0.3f);

		//Score
		int score = 0;
		int targetScore = DMDataManager.Instance.GetCurrScoreNum ();
		// Count-up duration grows linearly with the score up to 1 s at 200 or more. Each 0.05 s
		// step adds an even share of the target. A score of 50 takes 0.2 + 0.8 * 50 / 200 = 0.4 s
		// with a step of (int)(50 * 0.05 / 0.4) = 6. The score step is at least 1 so the loop
		// always advances.
		float scoreDuration = targetScore > 200 ? 1f : 0.2f + 0.8f * targetScore / 200f;
		int scoreAddValue = (int)(targetScore * CountAniDelay / scoreDuration);
		if (scoreAddValue < 1) {
			scoreAddValue = 1;
		}

		//Reward
		int reward = 0;
		int targetReward = DMDataManager.Instance.GetResultRewardAmountWithoutVideoShare ();
		// The reward uses the score's duration so both counters finish together; its step may
		// truncate, and the exact values set after the loop correct this.
		int rewardAddValue = (int)(targetReward * CountAniDelay / scoreDuration);

		//Count score
		while (score < targetScore) {
			//Score
			score += scoreAddValue;
			processScoreValueLabel.text = DMGlobalFunctions.GetModifiedNumberText (score);
			//Reward
			reward += rewardAddValue;
			prizeAmountLabel.text = DMGlobalFunctions.GetModifiedNumberText (reward);

			// Breaking before the wait lets the exact values below overwrite any overshoot in the
			// same frame. For a score of 50, steps of 6 reach 54, but 50 is what renders.
			if (score >= targetScore) {
				break;
			}
			yield return new WaitForSeconds (CountAniDelay);
		}

		//Ensure result
		processScoreValueLabel.text = DMGlobalFunctions.GetModifiedNumberText (targetScore);
		prizeAmountLabel.text = DMGlobalFunctions.GetModifiedNumberText (targetReward);
	}

	//Add the video share reward to the result
	public void AddVideoShareReward () {
		// Stops the base count-up and snaps both labels to their final values, so the video share
		// count starts from the settled reward.
		StopCoroutine ("EnuSinglePlayResult");
		processScoreValueLabel.text = DMGlobalFunctions.GetModifiedNumberText (DMDataManager.Instance.GetCurrScoreNum ());
		prizeAmountLabel.text = DMGlobalFunctions.GetModifiedNumberText (DMDataManager.Instance.GetResultRewardAmountWithoutVideoShare ());
		StartCoroutine ("EnuAddVideoShareReward");
	}

	IEnumerator EnuAddVideoShareReward () {
		//Sound
		NGUITools.PlaySound (DMSoundManager.Instance.addChipsAudioClip);
		
		//Init
		int reward = DMDataManager.Instance.GetResultRewardAmountWithoutVideoShare ();
		int targetReward = reward + DMDataManager.Instance.GetVideoShareRewardAmount ();
		// Steps cover the video share amount in about 0.5 s; an extra 100 adds 10 every 0.05 s,
		// taking ten steps, and the exact target is written at the end.
		int rewardAddValue = (int)(DMDataManager.Instance.GetVideoShareRewardAmount () * CountAniDelay / 0.5f);
		//Count video share reward
		while (reward < targetReward) {
			//Reward
			reward += rewardAddValue;
			prizeAmountLabel.text = DMGlobalFunctions.GetModifiedNumberText (reward);
			
			if (reward >= targetReward) {
				break;
			}
			yield return new WaitForSeconds (CountAniDelay);
		}
		
		//Ensure result
		prizeAmountLabel.text = DMGlobalFunctions.GetModifiedNumberText (targetReward);
	}

}
