/*
 * Base for pooled sprite figures whose frames are looked up by name in the render manager's common
 * sprite dictionary. SetSprite counts a prefix's frames and picks a random start frame,
 * SpriteAniUpdate steps through them in a loop, and SetEmpty clears the sprite before the figure
 * goes back to a pool.
 */
using UnityEngine;
using System.Text;

public class DMPlayNPCObj : MonoBehaviour
{
	protected System.Text.StringBuilder sb;

	protected Transform transform;
	protected SpriteRenderer renderer;

	private int spriteAniCount;
	private int spriteAniIndex;
	private string spriteNamePrefix;
	
	protected Vector3 vec3Scale;
	protected Vector3 vec3Pos = Vector3.zero;

	private void Awake()
	{
		sb = new StringBuilder();

		transform = base.transform;

		renderer = (SpriteRenderer)this.GetComponent<Renderer>();
		renderer.sprite = null;
		
		vec3Scale = new Vector3(DMGameManager.CharacterStandardScale, DMGameManager.CharacterStandardScale, 1f);
		transform.localScale = vec3Scale;
	}
	
	public virtual void SetEmpty()
	{
		renderer.sprite = null;
		spriteAniCount = spriteAniIndex = 0;
	}
	
	public virtual void SetSprite(string _spriteNamePrefix, int orderInLayer)
	{
		spriteAniCount = 1;
		spriteAniIndex = 0;
		spriteNamePrefix = _spriteNamePrefix;
		renderer.sortingOrder = orderInLayer;
		
		// Counts frames by probing prefix_01, prefix_02, ... until one is missing, with frame _00
		// taken to exist; for example, frames _00, _01 and _02 end the loop with a count of 3 and
		// indices 0 to 2.
		while (true)
		{
			sb.Length = 0;
			sb.AppendFormat("{0}_0{1}", spriteNamePrefix, spriteAniCount);
			if (!DMRenderManager.Instance.dicCommonSprite.ContainsKey(sb.ToString()))
			{
				break;			
			}
			
			spriteAniCount++;
		}
		
		spriteAniIndex = Random.Range(0, spriteAniCount);
		
		sb.Length = 0;
		sb.AppendFormat("{0}_0{1}", spriteNamePrefix, spriteAniIndex);
		renderer.sprite = DMRenderManager.Instance.dicCommonSprite[sb.ToString()];
	}
	
	public virtual void SpriteAniUpdate ()
	{
		// A single-frame figure keeps its sprite and is skipped.
		if (spriteAniCount == 1)
		{
			return;
		}
		
		spriteAniIndex++;
		if (spriteAniIndex >= spriteAniCount)
		{
			spriteAniIndex = 0;
		}
		
		sb.Length = 0;
		sb.AppendFormat("{0}_0{1}", spriteNamePrefix, spriteAniIndex);
		
		renderer.sprite = DMRenderManager.Instance.dicCommonSprite[sb.ToString()];
	}
}
