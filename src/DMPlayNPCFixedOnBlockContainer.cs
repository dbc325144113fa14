/*
 * Pools 26 figures that stand on blocks, split between a hidden list and a shown list. Start
 * instantiates them from a prefab under this object. GetNPC gives the first hidden figure a random
 * sprite set for the block theme and moves it to the shown list, while ReturnNPC and StartHomeMode
 * empty figures and move them back. SpriteAniUpdate advances the frames of shown figures on the
 * NPC container's tick.
 */
using UnityEngine;
using System.Collections.Generic;

public class DMPlayNPCFixedOnBlockContainer : MonoBehaviour
{
	protected static DMPlayNPCFixedOnBlockContainer instance = null;
	public static DMPlayNPCFixedOnBlockContainer Instance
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
	
	public const int RandRange = 7;

	private LinkedList<DMPlayNPCFixedOnBlockObj> llHidenNPCObj;
	private LinkedList<DMPlayNPCFixedOnBlockObj> llShownNPCObj;
	private LinkedListNode<DMPlayNPCFixedOnBlockObj> llTempCurrNode;
	
	/// <summary>
	/// The pool does not grow; GetNPC returns null once all 26 are shown.
	/// </summary>
	private int MaxCount = 26;
	/// <summary>
	/// Sorting order given to every figure taken from this pool.
	/// </summary>
	private int OrderInLayer = 11;
	
	private void Start()
	{
		llHidenNPCObj = new LinkedList<DMPlayNPCFixedOnBlockObj>();
		llShownNPCObj = new LinkedList<DMPlayNPCFixedOnBlockObj>();
		
		Object fixedNPCObjPrefab = Resources.Load("Prefab/2D/Play/NPC Fixed On Block Obj");
		{
			GameObject tempObj;
			for (int i = 0; i < MaxCount; i++)
			{
				tempObj = Instantiate (fixedNPCObjPrefab) as GameObject;
				tempObj.transform.parent = transform;
				
				llHidenNPCObj.AddLast(tempObj.GetComponent<DMPlayNPCFixedOnBlockObj>());
			}
		}
	}

	public void StartHomeMode ()
	{
		// Each shown figure is emptied and appended to the hidden list in shown order, and the
		// shown list is then cleared in one step.
		llTempCurrNode = llShownNPCObj.First;
		while (llTempCurrNode != null)
		{
			llTempCurrNode.Value.SetEmpty();
			llHidenNPCObj.AddLast(llTempCurrNode.Value);
			
			llTempCurrNode = llTempCurrNode.Next;
		}
		llShownNPCObj.Clear();
	}
	
	public void SpriteAniUpdate ()
	{
		llTempCurrNode = llShownNPCObj.First;
		while (llTempCurrNode != null)
		{
			llTempCurrNode.Value.SpriteAniUpdate();
			
			llTempCurrNode = llTempCurrNode.Next;
		}
	}

	/// <summary>
	/// Callers must handle null, which comes back when the pool is empty or for a Bridge block; in
	/// both cases no figure leaves the pool.
	/// </summary>
	public DMPlayNPCFixedOnBlockObj GetNPC (DMBlockThemeType themeType, int tag = -1)
	{
		if (llHidenNPCObj.Count == 0)
		{
			return null;
		}
		
		DMPlayNPCFixedOnBlockObj npcObj =  llHidenNPCObj.First.Value;
		
		switch (themeType)
		{
			case DMBlockThemeType.Asphalt :
				// Asphalt uses the road set when tag is 0 and the land set otherwise, including
				// the default -1.
				if (tag == 0)
				{
					// Random.Range with integers excludes its upper bound, so the index stays
					// inside the array.
					npcObj.SetSprite
					(
						DMRenderManager.Instance.arrAsphaltRoadNPCFixedPrefix[Random.Range(0, DMRenderManager.Instance.arrAsphaltRoadNPCFixedPrefix.Length)]
						, OrderInLayer
					);
				}
				else
				{
					npcObj.SetSprite
					(
						DMRenderManager.Instance.arrAsphaltLandNPCFixedPrefix[Random.Range(0, DMRenderManager.Instance.arrAsphaltLandNPCFixedPrefix.Length)]
						, OrderInLayer
					);
				}
				break;
			case DMBlockThemeType.Bridge :
				return null;
			case DMBlockThemeType.Field :
				npcObj.SetSprite
				(
					DMRenderManager.Instance.arrFieldNPCFixedPrefix[Random.Range(0, DMRenderManager.Instance.arrFieldNPCFixedPrefix.Length)]
					, OrderInLayer
				);
				break;
			case DMBlockThemeType.Sand :
				npcObj.SetSprite
				(
					DMRenderManager.Instance.arrSandNPCFixedPrefix[Random.Range(0, DMRenderManager.Instance.arrSandNPCFixedPrefix.Length)]
					, OrderInLayer
				);
				break;
			case DMBlockThemeType.Soil :
				npcObj.SetSprite
				(
					DMRenderManager.Instance.arrSoilNPCFixedPrefix[Random.Range(0, DMRenderManager.Instance.arrSoilNPCFixedPrefix.Length)]
					, OrderInLayer
				);
				break;
		}
		
		llHidenNPCObj.RemoveFirst();
		llShownNPCObj.AddLast(npcObj);
		
		return npcObj;
	}

	/// <summary>
	/// The figure is appended to the hidden list before it is removed from the shown list, and
	/// Remove finds it by value.
	/// </summary>
	public void ReturnNPC (DMPlayNPCFixedOnBlockObj npcObj)
	{
		npcObj.SetEmpty();
		llHidenNPCObj.AddLast(npcObj);
		llShownNPCObj.Remove(npcObj);
	}
}
