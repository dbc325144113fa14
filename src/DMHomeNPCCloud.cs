/*
 * Places a sky object that never moves at a random x across the view and 20–50% of Height above
 * the container center. Tint, size, mirroring and draw order 0–2 are random.
 */
using UnityEngine;

public class DMHomeNPCCloud : DMHomeNPCObj {
	
	public override void Show () {
		
		float colorRatio = Random.Range( .5f, 1f );
		renderer.color = new Color( colorRatio, colorRatio, colorRatio, Random.Range( 0.75f, 1f ) );

        
		DMNPCSkyType npcSkyType = (DMNPCSkyType)Random.Range( 0, 3 );
		
		sb.Length = 0;
		// The frame number is drawn below the per-type count in dicNPCSkyTypeCount, and the type
		// name is lowercased to form the sprite name.
		sb.AppendFormat( "npc-{0}_0{1}", npcSkyType.ToString().ToLower(), Random.Range( 0, DMRenderManager.Instance.dicNPCSkyTypeCount[ npcSkyType ] ) );
        
		SetSprite( sb.ToString() );
        

        vec3Pos.x = Random.Range(-DMGameManager.MainCamOrthoHalfWidth, DMGameManager.MainCamOrthoHalfWidth);
		vec3Pos.y = DMHomeContainer.Height * Random.Range( 0.2f, 0.5f );
		transform.localPosition = vec3Pos;
		

		SetScale( DMHomeContainer.HeroSize * Random.Range ( .2f, .4f ) );
		
		if ( Random.Range( 0, 2 ) == 0 ) {
			
			vec3Scale.x = vec3Scale.x * -1;
			transform.localScale = vec3Scale;
		}
		
		renderer.sortingOrder = Random.Range( 0, 3 );
	}
}
