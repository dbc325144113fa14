/*
 * Scatters grass tufts of size FixedFrontObjSize along the bottom, each at a random x inside its
 * own slot, re-rolled on every Show.
 */
using UnityEngine;

public class DMHomeNPCFixedFrontObj : DMHomeNPCObj {
	
	
    public int posXIndex
    {
        get;
        set;
    }
	
	public override void Show () {



		float sizeRatio = DMHomeContainer.FixedFrontObjSize;
		

		
		sb.Length = 0;
		sb.AppendFormat( "npc-grass_0{0}", Random.Range( 0, 4 ) );
		
		SetSprite( sb.ToString() );
		
		float colorRatio = Random.Range( .7f, 1f );
		renderer.color = new Color( colorRatio, colorRatio, colorRatio );
		
        vec3Pos.x = -DMGameManager.MainCamOrthoHalfWidth + DMHomeContainer.FixedFrontObjPosXDist * Random.Range((float)posXIndex, posXIndex + 1f);


		
		// The tuft's base lands at -0.55 × Height, 5% of Height below the container's lower edge.
		vec3Pos.y = -.55f * DMHomeContainer.Height + renderer.sprite.rect.height / DMGameManager.CharacterStandardImgSize * sizeRatio * 0.5f;
		transform.localPosition = vec3Pos;





		SetScale( sizeRatio );


        if (Random.Range(0, 2) == 0)
        {
            vec3Scale.x = vec3Scale.x * -1;
            transform.localScale = vec3Scale;
        }

    }
}
