/*
 * Flies a bird or, one time in five, a plane across the sky from one edge of the view to the other
 * with a slight vertical drift. Once past the far edge it hands itself back to DMHomeContainer's
 * hidden pool.
 */
using UnityEngine;

public class DMHomeNPCBird : DMHomeNPCObj {

	private float moveSpeedX;
	private float moveSpeedY;
    private float targetPosX;

	public override void Show () {
		



		renderer.sortingOrder = Random.Range( 0, 5 );






		sb.Length = 0;
		
		float sizeRatio = DMHomeContainer.HeroSize * Random.Range( 0.1f, .2f );
		

		
		int type = Random.Range( 0, 5 );
		switch ( type ) {
		case 0:
			// npc-plane_00
			sb.AppendFormat( "npc-plane_0{0}", Random.Range( 0, 1 ) );
			break;
		default:
			// npc-bird_00
			// npc-bird_01
			sb.AppendFormat( "npc-bird_0{0}", Random.Range( 0, 2 ) );
			break;
		}
		
		SetSprite( sb.ToString() );
		
		renderer.color = new Color( 1f, 1f, 1f, 0.8f );
		
		moveSpeedX = DMGameManager.MainCamOrthoHalfWidth * Random.Range( 0.4f, 0.5f );
		if ( Random.Range( 0, 2 ) == 0 ) {
			moveSpeedX *= -1;
		}
		
		moveSpeedY = Random.Range( -0.05f, 0.05f ) * DMHomeContainer.Height;



		// The offset is half the sprite's displayed width (rect.width × sizeRatio /
		// CharacterStandardImgSize), so the bird starts just fully off the right edge;
		// right-movers are mirrored to the left edge below.
		vec3Pos.x = DMGameManager.MainCamOrthoHalfWidth + renderer.sprite.rect.width / DMGameManager.CharacterStandardImgSize * sizeRatio * 0.5f;
		vec3Pos.y = Random.Range( 0.2f, 0.5f ) * DMHomeContainer.Height;
		transform.localPosition = vec3Pos;
		
		
		
		
		SetScale( sizeRatio );
		
		if ( moveSpeedX > 0 ) {
			
			vec3Pos.x *= -1;
			
			vec3Scale.x *= -1;

			transform.localScale = vec3Scale;
		}
		
		transform.localPosition = vec3Pos;

		// The mirrored start is the finish line, so a flight covers the full width plus the
		// sprite's own width.
		targetPosX = vec3Pos.x * -1;
	}
	
    public void TransUpdate()
    {
		// At 0.1 × speed per 0.1 s tick, moveSpeedX and moveSpeedY are world units per second.
		vec3Pos.x += .1f * moveSpeedX;
		vec3Pos.y += .1f * moveSpeedY;

		if ( moveSpeedX > 0 ) {

			if ( vec3Pos.x > targetPosX ) {
                DMHomeContainer.Instance.HideNPCBird( this );
			}
			
		} else {

			if ( vec3Pos.x < targetPosX ) {
                DMHomeContainer.Instance.HideNPCBird( this );
			}
		}

		transform.localPosition = vec3Pos;
	}
}
