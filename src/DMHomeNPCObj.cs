/*
 * Base for every home NPC. Awake caches the renderer and transform, and SetSprite counts a
 * sprite's numbered frames and starts on a random one. SpriteAniUpdate cycles those frames, and
 * SetScale sizes the sprite in world units. Subclasses choose a sprite and a position in Show.
 */
using UnityEngine;

using System.Text;

public abstract class DMHomeNPCObj : MonoBehaviour {

	protected SpriteRenderer renderer;


	private int spriteAniCount;
	private int spriteAniIndex;
	private string spriteNamePrefix;


	protected StringBuilder sb;

	public abstract void Show();

	protected Vector3 vec3Pos = Vector3.zero;

	protected Vector3 vec3Scale = Vector3.one;
	
	
	public Transform transform {
        get;
        private set;
	}
	
	protected virtual void Awake() {
		
		sb = new StringBuilder();
		transform = base.transform;
		renderer = GetComponent<Renderer>() as SpriteRenderer;
	}

	/// <summary>
	/// Frame _00 is taken as present; _01, _02… are counted until one is missing from
	/// dicCommonSprite. With _00–_02 present the loop stops at _03, so spriteAniCount is 3 and the
	/// start frame is 0–2.
	/// </summary>
	protected void SetSprite( string _spriteNamePrefix ) {

		spriteAniCount = 1;
		spriteAniIndex = 0;
		spriteNamePrefix = _spriteNamePrefix;

		while (true)
		{
            sb.Length = 0;
			sb.AppendFormat( "{0}_0{1}", spriteNamePrefix, spriteAniCount );
			if ( DMRenderManager.Instance.dicCommonSprite.ContainsKey( sb.ToString() ) == false ) {
				break;
			}
			spriteAniCount++;
		}
			
		spriteAniIndex = Random.Range( 0, spriteAniCount );

        sb.Length = 0;
		sb.AppendFormat( "{0}_0{1}", spriteNamePrefix, spriteAniIndex );
		renderer.sprite = DMRenderManager.Instance.dicCommonSprite[ sb.ToString() ];
	}
	
	protected void SetScale( float size ) {
		
		// 스프라이트 원본 폭이 32이고, 1유닛 34 x 100 / 32 이런식으로 표현
		vec3Scale.x = vec3Scale.y = size * DMGameManager.DefaultSpritePixelsToUnits / DMGameManager.CharacterStandardImgSize;
		transform.localScale = vec3Scale;
	}
	
    
	public void SpriteAniUpdate() {
		
		if ( spriteAniCount == 1 ) {
			return;
		}
		
		spriteAniIndex++;
		if ( spriteAniIndex >= spriteAniCount ) {
			spriteAniIndex = 0;
		}

        sb.Length = 0;
		sb.AppendFormat( "{0}_0{1}", spriteNamePrefix, spriteAniIndex );
		renderer.sprite = DMRenderManager.Instance.dicCommonSprite[ sb.ToString() ];
	}
}
