/*
 * Covers the screen with a loading label at startup, waits, and then tells DMGameManager to finish
 * the start delay. After that it fades out and destroys itself. The wait is one second, longer for
 * qualities below Med, and the fade's finish callback marks the loading screen as hidden before
 * the object is destroyed.
 */
using UnityEngine;
using System.Collections;

public class DMUIStartDelayPanel : MonoBehaviour {

	void Start () {
		//== Find ==//
		Transform backgroundTrans = transform.Find("Background");
		Transform labelTrans = transform.Find("Loading");

		int labelHeight = DMUIManager.WidgetHeightSmallest;

		//== Setting ==//
		UISprite sprite = backgroundTrans.GetComponent<UISprite>();
		sprite.width = Screen.width;
		sprite.height = Screen.height;

		UILabel label = labelTrans.GetComponent<UILabel>();
		label.trueTypeFont = DMUIManager.Instance.customFont;
		label.width = Screen.width;
		label.height = label.fontSize = labelHeight;

		//== Delay ==//
		StartCoroutine(EnuDestroy());
	}

	private IEnumerator EnuDestroy() {
		//== 1st Delay ==//
		float delay = 1.0F;
		// Adds 2 minus the quality's integer value, so a quality that casts to 0 waits 3 s and one
		// that casts to 1 waits 2 s.
		if (DMQualityManager.Instance.gameQuality < DMGameQuality.Med) {
			delay += 2 - (int)DMQualityManager.Instance.gameQuality;
		}

		yield return new WaitForSeconds(delay);

		//== Load ==//
		DMGameManager.Instance.FinishStartDelayPanel();

		//== Hide ==//
		TweenAlpha tweenAlpha = TweenAlpha.Begin(gameObject, DMUIManager.UIFadeAniDurationNormal, 0);
        // The final true registers FinishHide as a one-shot callback on the tween's finish.
        EventDelegate.Add(tweenAlpha.onFinished, FinishHide, true);
	}

	public void FinishHide() {
		// The flag is set before Destroy, so it is already in place when the panel goes away.
		DMGameManager.Instance.isStartDelayLoadingHidden = true;
		Destroy(gameObject);
	}
}
