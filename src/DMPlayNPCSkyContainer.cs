/*
 * Pools 16 sky figures and runs them during play. StartPlayMode starts two named coroutines: one
 * spawns a random figure every 0.5 to 2 seconds and one moves every shown figure every 0.1 s.
 * Frame and fade updates come from the NPC container's tick, and a figure that has faded out
 * returns itself to the pool. StartHomeMode stops both coroutines and returns every shown figure.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DMPlayNPCSkyContainer : MonoBehaviour
{
	/// <summary>
	/// Interval of the move loop; DMPlayNPCSkyObj multiplies its speeds by it, so those speeds are
	/// per second.
	/// </summary>
	public const float TransUpdateDelay = 0.1f;
	
	protected static DMPlayNPCSkyContainer instance = null;
	public static DMPlayNPCSkyContainer Instance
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
	
	private LinkedList<DMPlayNPCSkyObj> llHidenNPCObj;
	private LinkedList<DMPlayNPCSkyObj> llShownNPCObj;
	private LinkedListNode<DMPlayNPCSkyObj> llTempCurrNode;

	System.Text.StringBuilder sb;

	private int MaxCount = 16;
	
	private void Start()
	{
		sb = new System.Text.StringBuilder();
		
		llHidenNPCObj = new LinkedList<DMPlayNPCSkyObj>();
		llShownNPCObj = new LinkedList<DMPlayNPCSkyObj>();
		
		Object skyNPCObjPrefab = Resources.Load("Prefab/2D/Play/NPC Sky Obj");
		{
			GameObject tempObj;
			for (int i = 0; i < MaxCount; i++)
			{
				tempObj = Instantiate (skyNPCObjPrefab) as GameObject;
				tempObj.transform.parent = transform;
				
				llHidenNPCObj.AddLast(tempObj.GetComponent<DMPlayNPCSkyObj>());
			}
		}
	}

	public void StartHomeMode ()
	{
		StopCoroutine("EnuTransUpdate");
		StopCoroutine("EnuAddNPC");
		
		llTempCurrNode = llShownNPCObj.First;
		while (llTempCurrNode != null)
		{
			llTempCurrNode.Value.SetEmpty();
			llHidenNPCObj.AddLast(llTempCurrNode.Value);
			
			llTempCurrNode = llTempCurrNode.Next;
		}
		llShownNPCObj.Clear();
	}
	
	public void StartPlayMode ()
	{
		StartCoroutine("EnuTransUpdate");
		StartCoroutine("EnuAddNPC");
	}

	public void SpriteAniUpdate ()
	{
		llTempCurrNode = llShownNPCObj.First;
		while (llTempCurrNode != null)
		{
			// Next is taken first, because SpriteAniUpdate may return the figure to the pool.
			LinkedListNode<DMPlayNPCSkyObj> nextNode = llTempCurrNode.Next;
			llTempCurrNode.Value.SpriteAniUpdate();
			
			llTempCurrNode = nextNode;
		}
	}

	private IEnumerator EnuTransUpdate()
	{
		while (true)
		{
			llTempCurrNode = llShownNPCObj.First;
			while (llTempCurrNode != null)
			{
				llTempCurrNode.Value.TransUpdate();
				
				llTempCurrNode = llTempCurrNode.Next;
			}
			
			yield return new WaitForSeconds(TransUpdateDelay);	
		}
	}
	
	/// <summary>
	/// Moves every shown figure down; the distance depends on its layer in
	/// DMPlayNPCSkyObj.FallOneBlock.
	/// </summary>
	public void FallOneBlock ()
	{
		llTempCurrNode = llShownNPCObj.First;
		while (llTempCurrNode != null)
		{
			llTempCurrNode.Value.FallOneBlock();
			
			llTempCurrNode = llTempCurrNode.Next;
		}
	}
	
	private IEnumerator EnuAddNPC()
	{
		while (true)
		{
			AddNPC ();
			
			yield return new WaitForSeconds(Random.Range(0.5f, 2f));
		}
	}
	
	private void AddNPC ()
	{
		// With all 16 figures shown, the spawn is skipped and the loop waits for its next
		// interval.
		if (llHidenNPCObj.Count == 0)
		{
			return;
		}
		
		DMPlayNPCSkyObj npcObj = llHidenNPCObj.First.Value;
		DMNPCSkyType skyType = (DMNPCSkyType)Random.Range(0, 5);
		
		sb.Length = 0;
		// The prefix is the type name in lower case plus a variant below that type's count, e.g.
		// Cloud_big with variant 2 gives npc-cloud_big_02, to which the base class appends _0 and
		// a frame index.
		sb.AppendFormat("npc-{0}_0{1}", skyType.ToString().ToLower(), Random.Range(0, DMRenderManager.Instance.dicNPCSkyTypeCount[skyType]));
		npcObj.SetSprite(skyType, sb.ToString());
		
		llHidenNPCObj.RemoveFirst();
		llShownNPCObj.AddLast(npcObj);

	}
	
	public void ReturnNPC (DMPlayNPCSkyObj npcObj)
	{
		npcObj.SetEmpty();
		llHidenNPCObj.AddLast(npcObj);
		llShownNPCObj.Remove(npcObj);
	}
}
