/*
 * Shows a single dark enemy figure at a random x on its ground line. Its sprite and tint are set
 * once in Awake, so Show only repositions and rescales it.
 */
using UnityEngine;

public class DMHomeNPCEnemy : DMHomeNPCObj {
	
	protected override void Awake() {

		// Runs first because it creates sb and renderer, which SetSprite and the tint use.
		base.Awake();

		SetSprite( "enemy-jason_wait" );

		float colorRatio = 0.2f;
		renderer.color = new Color( colorRatio, colorRatio, colorRatio );
	}
	
	public override void Show () {
		
		float sizeRatio = DMHomeContainer.HeroSize * 0.1f;


        vec3Pos.x = -DMGameManager.MainCamOrthoHalfWidth + DMHomeContainer.FixedBackObjPosXDist * Random.Range(0, DMHomeContainer.FixedBackObjCount);
        vec3Pos.x = Random.Range(-DMGameManager.MainCamOrthoHalfWidth, DMGameManager.MainCamOrthoHalfWidth);

		
		vec3Pos.y = -.14f * DMHomeContainer.Height + renderer.sprite.rect.height / DMGameManager.CharacterStandardImgSize * sizeRatio * 0.5f;
		transform.localPosition = vec3Pos;
		
		
		SetScale( sizeRatio );
	}
}
