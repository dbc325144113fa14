/*
 * Controls the player figure, which steps between a fixed row of columns during play. Start
 * computes the row's y and the x of every column. StartPlayMode puts the hero in column 3 and
 * starts EnuAni, which waits out the start delay, enables the two tap buttons, then alternates two
 * run frames, or turn frames while chased. Move shifts one column and reports stepping off the
 * row. Fall runs a shrink-and-fade coroutine that hands over to result mode if the game is
 * finishing, and StartPlayMode restores the scale stored by SetStageType or by the last Fall.
 */
using UnityEngine;
using System.Collections;

public class DMPlayHero : MonoBehaviour
{
	protected static DMPlayHero instance = null;
	public static DMPlayHero Instance
	{
		get {return instance;}
	}
	
	/// <summary>
	/// Keeps the first instance as the singleton and destroys the game object of any later copy.
	/// </summary>
	private void Awake()
	{
		if (instance != null && instance != this)
		{
			DestroyObject(gameObject);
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
	
	/// <summary>
	/// Filled from base.transform in Start and hides the inherited member, so it is unset before
	/// Start runs.
	/// </summary>
	private Transform transform;
	private SpriteRenderer renderer;
	
	private Color color = Color.white;
	
	public int colIndex {get; private set;}
	public bool isChased {get; private set;}
	public bool isCatched {get; private set;}
	public bool isFalling {get; private set;}
	
	private float PlaySpriteAniDelay = 0.3f;
	
	/// <summary>
	/// Static values filled in Start: the renderer's sorting order and, below, the y of the hero's
	/// row.
	/// </summary>
	public static float OrderInLayer;
	
	public static float PosY;
	private float[] arrMovePosX;
	private Vector3 vec3Pos;
	private Vector3 vec3InitScale;
	
	private void Start()
	{
		transform = base.transform;
		
		renderer = (SpriteRenderer)GetComponent<Renderer>();
		renderer.sprite = null;
		
		OrderInLayer = renderer.sortingOrder;
		
		// Worked example: camera height 10, block size 1 and a block count of 2 give -(10 - 1) *
		// 0.5 + 1 * 2 = -2.5.
		PosY = -(DMGameManager.MainCamOrthoHeight - DMGameManager.BlockSize) * 0.5f + DMGameManager.BlockSize * DMGameManager.HeroPosYBlockCount;
		vec3Pos = new Vector3(0f, PosY, 0f);
		
		arrMovePosX = new float[DMGameManager.BlockColCount];
		// The first column sits three block widths left of centre, so column 3, where
		// StartPlayMode puts the hero, is at x = 0.
		float basePosX = -DMGameManager.BlockSize * 3f;
		for (int i = 0; i < arrMovePosX.Length; i++)
		{
			arrMovePosX[i] = basePosX + DMGameManager.BlockSize * i;
		}
	}
	
	private int aniSpriteIndex;
	private int turnAniCount;
	
	public void StartPlayMode()
	{
		colIndex = 3;
		vec3Pos.x = arrMovePosX[colIndex];
		transform.localPosition = vec3Pos;
		transform.localScale = vec3InitScale;
		
		color.a = 1f;
		renderer.color = color;
		
		renderer.sprite = DMRenderManager.Instance.heroWaitSprite;
		isChased = false;
		isCatched = false;
		
		aniSpriteIndex = 0;
		turnAniCount = 0;
		isFalling = false;
		
		// Started by name so FinishPlayMode can stop it with StopCoroutine and the same name.
		StartCoroutine("EnuAni");
	}
	
	public void FinishPlayMode()
	{
		StopCoroutine("EnuAni");
		transform.localScale = vec3InitScale;
	}
	
	public void StartResultMode()
	{
		isChased = false;
	}
	
	private IEnumerator EnuAni()
	{
		yield return new WaitForSeconds(DMGameManager.StartPlayDelay);
		
		DMUIPlayContainer.Instance.tapLeftBtn.EnablePress();
		DMUIPlayContainer.Instance.tapRightBtn.EnablePress();
		
		DMUIPlayContainer.Instance.tapInfoContainer.Hide();
		
		while (true)
		{
			if (!isChased)
			{
				renderer.sprite = DMRenderManager.Instance.arrHeroRunSprite[aniSpriteIndex];
			}
			else
			{
				// A hit sets turnAniCount to 1, so turn frames show on this tick and the next,
				// which counts back to 0 and allows a fresh 1-in-5 roll.
				if (turnAniCount == 0)
				{
					// 쫒아오는 상태에서 턴 애니메이션을 최초 시작시(turnAniCount=0)

					if (Random.Range(0, 5) == 0)
					{
						// 1/5 확률로 턴 애니를 보여준다.
						
						Vector3 vec3Tmp = transform.localScale;
						// Only the sign of the x scale changes: positive when the hero is right of
						// the chaser, negative otherwise.
						if ((transform.localPosition.x - DMChaser.Instance.transform.localPosition.x) > 0f)
						{
							if (vec3Tmp.x < 0f)
							{
								vec3Tmp.x *= -1f;
							}
						}
						else
						{
							if (vec3Tmp.x > 0f)
							{
								vec3Tmp.x *= -1f;
							}
						}
						transform.localScale = vec3Tmp;
						
						turnAniCount = 1;
						renderer.sprite = DMRenderManager.Instance.arrHeroTurnSprite[aniSpriteIndex];
					}
					else
					{
						renderer.sprite = DMRenderManager.Instance.arrHeroRunSprite[aniSpriteIndex];
					}
				}
				else
				{
					renderer.sprite = DMRenderManager.Instance.arrHeroTurnSprite[aniSpriteIndex];
					turnAniCount--;
				}
			}

			// The index alternates 0, 1, 0, ..., so the run and turn arrays each need at least two
			// frames.
			aniSpriteIndex++;
			if (aniSpriteIndex >= 2)
			{
				aniSpriteIndex = 0;
			}

			yield return new WaitForSeconds(PlaySpriteAniDelay);	
		}
	}

	/// <summary>
	/// Returns false when the step leaves the row; colIndex still changes, to -1 or the column
	/// count, and x moves one block past the edge column, while a later step back, e.g. right from
	/// -1, lands on column 0 again.
	/// </summary>
	public bool Move (bool isLeft)
	{
		bool returnBool = true;

		if (isLeft)
		{
			colIndex--;
			if (colIndex < 0)
			{
				returnBool = false;
				vec3Pos.x -= DMGameManager.BlockSize;
			}
			else
			{
				vec3Pos.x = arrMovePosX[colIndex];
			}
		}
		else
		{
			colIndex++;
			if (colIndex >= arrMovePosX.Length)
			{
				returnBool = false;
				vec3Pos.x += DMGameManager.BlockSize;
			}
			else
			{
				vec3Pos.x = arrMovePosX[colIndex];
			}
		}
		transform.localPosition = vec3Pos;
		
		return returnBool;
	}
	
	public void Fall ()
	{
		isFalling = true;
		StartCoroutine("EnuFall");
	}
	
	private IEnumerator EnuFall()
	{
		float fallSpeed = 0.5f;
		float aniPercent = 1f;
		// The scale at the start of the fall is kept so FinishPlayMode and the next StartPlayMode
		// restore it.
		vec3InitScale = transform.localScale;
		
		// At 0.5 per second, alpha and scale shrink together from 1 to 0 in about two seconds.
		while (aniPercent > 0f)
		{
			color.a = aniPercent;
			renderer.color = color;
		
			aniPercent -= fallSpeed * Time.deltaTime;
			transform.localScale = vec3InitScale * aniPercent;
			
			yield return null;
		}
		
		// Result mode starts from here only if the game is in FinishPlay when the fade ends.
		if (DMGameManager.Instance.gameMode == DMGameMode.FinishPlay)
		{
			DMGameManager.Instance.StartResultMode();
		}
	}
	
	public void Chased ()
	{
		isChased = true;
	}
	
	public void Catched ()
	{
		// Hides the hero by alpha only; sprite, position and scale stay as they are.
		color.a = 0f;
		renderer.color = color;
		
		isCatched = true;
	}
	
	public void SetStageType (DMStageType stageType)
	{
		renderer.sprite = DMRenderManager.Instance.heroWaitSprite;
		
		float charStandardScale = DMGameManager.CharacterStandardScale;
		vec3InitScale =  new Vector3(charStandardScale, charStandardScale, 1f);
		transform.localScale = vec3InitScale;
	}
	
	public float GetPosX()
	{
		// The logical x, which lies outside the columns after Move has returned false.
		return vec3Pos.x;
	}
}
