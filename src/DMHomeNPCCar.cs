/*
 * Drives a car along the road from one edge of the view to the other, then hands it back to
 * DMHomeContainer's hidden pool. Right-moving cars use a back lane: darker, smaller and drawn
 * below. Left-moving cars use a lower front lane: lighter and drawn above.
 */
using UnityEngine;

public class DMHomeNPCCar : DMHomeNPCObj {


	private float moveSpeedX;
    
    private float targetPosX;
	
	public override void Show () {


		sb.Length = 0;
		sb.AppendFormat( "npc-car_0{0}", Random.Range( 0, 3 ) );
		
		SetSprite( sb.ToString() );
		
		// At 35% of the half-width per second, a car crosses a view 6 units wide in about 5.7 s
		// plus its own length.
		moveSpeedX = DMGameManager.MainCamOrthoHalfWidth * 0.35f;
        if (Random.Range(0, 2) == 0)
        {
            moveSpeedX *= -1;
        }

        float sizeRatio = DMHomeContainer.HeroSize * 0.6f;
		
		vec3Pos.x = DMGameManager.MainCamOrthoHalfWidth + renderer.sprite.rect.width / DMGameManager.CharacterStandardImgSize * sizeRatio * 0.5f;
		// The car's center sits half its displayed height above -0.25 × Height, so its bottom
		// rests on that line; front cars drop a further 0.1 × Height.
		vec3Pos.y = -0.25f * DMHomeContainer.Height + renderer.sprite.rect.height / DMGameManager.CharacterStandardImgSize * sizeRatio * 0.5f;
		transform.localPosition = vec3Pos;
		
		
		
		
		if ( moveSpeedX > 0 ) {

			// 뒤로감
			renderer.sortingOrder = 5;
			
			float colorRatio = Random.Range( 0.4f, 0.7f );
			renderer.color = new Color( colorRatio, colorRatio, colorRatio );

            vec3Pos.x *= -1;
			
			SetScale( sizeRatio * 0.75f );

            vec3Scale.x *= -1;
			
			transform.localScale = vec3Scale;
			
		} else {

			// 앞으로옴
			renderer.sortingOrder = 6;
			
			float colorRatio = Random.Range( 0.7f, 1f );
			renderer.color = new Color( colorRatio, colorRatio, colorRatio );
			
			vec3Pos.y -= 0.1f * DMHomeContainer.Height;
			
			SetScale( sizeRatio );
		}
		
		transform.localPosition = vec3Pos;

		// The mirrored start x is the finish line, just past the opposite edge.
		targetPosX = vec3Pos.x * -1;
	}
	
	public void TransUpdate()  {
		
		vec3Pos.x += .1f * moveSpeedX;
        transform.localPosition = vec3Pos;


        if (moveSpeedX > 0)
        {

            if (vec3Pos.x > targetPosX)
            {
                DMHomeContainer.Instance.HideNPCCar(this);
            }

        }
        else
        {

            if (vec3Pos.x < targetPosX)
            {
                DMHomeContainer.Instance.HideNPCCar(this);
            }

        }
        
	}
}
