/*
 * Horizontal paging strip that holds the play button, sized by the home container. Create must run
 * before use. It stores the container, sets the panel rectangle to the screen width, makes each
 * grid cell a full screen wide, sizes the play button and its title, repositions the grid and
 * refreshes UICenterOnChild. Awake keeps a single instance.
 */
using UnityEngine;

public class DMUIPlayBtnScrollView : MonoBehaviour {
	
	protected static DMUIPlayBtnScrollView instance = null;
    public static DMUIPlayBtnScrollView Instance
    {
        get
        {
            return instance;
        }
    }

    void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }

        instance = this;
    }

    void OnApplicationQuit()
    {
        instance = null;
    }
	
	public UICenterOnChild centerOnChild { get; private set; }
	DMUIHomeContainer homeContainer;
	
	public void Create(DMUIHomeContainer _homeContainer, int playBtnWidth, int height)
	{
		homeContainer = _homeContainer;
		
		UIPanel panel = GetComponent<UIPanel>();
		// The panel is the full screen width even though the button is narrower, so it shows one
		// whole page.
		panel.SetRect(0, 0, Screen.width, height);
		
		Transform grid = transform.Find("Grid");
		UIGrid gridTable = grid.GetComponent<UIGrid>();
		// A cell one screen wide makes each child a page of its own.
		gridTable.cellWidth = Screen.width;
		
		Transform playBtn = grid.Find("SinglePlay Btn");
		DMUIPlayBtn playBtnObj = playBtn.GetComponent<DMUIPlayBtn>();
		CreatePlayBtn(playBtn, playBtnWidth, height);
		
		// Reposition applies the new cell width before the centring is refreshed.
		gridTable.Reposition();
		
		centerOnChild = gridTable.GetComponent<UICenterOnChild>();
		centerOnChild.enabled = false;
		centerOnChild.enabled = true;		// Make updated
	}
	
	void CreatePlayBtn(Transform playBtnTrans, int playBtnWidth, int playBtnHeight)
	{
		// Font Size Set
		int titleFontSize = (int)(playBtnHeight * 0.5f);
		
		// Title String Set
		int titleMaxWidth = (int)(playBtnWidth * 0.95f);
		
		Vector3 vec3Pos = Vector3.zero;
		Transform title;
		
		// Root
		UISprite sprPlayBtn = playBtnTrans.GetComponent<UISprite>();
		sprPlayBtn.width = playBtnWidth;
		sprPlayBtn.height = playBtnHeight;
		
		// Title Label Set
		title = playBtnTrans.Find("Title");
		UILabel labelTitle = title.GetComponent<UILabel>();
		labelTitle.trueTypeFont = DMUIManager.Instance.customFont;
		labelTitle.height = labelTitle.fontSize = titleFontSize;
		labelTitle.width = titleMaxWidth;
	}
}
