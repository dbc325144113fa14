/*
 * Lays out the top bar across the full screen width: the player's info on the left, the opponent's
 * on the right, a VS sprite between them and a thin line underneath. Awake registers the single
 * instance. Start finds the children by name and gives both info blocks an equal share of the
 * width left by the VS sprite. It then passes that width to each block's Create. The mode methods
 * switch only the player's info block and the bottom line between home and play.
 */
using UnityEngine;

public class DMUIGeneralTopContainer : MonoBehaviour
{
    protected static DMUIGeneralTopContainer instance = null;
    public static DMUIGeneralTopContainer Instance { get { return instance; } }

    void Awake()
    {
        // A duplicate destroys itself, so Instance stays on the first container.
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }
        else
            instance = this;
    }
    void OnApplicationQuit() { instance = null; }



    public DMUIMyInfoContainer myInfoContainer { get; private set; }
    public DMUIOpponentInfoContainer opponentInfoContainer { get; private set; }
    UISprite bottomLineSprite;
    UISprite vsSprite;



    void Start()
    {
        Transform _myInfoTrans = this.transform.Find("My Info");
        myInfoContainer = _myInfoTrans.GetComponent<DMUIMyInfoContainer>();

        Transform _opponentInfoTrans = this.transform.Find("Opponent Info");
        opponentInfoContainer = _opponentInfoTrans.GetComponent<DMUIOpponentInfoContainer>();

        Transform _vsTrans = this.transform.Find("VS");
        vsSprite = _vsTrans.GetComponent<UISprite>();

        Transform _bottomLineTrans = this.transform.Find("Bottom Line");
        bottomLineSprite = _bottomLineTrans.GetComponent<UISprite>();



        int _height = DMUIManager.GeneralTopContainerHeight;
        int _padding = DMUIManager.GeneralTopContainerPadding;

        // The VS sprite is twice the top font size wide; font 30 gives 60.
        int _vsWidth = (int)(DMUIManager.GeneralTopContainerFontSize * 2f);

        // vs 기준임.
        int _infoWidth = (int)((Screen.width - _vsWidth) * 0.5f); // UIGeneralTopContainer의 width는 Screen.width와 동일함.

        int _bottomLineThickness = 2;

        Vector3 _vec3 = Vector3.zero;
        _vec3.x = 0f;
        // Raises the bar so its center sits half the leftover height above the middle. Screen
        // height 1000 and bar height 100 give y = 450.
        _vec3.y = (Screen.height - _height) * 0.5f;
        this.transform.localPosition = _vec3;

        // my info
        _vec3.x = -(Screen.width - _infoWidth) * 0.5f;
        _vec3.y = 0f;
        _myInfoTrans.localPosition = _vec3;
        myInfoContainer.Create(_infoWidth);

        // opponent info
        _vec3.x = (Screen.width - _infoWidth) * 0.5f;
        _vec3.y = 0f;
        _opponentInfoTrans.localPosition = _vec3;
        opponentInfoContainer.Create(_infoWidth);

        UISpriteData _sprData = vsSprite.GetAtlasSprite();
        vsSprite.width = _vsWidth;
        // Height follows the atlas sprite's aspect ratio. The width is multiplied before the float
        // division, so a 60-wide VS on a 100x50 sprite gets 30.
        vsSprite.height = (int)((float)(_vsWidth * _sprData.height) / _sprData.width);
        vsSprite.alpha = 0f;

        // The line spans the screen minus one padding on each side and sits on the bar's bottom
        // edge.
        bottomLineSprite.width = Screen.width - _padding * 2;
        bottomLineSprite.height = _bottomLineThickness;
        _vec3.x = 0f;
        _vec3.y = -_height * 0.5f;
        _bottomLineTrans.localPosition = _vec3;
    }



    public void StartHomeMode()
    {
        myInfoContainer.StartHomeMode();

        // Set directly rather than tweened, so the line switches at the same moment as the mode.
        bottomLineSprite.alpha = 1f;
    }
    public void StartPlayMode()
    {
        myInfoContainer.StartPlayMode();

        bottomLineSprite.alpha = 0f;
    }


    // home object alpha control
    public void Show() { TweenAlpha.Begin(gameObject, DMUIManager.UIFadeAniDurationNormal, 1f); }
    public void Hide() { TweenAlpha.Begin(gameObject, DMUIManager.UIFadeAniDurationNormal, 0f); }
}
