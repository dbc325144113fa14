/*
 * Builds and runs the animated home-screen backdrop. Start measures the strip left between the UI
 * bars and derives the hero and scenery sizes from it. It then creates clouds, cars, birds, back
 * and front scenery and one enemy as children. StartHomeMode resets the car and bird pools,
 * re-rolls every object through Show and starts three coroutines; StartPlayMode stops them by
 * deactivating the container. Cars and birds cycle between a hidden and a shown linked list:
 * EnuAddShownNPC releases them, EnuTransUpdate moves them, and they return through HideNPCCar and
 * HideNPCBird. The hero and every NPC read the static sizes set in Start, so Start must run before
 * any of them is shown.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DMHomeContainer : MonoBehaviour {

    protected static DMHomeContainer instance = null; // 실제 참조용 인스턴스
	public static DMHomeContainer Instance {
		get { return instance; }
	}
	
	void Awake()
	{
		// A second instance destroys its own GameObject and leaves the first one registered;
		// DMHomeHero and DMPlayBlockContainer guard themselves the same way.
		if ( (instance != null) && (instance != this)) {
			
			Destroy(base.gameObject);
			return;
		}
		instance = this;
	}
	
	void OnApplicationQuit()
	{
		instance = null;
	}

	

	/// <summary>
	/// Seconds between EnuTransUpdate ticks; the NPCs move 0.1 × speed per tick, so their speeds
	/// read as world units per second.
	/// </summary>
	public const float TransUpdateDelay = 0.1f;

	/// <summary>
	/// These hide the inherited Component members and are only filled in Start, so Show, Hide and
	/// StartPlayMode need Start to have run.
	/// </summary>
	private Transform transform;
	private GameObject gameObject;



    #region 맵 오브젝트 사이즈 및 개수

	/// <summary>
	/// World-unit height of the strip between the top UI and the bottom buttons; the ground lines,
	/// flight heights and hero size of every home object are fractions of it.
	/// </summary>
	public static float Height; // 실제 맵 가용높이
	public static int FixedBackObjCount;
	public static float FixedBackObjPosXDist;
	public static float FixedFrontObjSize;
    public static int FixedFrontObjCount;
	public static float FixedFrontObjPosXDist;

	#endregion



	private List<DMHomeNPCObj> lNPCObj;

	/// <summary>
	/// Each car or bird is kept in either the hidden or the shown list, moved between them by
	/// EnuAddShownNPC, HideNPCCar/HideNPCBird and StartHomeMode.
	/// </summary>
	private LinkedList<DMHomeNPCCar> llHiddenNPCCar;
	private LinkedList<DMHomeNPCCar> llShownNPCCar;
	/// <summary>
	/// Walking cursors shared by StartHomeMode and EnuTransUpdate; each loop reassigns them first,
	/// so no value carries over between uses.
	/// </summary>
	private LinkedListNode<DMHomeNPCCar> llTempCarCurrNode;

	private LinkedList<DMHomeNPCBird> llHiddenNPCBird;
	private LinkedList<DMHomeNPCBird> llShownNPCBird;
	private LinkedListNode<DMHomeNPCBird> llTempBirdCurrNode;

	private DMHomeNPCEnemy npcEnemy;


    // 주인공의 사이즈
	public static float HeroSize;

	// getGameHeight * 0.5 ~ getGameHeight * 0.7
	private float MinSizeRatioToContainerHeight = 0.5f;
	private float MaxSizeRatioToContainerHeight = 0.7f;


	
	
	
	
	
	
	void Start () {

		
		transform = base.transform;
		gameObject = base.gameObject;

		// 계산의 편의상 이렇게 써놓음.
		float btnHeight = DMUIManager.HomePlayBtnHeight + DMUIManager.GeneralItemBtnHeight + ( DMUIManager.DefaultPadding * 3 );

		// 결과적으로 HomeContainer가 차지하는 높이를 구함
		float temp = Screen.height - ( DMUIManager.GeneralTopContainerHeight + DMUIManager.HomeMenuBtnHeight + btnHeight + ( DMUIManager.DefaultPadding * 2 ) );
		// Converts pixels to world units by MainCamOrthoHeight / Screen.height; e.g. 1000 free
		// pixels out of 2000 with MainCamOrthoHeight 10 gives Height 5.
		Height = DMGameManager.MainCamOrthoHeight * temp / Screen.height;

		// 버튼들이 차지하고 있는 높이를 구함 ( 얘는 공간으로 쓸 수 없으니 제외시킴 )
		temp = DMGameManager.MainCamOrthoHeight * btnHeight / Screen.height;

		// Equals -MainCamOrthoHeight/2 + Height/2 + the buttons' world height, so, measured up
		// from -MainCamOrthoHeight/2, the container's center sits half its own height above the
		// button strip.
		transform.localPosition = new Vector3( 0f, ( -DMGameManager.MainCamOrthoHeight + Height ) * 0.5f + temp, 0f );


		

		// GET SIZERATIO
		float sizeRatio = (float)Screen.height / (float)Screen.width - 1f;
		// Maps the portrait aspect to 0..1: height/width − 1 is clamped to 0.3..0.8, then shifted
		// and doubled. A screen 1080 wide and 1920 tall gives 0.778 → 0.956, so HeroSize ≈ 0.51 ×
		// Height. A 768 × 1024 screen gives 0.067, so HeroSize ≈ 0.69 × Height. Taller screens get
		// a smaller hero relative to the strip.
		if (sizeRatio < 0.3f) {
			sizeRatio = 0.3f;
		} else if (sizeRatio > 0.8f) {
			sizeRatio = 0.8f;
		}
		sizeRatio -= 0.3f;
		sizeRatio *= 2f;

		HeroSize = Height * ( MaxSizeRatioToContainerHeight - ( sizeRatio * ( MaxSizeRatioToContainerHeight - MinSizeRatioToContainerHeight ) ) );



		
		
		// Counts scale with how many blocks fit across the view and are truncated; a view 6 blocks
		// wide gives 4 clouds, 3 cars, 1 bird (1.8 → 1) and 3 back objects.
		int cloudCount = (int)( DMGameManager.MainCamOrthoWidth / DMGameManager.BlockSize * .8f );
		int carCount = (int)( DMGameManager.MainCamOrthoWidth / DMGameManager.BlockSize * .5f );
		int birdCount = (int)( DMGameManager.MainCamOrthoWidth / DMGameManager.BlockSize * .3f );
		// FixedBackObjCount 는 이미 static으로 선언이 되어 있음.
		// FixedFrontObjCount 는 이미 static으로 선언이 되어 있음.
		
		
		FixedBackObjCount = (int)( DMGameManager.MainCamOrthoWidth / DMGameManager.BlockSize * 0.6f );
		// Width of each back-object slot; with 3 back objects, each slot is a third of the view
		// width and posXIndex picks the slot.
		FixedBackObjPosXDist = DMGameManager.MainCamOrthoWidth / FixedBackObjCount;

		FixedFrontObjSize = HeroSize * 0.5f;
		// Grass pieces are HeroSize/2 wide and 1.5 fit per own width, so neighbours overlap; a
		// view 6 units wide with FixedFrontObjSize 0.5 gives 18 pieces 0.333 apart.
		FixedFrontObjCount = (int)( DMGameManager.MainCamOrthoWidth / FixedFrontObjSize * 1.5f );
		FixedFrontObjPosXDist = DMGameManager.MainCamOrthoWidth / FixedFrontObjCount;

		

		// Capacity covers every pooled object; the enemy is kept apart in npcEnemy and is not in
		// this list.
		lNPCObj = new List<DMHomeNPCObj>( cloudCount + carCount + birdCount + FixedBackObjCount + FixedFrontObjCount );

		llHiddenNPCCar = new LinkedList<DMHomeNPCCar>();
		llShownNPCCar = new LinkedList<DMHomeNPCCar>();

		llHiddenNPCBird = new LinkedList<DMHomeNPCBird>();
		llShownNPCBird = new LinkedList<DMHomeNPCBird>();

		


        Object resource;

        DMHomeNPCObj objNPCObj;
		
		
		// Set Cloud
		resource = Resources.Load("Prefab/2D/Home/Cloud");
		for ( int i = 0; i < cloudCount; ++i ) {

			objNPCObj = ((GameObject)Instantiate( resource )).GetComponent<DMHomeNPCObj>();
			// Parenting puts each NPC in the container's local space, so all NPC positions are
			// measured from the container's center.
			objNPCObj.transform.parent = transform;

            lNPCObj.Add( objNPCObj );
		}
		


		// Set Car
		resource = Resources.Load("Prefab/2D/Home/Car");
		for ( int i = 0; i < carCount; ++i ) {

			objNPCObj = ((GameObject)Instantiate( resource )).GetComponent<DMHomeNPCObj>();
			objNPCObj.transform.parent = transform;

            lNPCObj.Add( objNPCObj );
			// The cast requires the Car prefab's component to be a DMHomeNPCCar; new cars start
			// hidden and wait for EnuAddShownNPC.
			llHiddenNPCCar.AddLast( (DMHomeNPCCar)objNPCObj );

		}



		// Set Bird
		resource = Resources.Load("Prefab/2D/Home/Bird");
		for ( int i = 0; i < birdCount; ++i ) {

			objNPCObj = ((GameObject)Instantiate( resource )).GetComponent<DMHomeNPCObj>();
			objNPCObj.transform.parent = transform;

            lNPCObj.Add( objNPCObj );
			llHiddenNPCBird.AddLast( (DMHomeNPCBird)objNPCObj );
		}

		
		

		// Set FixedBackObj
		resource = Resources.Load("Prefab/2D/Home/Fixed Back Obj");
		DMHomeNPCFixedBackObj npcFixedBackObj;
		for ( int i = 0; i < FixedBackObjCount; ++i ) {

			objNPCObj = ((GameObject)Instantiate( resource )).GetComponent<DMHomeNPCObj>();
			objNPCObj.transform.parent = transform;

			npcFixedBackObj = (DMHomeNPCFixedBackObj)objNPCObj;
			// The slot index stays fixed, and each Show re-rolls x only within this slot, so back
			// objects stay spread across the width.
			npcFixedBackObj.posXIndex = i;

            lNPCObj.Add( objNPCObj );
		}
		
		
		
		// Set FixedFrontObj
		resource = Resources.Load("Prefab/2D/Home/Fixed Front Obj");
		DMHomeNPCFixedFrontObj npcFixedFrontObj;
		for ( int i = 0; i < FixedFrontObjCount; ++i ) {

			objNPCObj = ((GameObject)Instantiate( resource )).GetComponent<DMHomeNPCObj>();
			objNPCObj.transform.parent = transform;

			npcFixedFrontObj = (DMHomeNPCFixedFrontObj)objNPCObj;
			npcFixedFrontObj.posXIndex = i;

            lNPCObj.Add( objNPCObj );
        }


        // Set Enemy
        resource = Resources.Load("Prefab/2D/Home/Enemy");
        npcEnemy = ((GameObject)Instantiate(resource)).GetComponent<DMHomeNPCEnemy>();
        npcEnemy.transform.parent = transform;
    }

    
    
    
	public void StartHomeMode() {

		DMHomeHero.Instance.StartHomeMode();

		// Shown cars and birds go back to the hidden lists before the Show loop below. That loop
		// re-rolls them too, placing them just off-screen, where they wait unmoved until
		// EnuAddShownNPC releases them one at a time.
		llTempCarCurrNode = llShownNPCCar.First;
		while ( llTempCarCurrNode != null ) {
			llHiddenNPCCar.AddLast( llTempCarCurrNode.Value );
			llTempCarCurrNode = llTempCarCurrNode.Next;
		}

		// Clearing after the walk, rather than removing node by node, keeps the walk's Next
		// pointers valid.
		llShownNPCCar.Clear();
		
		llTempBirdCurrNode = llShownNPCBird.First;
		while ( llTempBirdCurrNode != null ) {
			llHiddenNPCBird.AddLast( llTempBirdCurrNode.Value );
			llTempBirdCurrNode = llTempBirdCurrNode.Next;
		}

		llShownNPCBird.Clear();

        


        for ( int i = 0; i < lNPCObj.Count; ++i ) {
            lNPCObj[i].Show();
        }

        npcEnemy.Show();




        // Runs last so the coroutines start only after the pools and objects are reset.
        Show();
	}

    public void StartPlayMode() // 홈모드에서 플레이모드로 전환
    {

		Hide();

        gameObject.SetActive(false);
	}
	

	
	
	public void Show() {
		
		// Activation comes first because Unity cannot start coroutines on an inactive GameObject.
		gameObject.SetActive(true);


        StartCoroutine("EnuSpriteAniUpdate");
        StartCoroutine("EnuTransUpdate");
        StartCoroutine("EnuAddShownNPC");
    }
	
	public void Hide() {

		
		gameObject.SetActive(false);


        // Stopping by name matches the string-based StartCoroutine calls in Show.
        StopCoroutine("EnuSpriteAniUpdate");
        StopCoroutine("EnuTransUpdate");
        StopCoroutine("EnuAddShownNPC");
    }
	
	
	
    /// <summary>
    /// Every 0.5 s advances the hero's walk and each pooled NPC's frame cycle; hidden cars and
    /// birds are included because lNPCObj holds them all.
    /// </summary>
    private IEnumerator EnuSpriteAniUpdate()
    {
        while (true)
        {

            DMHomeHero.Instance.SpriteAniUpdate();
            
            
            for (int i = 0; i < lNPCObj.Count; ++i)
            {
                lNPCObj[i].SpriteAniUpdate();
            }


            yield return new WaitForSeconds( 0.5f );
        }
    }
	
    private IEnumerator EnuTransUpdate()
    {
        while (true)
        {
			llTempCarCurrNode = llShownNPCCar.First;
			while ( llTempCarCurrNode != null ) {
				// Next is read before TransUpdate because TransUpdate may call HideNPCCar, which
				// unlinks this node; a removed node's Next is null, so reading it afterwards would
				// end the walk early.
				LinkedListNode<DMHomeNPCCar> nextCarNode = llTempCarCurrNode.Next;
				llTempCarCurrNode.Value.TransUpdate();
				llTempCarCurrNode = nextCarNode;
			}
			
			llTempBirdCurrNode = llShownNPCBird.First;
			while ( llTempBirdCurrNode != null ) {
				LinkedListNode<DMHomeNPCBird> nextBirdNode = llTempBirdCurrNode.Next;
				llTempBirdCurrNode.Value.TransUpdate();
				llTempBirdCurrNode = nextBirdNode;
			}


            yield return new WaitForSeconds( TransUpdateDelay );
        }
    }
	
    /// <summary>
    /// Releases at most one car and one bird per tick, every 2–6 s, taking the front of each hidden
    /// list; returned objects are appended at the back.
    /// </summary>
    private IEnumerator EnuAddShownNPC()
    {
        while (true)
        {
			if ( llHiddenNPCCar.Count > 0 ) {

				DMHomeNPCCar npcCar = llHiddenNPCCar.First.Value;
				npcCar.Show();
				llShownNPCCar.AddLast( npcCar );
				llHiddenNPCCar.RemoveFirst();
			}
			
			if ( llHiddenNPCBird.Count > 0 ) {
				
				DMHomeNPCBird npcBird = llHiddenNPCBird.First.Value;
				npcBird.Show();
				llShownNPCBird.AddLast( npcBird );
				llHiddenNPCBird.RemoveFirst();
			}


            yield return new WaitForSeconds(Random.Range(2f, 6f));
        }
    }
	
	
	
	/// <summary>
	/// The car is not deactivated: it stays where TransUpdate left it, just past its off-screen
	/// target, until it is shown again.
	/// </summary>
	public void HideNPCCar( DMHomeNPCCar npcCar ) {
		
		llShownNPCCar.Remove( npcCar );
		llHiddenNPCCar.AddLast( npcCar );
	}
	
	public void HideNPCBird( DMHomeNPCBird npcBird ) {

		llShownNPCBird.Remove( npcBird );
		llHiddenNPCBird.AddLast( npcBird );
	}
}
