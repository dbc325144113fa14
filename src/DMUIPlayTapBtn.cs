using UnityEngine;

/// <summary>
/// One half-screen tap zone. isLeft sets the direction sent to the hero on each press.
/// </summary>
public class DMUIPlayTapBtn : MonoBehaviour {

	//Game object
	private GameObject bgGameObject;
	private UISprite bgSprite;

	//Variables
	public bool isLeft;

	//Private constants
	int MaxShowBgTapCount = 5;

	//Private variables
	private int tapCount;

	// Use this for initialization
	void Start () {
		//Background
		bgGameObject = transform.Find ("Background").gameObject;
		bgSprite = bgGameObject.GetComponent<UISprite> ();
		bgSprite.alpha = 0;
		UIWidget iw = GetComponent<UIWidget> ();
		int size = (int)(Screen.width * 0.5f);
		// Half the screen width, and it matches the ±0.25 screen offsets set by DMUIPlayContainer.
		bgSprite.width = iw.width = size;
		bgSprite.height = iw.height = Screen.height;
		//Disable button
		GetComponent<Collider> ().enabled = false;
	}

	//Press
	void OnPress (bool isDown) {
		// Only press-down counts, and presses are ignored while the hero is falling, so a fall
		// cannot be triggered twice.
		if (!isDown || DMPlayHero.Instance.isFalling ) {
			return;
		}
		bool heroMove = DMPlayHero.Instance.Move (isLeft);
		bool containerMove = DMPlayBlockContainer.Instance.MoveDown (DMPlayHero.Instance.colIndex);
		// If either the hero move or the block shift fails, the run ends.
		if (!heroMove || !containerMove) {
			//Hero fall
			DMPlayHero.Instance.Fall ();
			//Finish play mode (show result)
			DMGameManager.Instance.FinishPlayMode ();
			//Sound
			NGUITools.PlaySound (DMSoundManager.Instance.heroFallAudioClip);
		} else {
			//Chaser fall
			DMChaser.Instance.FallOneStep ();
			//Update score
			DMDataManager.Instance.AddCurrScore (1);
			//Background highlight
			if (tapCount > 0) {
				// Only the first five successful taps flash the zone. The flash starts at 0.5 and
				// loses 0.1 each time: 0.5, 0.4, 0.3, 0.2, 0.1.
				bgSprite.alpha = 0.5f - (MaxShowBgTapCount - tapCount) * 0.1f;
				--tapCount;
				TweenAlpha.Begin (bgGameObject, DMUIManager.UIFadeAniDurationNormal, 0);
			}
			//NPC down one
			DMPlayNPCSkyContainer.Instance.FallOneBlock ();
			//Sound
			NGUITools.PlaySound (DMSoundManager.Instance.heroMoveAudioClip);
		}
	}

	//Enable btn
	public void EnablePress () {
		GetComponent<Collider> ().enabled = true;
	}

	//Disable btn
	public void DisablePress () {
		GetComponent<Collider> ().enabled = false;
	}

	//Start play mode
	public void StartPlayMode () {
		//Background highlight
		tapCount = MaxShowBgTapCount;
	}

}
