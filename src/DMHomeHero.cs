/*
 * Drives the home-screen hero, which walks back and forth across the container. Each walk heads
 * for a random x in the opposite half of the view, then the hero pauses on two look frames and
 * picks a new target. DMHomeContainer calls SpriteAniUpdate every 0.5 s. SetStageType must run
 * before StartHomeMode, because CalcTargetPosition reads the step length and scale it sets.
 */
using UnityEngine;

public class DMHomeHero : MonoBehaviour {
	
	
	protected static DMHomeHero instance = null; // 실제 참조용 인스턴스
	public static DMHomeHero Instance {
		get { return instance; }
	}
	
	void Awake()
	{
		if ( (instance != null) && (instance != this)) {
			
			Destroy(gameObject);
			return;
		}
		instance = this;
	}
	
	void OnApplicationQuit()
	{
		instance = null;
	}



	private SpriteRenderer renderer;
	private Transform transform;

	private float HeroScale;


	private Vector3 vec3Pos = Vector3.zero;
	private Vector3 vec3Scale = Vector3.one;


	private float targetPosX;

	private float OneStepDist;
	private float moveOneStep;

	private int aniSpriteIndex;

	private bool isWalk = true;

	private int aniDelayTag;







	void Start () {

		renderer = GetComponent<Renderer>() as SpriteRenderer;
		transform = base.transform;
	}
	
	
	public void StartHomeMode() {

		isWalk = true;

		vec3Pos.x = Random.Range( -DMGameManager.MainCamOrthoHalfWidth, DMGameManager.MainCamOrthoHalfWidth );
		transform.localPosition = vec3Pos;

		CalcTargetPosition();
	}
	
	public void SetStageType( DMStageType stageType ) {

		renderer.sprite = DMRenderManager.Instance.arrHeroWalkSprite[0];

		OneStepDist = DMHomeContainer.HeroSize * 0.15f;
		

		// 스프라이트 원본 폭이 32이고, 1유닛 34 x 100 / 32 이런식으로 표현
		HeroScale = DMHomeContainer.HeroSize * DMGameManager.DefaultSpritePixelsToUnits / DMGameManager.CharacterStandardImgSize;


		vec3Scale = new Vector3( HeroScale, HeroScale, 1f );
		transform.localScale = vec3Scale;

		// Puts the hero's center HeroSize/2 above -Height/2, the container's lower edge, so a
		// HeroSize-tall sprite stands on that edge.
		vec3Pos.y = -( DMHomeContainer.Height - DMHomeContainer.HeroSize ) * 0.5f;
		transform.localPosition = vec3Pos;
	}
	
	private void CalcTargetPosition() {

		// The target lies at least half a hero from the center line and from the view edge. Its
		// sign and the step direction then follow the hero's side, so it always heads for the
		// opposite half and faces that way.
		targetPosX = Random.Range( DMHomeContainer.HeroSize * 0.5f, DMGameManager.MainCamOrthoHalfWidth - DMHomeContainer.HeroSize * 0.5f );

        moveOneStep = OneStepDist;

        if (vec3Pos.x < 0)
        {

            vec3Scale.x = HeroScale;
        }
        else
        {

            vec3Scale.x = -HeroScale;
			targetPosX *= -1f;
			moveOneStep *= -1f;
		}
		
		transform.localScale = vec3Scale;
	}
	
	public void SpriteAniUpdate() {

		if ( isWalk ) {

			// Walk frames alternate 0 and 1, with one step of HeroSize × 0.15 per call.
			if (aniSpriteIndex >= 2) {
				aniSpriteIndex = 0;
			}

			vec3Pos.x += moveOneStep;
			transform.localPosition = vec3Pos;

			// Compared along the walk's direction, so the hero stops one step past the target.
			if ( ( vec3Pos.x - targetPosX ) * moveOneStep > 0 ) {

				isWalk = false;
				aniSpriteIndex = 0;
				renderer.sprite = DMRenderManager.Instance.arrHeroLookSprite[aniSpriteIndex];

				aniDelayTag = 0;
				
			} else {

				renderer.sprite = DMRenderManager.Instance.arrHeroWalkSprite[aniSpriteIndex];
			}
			
		} else {

			// The look phase advances only on every second call, so each look frame holds about 1
			// s. After look frames 0 and 1 the hero walks again toward a new target.
			aniDelayTag++;
			if ( aniDelayTag < 2 ) {
				return;
			}
			aniDelayTag = 0;

			if ( aniSpriteIndex >= 2) {

				isWalk = true;
				aniSpriteIndex = 0;

				renderer.sprite = DMRenderManager.Instance.arrHeroWalkSprite[aniSpriteIndex];

				CalcTargetPosition();
				
			} else {

				renderer.sprite = DMRenderManager.Instance.arrHeroLookSprite[aniSpriteIndex];
				
			}
		}
		
		aniSpriteIndex++;
	}
}
