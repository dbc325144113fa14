/*
 * Block-standing figure: SetProp places it and sets its alpha, and SetSprite adds a coin-toss
 * horizontal flip after the base frame setup.
 */
using UnityEngine;

public class DMPlayNPCFixedOnBlockObj : DMPlayNPCObj
{
	private Color color = Color.white;
	
	private Vector3 vec3PropPos;
	
	public void SetProp(Vector3 _vec3PropPos, float alpha)
	{
		vec3PropPos = _vec3PropPos;
		
		vec3Pos = vec3PropPos;
		transform.localPosition = vec3Pos;
		
		color.a = alpha;
		renderer.color = color;
	}
	
	public override void SetSprite(string _spriteNamePrefix, int orderInLayer)
	{
		base.SetSprite(_spriteNamePrefix, orderInLayer);
		
		if (Random.Range(0, 2) == 0)
		{
			// The flip toggles the stored scale, so facing is relative to the figure's previous
			// use.
			vec3Scale.x *= -1f;
			transform.localScale = vec3Scale;
		}
	}
}
