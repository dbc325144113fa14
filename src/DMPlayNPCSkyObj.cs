/*
 * Sets up, moves and fades one sky figure: a cloud of one of three sizes, a plane or a bird.
 * SetSprite chooses a layer, speed, off-screen start, scale and peak alpha, then begins a fade-in
 * from alpha 0. TransUpdate moves it on the container's 0.1 s loop. SpriteAniUpdate fades it in,
 * watches for it leaving the camera and fades it out. FallOneBlock shifts it down by an amount
 * that depends on its layer.
 */
using UnityEngine;

/// <summary>
/// The five values match Random.Range(0, 5) in DMPlayNPCSkyContainer.AddNPC, and their lower-cased
/// names form the sprite prefixes.
/// </summary>
public enum DMNPCSkyType
{
	Cloud_big,
	Cloud_middle,
	Cloud_small,
	Plane,
	Bird
}

public class DMPlayNPCSkyObj : DMPlayNPCObj
{
	private const float AlphaAniSpeedFast = 2f;
	private const float AlphaAniSpeedMiddle = 1f;
	private const float AlphaAniSpeedSlow = 0.5f;

	/// <summary>
	/// Layer 39 is the front and layer 1 the faint back; front figures move four times faster.
	/// </summary>
	private const int MinOrderInLayer = 1;
	private const int MaxOrderInLayer = 39;
	private const float MaxOrderSpeedMultiply = 4f;
	
	private float speedPosX;
	private float speedPosY;
	
	private bool isShowAlphaAni;
	private bool isHideAlphaAni;
	private float alphaAniSpeed;
	private float maxAlpha = 1f;
	
	private Color color = Color.white;

	public override void SetEmpty()
	{
		base.SetEmpty();
		isShowAlphaAni = false;
		isHideAlphaAni = false;
	}
	
	public void FallOneBlock ()
	{
		// Front figures drop a full block; all others, including big clouds at layer 0, drop half
		// a block.
		if (renderer.sortingOrder == MaxOrderInLayer)
		{
			vec3Pos.y -= DMGameManager.BlockSize;
		}
		else
		{
			vec3Pos.y -= DMGameManager.BlockSize * 0.5f;
		}
		transform.localPosition = vec3Pos;
	}
	
	public void TransUpdate ()
	{
		// Each 0.1 s tick moves by a tenth of the per-second speed, e.g. speedPosY -0.4 moves
		// -0.04.
		vec3Pos.x += DMPlayNPCSkyContainer.TransUpdateDelay * speedPosX;
		vec3Pos.y += DMPlayNPCSkyContainer.TransUpdateDelay * speedPosY;
		transform.localPosition = vec3Pos;
	}

	public override void SpriteAniUpdate ()
	{
		base.SpriteAniUpdate();
		
		if (isShowAlphaAni)
		{
			// One tick adds a third of alphaAniSpeed: at speed 2, alpha gains about 0.67 a tick
			// and reaches 1 in two ticks, and at speed 0.5 it gains about 0.17 and reaches 0.5 in
			// three.
			color.a += alphaAniSpeed * DMPlayNPCContainer.SpriteAniDelay;
			if (color.a >= maxAlpha)
			{
				color.a = maxAlpha;
				isShowAlphaAni = false;
			}
			renderer.color = color;
		}
		else if (isHideAlphaAni)
		{
			color.a -= alphaAniSpeed * DMPlayNPCContainer.SpriteAniDelay;
			if (color.a <= 0f)
			{
				// The figure is returned to the pool while the container is walking the list; the
				// container takes the next node first, so the pass goes on.
				DMPlayNPCSkyContainer.Instance.ReturnNPC(this);
			}
			renderer.color = color;
		}
		else
		{
			// Fade-out starts once the figure has left the camera rectangle: past a side or the top
			// while moving away from it, or below the bottom. Figures spawn outside the rectangle
			// and move into it, so they are not faded at their spawn point.
			if ((vec3Pos.x < -DMGameManager.MainCamOrthoHalfWidth && speedPosX < 0f) || (vec3Pos.x > DMGameManager.MainCamOrthoHalfWidth && speedPosX > 0f) || vec3Pos.y < -DMGameManager.MainCamOrthoHalfHeight || (vec3Pos.y > DMGameManager.MainCamOrthoHalfHeight && speedPosY > 0f))
			{
				isHideAlphaAni = true;
			}
		}
	}
	
	public void SetSprite (DMNPCSkyType skyType, string spriteNamePrefix)
	{
		// One figure in four goes to the faint back layer.
		int orderInLayer = Random.Range(0, 4) == 0 ? MinOrderInLayer : MaxOrderInLayer;
		
		// Peak alpha follows the layer here, and the cloud cases below overwrite it with their own
		// ranges.
		maxAlpha = orderInLayer == MinOrderInLayer ? 0.5f : 1f;
		
		// Resetting the scale drops any mirror flip left from the figure's previous use.
		vec3Scale.x = vec3Scale.y = DMGameManager.CharacterStandardScale;
		
		switch (skyType)
		{
			case DMNPCSkyType.Cloud_big :
				// Big clouds always go to layer 0, behind both other layers, and so never get the
				// front speed-up.
				orderInLayer = 0;
				alphaAniSpeed = AlphaAniSpeedSlow;
				maxAlpha = Random.Range(0.25f, 0.5f);
				speedPosX = 0f;
				speedPosY = Random.Range(-DMGameManager.BlockSize * 0.05f, -DMGameManager.BlockSize * 0.1f);
				vec3Pos.x = Random.Range(-DMGameManager.MainCamOrthoHalfWidth, DMGameManager.MainCamOrthoHalfWidth);
				vec3Pos.y = DMGameManager.MainCamOrthoHalfHeight + DMGameManager.BlockSize;
				break;
			case DMNPCSkyType.Cloud_middle :
				if (orderInLayer == MinOrderInLayer)
				{
					alphaAniSpeed = AlphaAniSpeedSlow;
					maxAlpha = Random.Range(0.25f, 0.5f);
					speedPosY = Random.Range(-DMGameManager.BlockSize * 0.075f, -DMGameManager.BlockSize * 0.125f);
				}
				else
				{
					alphaAniSpeed = AlphaAniSpeedMiddle;
					maxAlpha = Random.Range(0.75f, 1f);
					speedPosY = Random.Range(-DMGameManager.BlockSize * 0.1f, -DMGameManager.BlockSize * 0.15f);
				}
				speedPosX = 0f;
				vec3Pos.x = Random.Range(-DMGameManager.MainCamOrthoHalfWidth, DMGameManager.MainCamOrthoHalfWidth);
				vec3Pos.y = DMGameManager.MainCamOrthoHalfHeight + DMGameManager.BlockSize;
				break;
			case DMNPCSkyType.Cloud_small :
				if (orderInLayer == MinOrderInLayer)
				{
					alphaAniSpeed = AlphaAniSpeedSlow;
					maxAlpha = Random.Range(0.25f, 0.5f);
					speedPosY = Random.Range(-DMGameManager.BlockSize * 0.075f, -DMGameManager.BlockSize * 0.15f);
				}
				else
				{
					alphaAniSpeed = AlphaAniSpeedMiddle;
					maxAlpha = Random.Range(0.75f, 1f);
					speedPosY = Random.Range(-DMGameManager.BlockSize * 0.1f, -DMGameManager.BlockSize * 0.2f);
				}
				speedPosX = 0f;
				vec3Pos.x = Random.Range(-DMGameManager.MainCamOrthoHalfWidth, DMGameManager.MainCamOrthoHalfWidth);
				vec3Pos.y = DMGameManager.MainCamOrthoHalfHeight + DMGameManager.BlockSize;
				break;
			case DMNPCSkyType.Plane :
			case DMNPCSkyType.Bird :
				alphaAniSpeed = AlphaAniSpeedFast;
				maxAlpha = orderInLayer == MinOrderInLayer ? 0.5f : 1f;
				
				float minSpeed = DMGameManager.BlockSize * 0.5f;
				
				// Horizontal speed is pushed to at least half a block per second either way; with
				// block size 1, 0.2 becomes 0.5 and -0.3 becomes -0.5.
				speedPosX = Random.Range(-DMGameManager.BlockSize, DMGameManager.BlockSize);
				if (speedPosX < 0f && speedPosX > -minSpeed)
				{
					speedPosX = -minSpeed;
				}
				else if (speedPosX > 0f && speedPosX < minSpeed)
				{
					speedPosX = minSpeed;
				}
				
				speedPosY = Random.Range(-DMGameManager.BlockSize * 0.2f, DMGameManager.BlockSize * 0.2f);
				
				if (orderInLayer == MaxOrderInLayer)
				{
					vec3Scale.x = vec3Scale.y = Random.Range(DMGameManager.CharacterStandardScale * 0.5f, DMGameManager.CharacterStandardScale);
				}
				else
				{
					vec3Scale.x = vec3Scale.y = Random.Range(DMGameManager.CharacterStandardScale * 0.25f, DMGameManager.CharacterStandardScale * 0.5f);
				}
				
				// Figures moving right get a negative x scale, which mirrors the sprite.
				if (speedPosX > 0f)
				{
					vec3Scale.x *= -1f;
				}
				
				// The figure starts one block beyond the side it moves away from: leftward movers
				// start on the right, all others on the left.
				vec3Pos.x = speedPosX < 0f ? (DMGameManager.MainCamOrthoHalfWidth + DMGameManager.BlockSize) : -(DMGameManager.MainCamOrthoHalfWidth + DMGameManager.BlockSize);
				// Descending figures start between the top edge and a quarter of the half height
				// below centre; the rest start between a quarter above centre and the bottom edge.
				if (speedPosY < 0f)
				{
					vec3Pos.y = Random.Range(DMGameManager.MainCamOrthoHalfHeight, -DMGameManager.MainCamOrthoHalfHeight * 0.25f);
				}
				else
				{
					vec3Pos.y = Random.Range(DMGameManager.MainCamOrthoHalfHeight * 0.25f, -DMGameManager.MainCamOrthoHalfHeight);
				}
				break;
			default :
				Debug.LogError("DMNPCSkyType (" + skyType + ") is not defined.");
				return;
		}
		
		// Example: a front plane with speedPosX 0.7 moves 2.8 units per second.
		if (orderInLayer == MaxOrderInLayer)
		{
			speedPosX *= MaxOrderSpeedMultiply;
			speedPosY *= MaxOrderSpeedMultiply;
		}
		
		base.SetSprite(spriteNamePrefix, orderInLayer);
		
		transform.localPosition = vec3Pos;
		transform.localScale = vec3Scale;
		
		isShowAlphaAni = true;
		isHideAlphaAni = false;
		
		color.a = 0f;
		renderer.color = color;
	}
}
