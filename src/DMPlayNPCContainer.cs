/*
 * Drives both NPC layers together: StartPlayMode starts sky spawning and a shared tick that
 * advances the frames of the block-fixed and sky figures every third of a second, and
 * StartHomeMode stops that tick and sends both layers back to their pools.
 */
using UnityEngine;
using System.Collections;

public class DMPlayNPCContainer : MonoBehaviour
{
	protected static DMPlayNPCContainer instance = null;
	public static DMPlayNPCContainer Instance
	{
		get {return instance;}
	}
	
	private void Awake()
	{
		if (instance != null && instance != this)
		{
			DestroyObject(gameObject);
			return;
		}
		else
		{
			instance = this;
		}
	}
	
	private void OnApplicationQuit()
	{
		instance = null;
	}

	public const float SpriteAniDelay = 0.3333333f;

	public static float NPCObjOnBlockPosYRatio;
	
	private void Start()
	{
		// Example: block size 1 and a character image size of 2 give 0.5 * 1 / 2 = 0.25.
		NPCObjOnBlockPosYRatio = 0.5f * DMGameManager.BlockSize / DMGameManager.CharacterStandardImgSize;
	}

	public void StartHomeMode ()
	{
		StopCoroutine("EnuUpdate");
		
		DMPlayNPCFixedOnBlockContainer.Instance.StartHomeMode();
		DMPlayNPCSkyContainer.Instance.StartHomeMode();
	}
	
	public void StartPlayMode ()
	{
		DMPlayNPCSkyContainer.Instance.StartPlayMode();
		
		StartCoroutine("EnuUpdate");
	}

	private IEnumerator EnuUpdate()
	{
		while (true)
		{
			DMPlayNPCFixedOnBlockContainer.Instance.SpriteAniUpdate();
			DMPlayNPCSkyContainer.Instance.SpriteAniUpdate();
			
			yield return new WaitForSeconds(SpriteAniDelay);
		}
	}
}
