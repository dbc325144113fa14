/*
 * Owns the play board, a grid of block objects built once in Start, with row 0 at BlockStartPosY
 * and each row BlockSize higher. StartPlayMode fills every row from the theme helper, and
 * StartHomeMode clears the NPCs and items. MoveDown scrolls the board one row down, writes a fresh
 * top row and steps the hero onto its block. The item methods act only on the hero's row and the
 * rows above it.
 */
using UnityEngine;

public class DMPlayBlockContainer : MonoBehaviour {
	
    protected static DMPlayBlockContainer instance = null; // 실제 참조용 인스턴스
    public static DMPlayBlockContainer Instance {
		get { return instance; }
	}
	
	void Awake()
	{
		if ( (instance != null) && (instance != this)) {
			
			Destroy( gameObject );
			return;
		}
		instance = this;
	}
	
    void OnApplicationQuit()
    {
        instance = null;
    }

	public DMPlayBlockThemeHelper blockThemeHelper {
        get;
        private set;
	}
	
	private DMPlayBlockObj[,] arrBlockObj;

	public static float BlockLastPosY;
	
	
	
    

	void Start() {

		blockThemeHelper = this.GetComponent<DMPlayBlockThemeHelper>(); 
		// Y of the top row, BlockRowCount − 1 block steps above the bottom row.
		BlockLastPosY = DMGameManager.BlockStartPosY + DMGameManager.BlockSize * (DMGameManager.BlockRowCount - 1);

		float blockScale = DMGameManager.BlockObjScale * DMGameManager.BlockObjSizeRatio;

		blockThemeHelper.Create();
		
		arrBlockObj = new DMPlayBlockObj[DMGameManager.BlockRowCount,DMGameManager.BlockColCount];


        Vector3 vec3Pos = new Vector3(0, DMGameManager.BlockStartPosY, 0);


        DMPlayBlockObj blockObj;
		
		float blockObjColorRatio;
        Object resource = Resources.Load("Prefab/2D/Play/Block Obj");
		float[] arrBlockColorRatio = new float[DMGameManager.BlockTransCount];
		float currColorRatio = 1;
		float plusColorRatio = 0.2f;
		// Builds the brightness fade for the edge rows, each entry 0.2 darker than the next higher
		// index. With BlockTransCount 3 this gives index 2 = 0.8, 1 = 0.6 and 0 = 0.4, which is
		// then scaled to 0.3.
		for (int i = DMGameManager.BlockTransCount - 1; i >= 0; i--)
		{
			currColorRatio -= plusColorRatio;
			arrBlockColorRatio[i] = currColorRatio;
        }
        arrBlockColorRatio[0] *= 0.75f;

        for (int i = 0; i < DMGameManager.BlockRowCount; ++i)
        {

            vec3Pos.x = DMGameManager.BlockStartPosX;

			// Bottom rows read the fade upward and top rows mirror it, so both edges fade and the
			// middle rows keep full brightness; with 3 fade rows, row 0 and the top row both get
			// 0.3.
			if (i < DMGameManager.BlockTransCount) {
				blockObjColorRatio = arrBlockColorRatio[i];
			} else if (i >= DMGameManager.BlockRowCount - DMGameManager.BlockTransCount) {
				blockObjColorRatio = arrBlockColorRatio[ DMGameManager.BlockRowCount - i - 1 ];
			} else {
				blockObjColorRatio = 1;
			}


            for (int j = 0; j < DMGameManager.BlockColCount; ++j)
            {

                blockObj = ((GameObject)Instantiate(resource)).GetComponent<DMPlayBlockObj>();
                arrBlockObj[i, j] = blockObj;
				blockObj.Create( base.transform, vec3Pos, j, blockScale, blockObjColorRatio );
                

                vec3Pos.x += DMGameManager.BlockSize;

            }

            vec3Pos.y += DMGameManager.BlockSize;
        }
    }
	
    public void StartHomeMode()
    {

        for (int i = 0; i < DMGameManager.BlockRowCount; ++i)
        {

            for (int j = 0; j < DMGameManager.BlockColCount; ++j)
            {

                arrBlockObj[i, j].EmptyNPC();
                arrBlockObj[i, j].EmptyBlockItem();
            }
        }
    }

    public void StartPlayMode() // 홈모드에서 플레이모드로 전환
    {

		// ReadyToPlay comes first; each CalcNextLine(false) then yields arrNextBlockInfo for one
		// row, filled from the bottom row up.
		blockThemeHelper.ReadyToPlay();

		DMPlayBlockObj blockObj;

		for (int i = 0; i < DMGameManager.BlockRowCount; ++i)
		{
			blockThemeHelper.CalcNextLine(false);
			for (int j = 0; j < DMGameManager.BlockColCount; ++j)
			{
				blockObj = arrBlockObj[i, j];
				blockObj.SetBlockInfo(blockThemeHelper.arrNextBlockInfo[j]);

			}
		}
	}
	

    public bool MoveDown( int heroMoveIndex ) {

        // 가장 밑에있는 라인을 먼저 세팅
        // 기존에 있던 데이터를 위로 올린므로, 가장 상단의 라인을 맨밑으로 밀어내면 음... 상단을 밑으로 내려서 셋팅한다는 표현이 애매하긴한데 ㅡㅡ;
        for (int i = 0; i < DMGameManager.BlockColCount; ++i) {

            // Row 0 drops off the board, so its NPC and item are cleared before the rows shift.
            arrBlockObj[0, i].EmptyNPC();
            arrBlockObj[0, i].EmptyBlockItem();
        }
        
        for (int i = 0; i < DMGameManager.BlockRowCount - 1; ++i) {

            for (int j = 0; j < DMGameManager.BlockColCount; ++j) {

                // Each row takes the block info of the row above it; only the info moves, and the
                // block objects stay in place.
                arrBlockObj[i, j].SetBlockInfo(arrBlockObj[i + 1, j].GetBlockInfo());
            }
        }


		blockThemeHelper.CalcNextLine(true);


        for (int i = 0; i < DMGameManager.BlockColCount; ++i)
        {
            arrBlockObj[DMGameManager.BlockRowCount - 1, i].SetBlockInfo(blockThemeHelper.arrNextBlockInfo[i]);
        }

		// The board has already scrolled, so a column outside 0..BlockColCount − 1 or an empty
		// block returns false after the shift.
		if ( heroMoveIndex < 0 || heroMoveIndex > DMGameManager.BlockColCount - 1 ) {
			return false;
		}
		if ( arrBlockObj[DMGameManager.HeroPosYBlockCount, heroMoveIndex].IsEmpty() ) {
			return false;
		}
		arrBlockObj[DMGameManager.HeroPosYBlockCount, heroMoveIndex].HeroStepThis();
		return true;
	}

    public DMPlayBlockObj GetPathBlockObj(int rowIndex)
    {

        for (int i = 0; i < DMGameManager.BlockColCount; ++i) {

            // Returns the first path block in the row, scanning left to right, or null when the
            // row has none.
            if ( arrBlockObj[rowIndex, i].GetBlockInfo().isPath) {
                return arrBlockObj[rowIndex, i];
            }
        }
        
        return null;
    }

    public void ItemFillEmptyBlocks()
    {

        // Starts at the hero's row, so rows below it are left untouched.
        for (int i = DMGameManager.HeroPosYBlockCount; i < DMGameManager.BlockRowCount; ++i)
        {

            for (int j = 0; j < DMGameManager.BlockColCount; ++j)
            {
                arrBlockObj[i, j].ItemFillBlock();
            }
        }
    }

    public void ItemShowPath()
    {

        for (int i = DMGameManager.HeroPosYBlockCount; i < DMGameManager.BlockRowCount; ++i)
        {

            for (int j = 0; j < DMGameManager.BlockColCount; ++j)
            {
                arrBlockObj[i, j].ItemShowPath();
            }
        }
    }
}
