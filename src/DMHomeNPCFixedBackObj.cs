/*
 * Re-rolls a background building, rock or tree on each Show, one per slot of width
 * FixedBackObjPosXDist counted from the view's left edge. Draw order puts buildings (1) behind
 * trees (2) behind rocks (3), with darker tints further back.
 */
using UnityEngine;

public class DMHomeNPCFixedBackObj : DMHomeNPCObj {


    public int posXIndex
    {
        get;
        set;
    }
	
	public override void Show () {



		float sizeRatio = 1;
        // Jittered within 10–90% of the slot; e.g. slot 2 with a slot width of 2 lands between
        // −halfWidth + 4.2 and −halfWidth + 5.8. Buildings replace this with the slot's left edge.
        vec3Pos.x = -DMGameManager.MainCamOrthoHalfWidth + DMHomeContainer.FixedBackObjPosXDist * Random.Range(posXIndex + 0.1f, posXIndex + 0.9f);


        sb.Length = 0;
		switch ( Random.Range( 0, 3 ) ) {
		case 0:
			// npc-building_00
			// npc-building_01
			// npc-building_02
			sb.AppendFormat( "npc-building_0{0}", Random.Range( 0, 3 ) );
			sizeRatio = DMHomeContainer.HeroSize * Random.Range( 0.3f, 0.6f );
			renderer.sortingOrder = 1;
			// Declared in this case but scoped to the whole switch block, so the later cases
			// assign it without redeclaring.
			float colorRatio = Random.Range( 0.25f, 0.4f );
			renderer.color = new Color( colorRatio, colorRatio, colorRatio );
            vec3Pos.x = -DMGameManager.MainCamOrthoHalfWidth + DMHomeContainer.FixedBackObjPosXDist * posXIndex;
            break;
		case 1:
            // npc-rock_00
            // npc-rock_01
            sb.AppendFormat( "npc-rock_0{0}", Random.Range( 0, 2 ) );
			sizeRatio = DMHomeContainer.HeroSize * Random.Range( 0.15f, 0.25f );
			renderer.sortingOrder = 3;
			colorRatio = Random.Range( 0.3f, 0.5f );
			renderer.color = new Color( colorRatio, colorRatio, colorRatio );
			break;
		case 2:
			// npc-tree_00
			// npc-tree_01
			// npc-tree_02
			sb.AppendFormat( "npc-tree_0{0}", Random.Range( 0, 3 ) );
			sizeRatio = DMHomeContainer.HeroSize * Random.Range( 0.2f, 0.4f );
			renderer.sortingOrder = 2;
			colorRatio = Random.Range( 0.4f, 0.6f );
			renderer.color = new Color( colorRatio, colorRatio, colorRatio );
			break;
		}
		
		SetSprite( sb.ToString() );

		
		// The sprite's bottom lands on -0.15 × Height, the back objects' ground line.
		vec3Pos.y = -0.15f * DMHomeContainer.Height + renderer.sprite.rect.height / DMGameManager.CharacterStandardImgSize * sizeRatio * 0.5f;
		transform.localPosition = vec3Pos;
		
		
		SetScale( sizeRatio );


        if (Random.Range(0, 2) == 0)
        {
            vec3Scale.x = vec3Scale.x * -1;
            transform.localScale = vec3Scale;
        }
    }
}
