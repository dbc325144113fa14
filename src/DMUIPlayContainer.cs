/*
 * Runs the on-screen side of play mode: Start hides the container, finds its child widgets and
 * sizes them to the screen, then StartPlayMode shows the tap instructions, resets both tap
 * buttons, fades everything in and runs the start-sprite animation. FinishPlayMode stops that
 * animation, disables both tap button colliders, clears the full-screen flash and fades the
 * container out. EffectFill can be called during play to flash a full-screen sprite. Other code
 * reaches the single live instance through the static Instance property, and all setup in Start
 * must have run before these calls.
 */
using UnityEngine;
using System.Collections;

public class DMUIPlayContainer : MonoBehaviour {

	//GameObject
	private GameObject gameObject;

	//Tap btns
	public DMUIPlayTapBtn tapLeftBtn { get; private set; }
	public DMUIPlayTapBtn tapRightBtn { get; private set; }

	//Tap into container
	public DMUIPlayTapInfoContainer tapInfoContainer { get; private set; }

	//Tap start
	private Transform startTrans;
	private UISprite startSprite;

	//Effect Fill
	private UISprite effectFillSprite;

	//Variables
	private int recordInfoIconSize = 0;

	//Single ton instance
	protected static DMUIPlayContainer instance = null;
	public static DMUIPlayContainer Instance { get { return instance; } }
	/// <summary>
	/// Keeps the first instance as the singleton and destroys the GameObject of any later copy;
	/// base.gameObject is needed here because the private gameObject field hides it and is only
	/// filled in Start.
	/// </summary>
	void Awake () {
		if (instance != null && instance != this) {
			Destroy (base.gameObject);
			return;
		} else {
			instance = this;
		}
	}
	/// <summary>
	/// Clears the static reference on quit so Instance does not keep returning this destroyed
	/// component.
	/// </summary>
	void OnApplicationQuit() {
		instance = null;
	}

	// Use this for initialization
	void Start () {
		//Init
		gameObject = base.gameObject;
		// The whole container starts invisible until StartPlayMode tweens its alpha to 1.
		GetComponent<UIWidget> ().alpha = 0;

		//Get tap btns
		Transform tapLeftBtnTrans = transform.Find ("Tap Left Btn");
		tapLeftBtn = tapLeftBtnTrans.GetComponent<DMUIPlayTapBtn> ();
		Transform tapRightBtnTrans = transform.Find ("Tap Right Btn");
		tapRightBtn = tapRightBtnTrans.GetComponent<DMUIPlayTapBtn> ();

		//Get tap info container
		Transform tapInfoContainerTrans = transform.Find ("Tap Info Container");
		tapInfoContainer = tapInfoContainerTrans.GetComponent<DMUIPlayTapInfoContainer> ();

		//Tap start
		startTrans = transform.Find("Start");
		startSprite = startTrans.GetComponent<UISprite>();

		//Effect fill
		Transform tapEffectTrans = transform.Find("Effect Fill");
		effectFillSprite = tapEffectTrans.GetComponent<UISprite>();

		//Layout
		int startSpriteWidth = (int)(Screen.width * 0.3f);
		recordInfoIconSize = DMUIManager.WidgetHeightSmallest;
		// Each tap button is centred in its own half of the screen, a quarter screen width from
		// the middle.
		tapLeftBtnTrans.localPosition = new Vector3(-Screen.width * 0.25f, 0f, 0f);
		tapRightBtnTrans.localPosition = new Vector3(Screen.width * 0.25f, 0f, 0f);
		UISpriteData spriteData = startSprite.GetAtlasSprite ();
		startSprite.width = startSpriteWidth;
		// Height keeps the atlas sprite's aspect ratio: on a 1080-wide screen the width is 324,
		// and a 200x100 atlas sprite gives a height of 162.
		startSprite.height = (int)((float)(startSpriteWidth * spriteData.height) / (float)spriteData.width);
		effectFillSprite.width = Screen.width;
		effectFillSprite.height = Screen.height;
		effectFillSprite.alpha = 0f;
	}

	//Play mode start
	public void StartPlayMode () {
		//Tap info display
		tapInfoContainer.Show ();

		//Tap btns
		tapLeftBtn.StartPlayMode ();
		tapRightBtn.StartPlayMode ();

		/*Fade in*/
		TweenAlpha.Begin (gameObject, DMUIManager.UIFadeAniDurationNormal, 1f);

		//Start animation
		StartCoroutine ("EnuShowStartSprite");
	}

	/// <summary>
	/// Runs in three phases. It slides in from the left screen edge to a quarter of the sprite
	/// width left of centre in 0.3 s while fading in. It then drifts to a quarter right of centre
	/// over 1 s while the start sound plays, and finally leaves toward the right edge in 0.3 s
	/// while fading out. With a 1080 screen and a 324 sprite, the first phase runs from -540 to -81
	/// at 1530 units per second.
	/// </summary>
	IEnumerator EnuShowStartSprite () {
		Vector3 vec3Pos = startTrans.localPosition;
		float alphaSpeed = 1f / DMUIManager.UIFadeAniDurationNormal;
		
		//Fade in and move to middle
		vec3Pos.x = -Screen.width * 0.5f;
		startTrans.localPosition = vec3Pos;
		startSprite.alpha = 0f;
		float targetPosX = -startSprite.width * 0.25f;
		float posSpeed = (targetPosX - vec3Pos.x) / 0.3f;
		while (vec3Pos.x < targetPosX) {
			vec3Pos.x += posSpeed * Time.smoothDeltaTime;
			startTrans.localPosition = vec3Pos;
			startSprite.alpha += alphaSpeed * Time.smoothDeltaTime;
			yield return null;
		}

		//Stay in middle and play start sound
		startSprite.alpha = 1f;
		NGUITools.PlaySound (DMSoundManager.Instance.playStartAudioClip);
		targetPosX = startSprite.width * 0.25f;
		posSpeed = (targetPosX - vec3Pos.x) / 1f;
		while (vec3Pos.x < targetPosX) {
			vec3Pos.x += posSpeed * Time.smoothDeltaTime;
			startTrans.localPosition = vec3Pos;
			yield return null;
		}

		//Move right and fade out
		targetPosX = Screen.width * 0.5f;
		posSpeed = (targetPosX - vec3Pos.x) / 0.3f;
		while (vec3Pos.x < targetPosX) {
			vec3Pos.x += posSpeed * Time.smoothDeltaTime;
			startTrans.localPosition = vec3Pos;
			startSprite.alpha -= alphaSpeed * Time.smoothDeltaTime;
			yield return null;
		}
		// Snapped to 0 for the same reason once the fade-out steps end.
		startSprite.alpha = 0f;
		yield break;
	}

	//Play mode finish
	public void FinishPlayMode () {
		//The show start sprite coroutine
		StopCoroutine ("EnuShowStartSprite");

		//Tap btns
		tapLeftBtn.DisablePress ();
		tapRightBtn.DisablePress ();

		//Effect fill
		StopCoroutine ("EnuEffectFill");
		// Both coroutines are started by name, which is what lets these name-based StopCoroutine
		// calls end them; the flash alpha is then zeroed in case it was stopped midway.
		effectFillSprite.alpha = 0f;

		/*Fade out*/
		TweenAlpha.Begin (gameObject, DMUIManager.UIFadeAniDurationNormal, 0f);
	}

	//Effect fill container
	public void EffectFill () {
		StartCoroutine ("EnuEffectFill");
	}

	/// <summary>
	/// The flash starts at alpha 1 and drops by 5 per second, so it lasts about 0.2 s, and alpha is
	/// clamped to 0 on the last frame before the coroutine ends.
	/// </summary>
	IEnumerator EnuEffectFill () {
		float alpha = 1f;
		float alphaSpeed = 5f;
		while (true) {
			alpha -= Time.deltaTime * alphaSpeed;
			if (alpha < 0f){
				alpha = 0f;
				effectFillSprite.alpha = alpha;
				yield break;
			}
			effectFillSprite.alpha = alpha;
			yield return null;
		}
	}

}
