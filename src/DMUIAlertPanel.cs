/*
 * Shows a title and a message over a full-screen background on an NGUI panel, fading in and out
 * with TweenAlpha. Start sizes the labels and background to the screen and leaves the panel
 * transparent. Show fills in the text and, for dismissable alerts, starts a three-second
 * auto-hide. Hide fades the panel out unless a background tap tries to close a non-dismissable
 * alert.
 */
using UnityEngine;
using System.Collections;

public class DMUIAlertPanel : MonoBehaviour
{
	protected static DMUIAlertPanel instance = null;
	public static DMUIAlertPanel Instance
	{
		get {return instance;}
	}
	
	private void Awake()
	{
		if (instance != null && instance != this)
		{
			// Uses base.gameObject because the cached field below is only filled in Start.
			DestroyObject(base.gameObject);
			return;
		}
		else
		{
			instance = this;
		}
	}
	
	private void OnApplicationQuit()
	{
		instance = null;
	}
	
	private GameObject gameObject;
	
	private UIPanel panel;
	private Collider bgBtnCollider;
	
	private UILabel titleLabel;
	private UILabel contentsLabel;
	
	public bool isShown {get; private set;}
	private bool canTapToHide = true;
	
	private void Start()
	{
		gameObject = base.gameObject;
		
		panel = GetComponent<UIPanel>();
		panel.alpha = 0f;

		Transform myTransform = base.transform;
		
		Transform bgBtnTran = myTransform.Find("Background Btn");
		bgBtnCollider = bgBtnTran.GetComponent<Collider>();
		
		Transform titleLabelTran = myTransform.Find("Title Label");
		titleLabel = titleLabelTran.GetComponent<UILabel>();
		
		Transform contentsLabelTran = myTransform.Find("Contents Label");
		contentsLabel = contentsLabelTran.GetComponent<UILabel>();
		
		// Example on a 720 by 1280 screen: labels are 648 wide, the title uses font 54 at y 54 and
		// height 586, and the contents use font 40 at y 14 with height 654 and line spacing 8.
		int labelMaxWidht = (int)(Screen.width * 0.9f);

		int titleFontSize = (int)(Screen.width * 0.075f);
		int contentsFontSize = (int)(titleFontSize * 0.75f);
		
		int titleLabelPosY = titleFontSize;
		int contentsLabelPosY = titleLabelPosY - contentsFontSize;
		
		UISprite bgBtnSprite = bgBtnTran.GetComponent<UISprite>();
		bgBtnSprite.width = Screen.width;
		bgBtnSprite.height = Screen.height;
		
		titleLabel.trueTypeFont = DMUIManager.Instance.customFont;
		titleLabel.width = labelMaxWidht;
		titleLabel.height = (int)(Screen.height * 0.5f - titleLabelPosY);
		titleLabel.fontSize = titleFontSize;
		titleLabelTran.localPosition = new Vector3(0f, titleLabelPosY, 0f);
		
		contentsLabel.trueTypeFont = DMUIManager.Instance.customFont;
		contentsLabel.width = labelMaxWidht;
		contentsLabel.height = (int)(Screen.height * 0.5f + contentsLabelPosY);
		contentsLabel.fontSize = contentsFontSize;
		contentsLabel.spacingY = (int)(contentsFontSize * 0.2f);
		contentsLabelTran.localPosition = new Vector3(0f, contentsLabelPosY, 0f);
	}
	
	public void Show (string title, string contents, bool _canTapToHide = true)
	{
		isShown = true;
		
		canTapToHide = _canTapToHide;
		bgBtnCollider.enabled = true;
		
		titleLabel.text = title;
		contentsLabel.text = contents;
		
		// Any pending auto-hide from an earlier alert is stopped, so the three seconds count from
		// this call; a non-dismissable alert stays up until Hide(false).
		StopCoroutine("EnuHide");
		if (canTapToHide)
		{
			StartCoroutine("EnuHide");
		}
		
		TweenAlpha.Begin(gameObject, DMUIManager.UIFadeAniDurationNormal, 1f);
	}
	
	private IEnumerator EnuHide ()
	{
		yield return new WaitForSeconds (3f);
		// Only a fully faded-in panel is hidden; if alpha has not reached 1 after three seconds,
		// the alert stays up.
		if (panel.alpha == 1f)
		{
			Hide(false);
		}
	}
	
	public void ShowCheatDetectLocalize ()
	{
		Show ("Warning!!!", Localization.Get("CheatDetect"));
	}
	
	public void ShowIAPErrorInitLocalize ()
	{
		Show (Localization.Get("IAPErrorInitTitle"), Localization.Get("IAPErrorInitContent"));
	}
	
	public bool Hide (bool fromBgBtn)
	{
		// Returns false and leaves the alert up only when a background tap tries to close a
		// non-dismissable alert.
		if (!canTapToHide && fromBgBtn)
		{
			return false;
		}
		
		canTapToHide = true;
		// The background collider is turned off so it stops taking taps while the panel fades out.
		bgBtnCollider.enabled = false;
		
		StopCoroutine("EnuHide");
		
		TweenAlpha.Begin(gameObject, DMUIManager.UIFadeAniDurationNormal, 0f);
		
		isShown = false;
		
		return true;
	}
}
