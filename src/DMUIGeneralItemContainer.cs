/*
 * Keeps one scene-wide container for the two item buttons, the chip purchase button and the free
 * chip button, and moves and fades it between a home layout and a play layout. Awake registers the
 * single instance. Start finds the four child buttons by name, computes the two vertical positions
 * from the screen height, and builds each button. StartPlayMode hides the chip buttons and slides
 * the container down, and the item buttons expand only after that slide finishes. FinishPlayMode
 * slides it back and fades it out, and StartHomeMode refreshes the item counts and fades
 * everything back in.
 */
using UnityEngine;

public class DMUIGeneralItemContainer : MonoBehaviour
{
    protected static DMUIGeneralItemContainer instance = null;
    public static DMUIGeneralItemContainer Instance { get { return instance; } }

    void Awake()
    {
        // A second copy destroys its own GameObject, so Instance keeps pointing at the first one.
        if (instance != null && instance != this)
        {
            Destroy(base.gameObject);
            return;
        }
        else
            instance = this;
    }
    void OnApplicationQuit() { instance = null; }



    /// <summary>
    /// Set in Start. The tweens in Show, Hide and the mode methods target it, so Start must run
    /// before them.
    /// </summary>
    GameObject gameObject;

    DMUIItem itemIceBtn;
    DMUIItem itemFillBtn;

    public DMUIBuyChipBtn buyChipIAPBtn { get; private set; }
    public DMUIGetFreeChipBtn getFreeChipBtn { get; private set; }

    Vector3 vec3HomePos, vec3PlayPos;



    void Start()
    {
        gameObject = base.gameObject;

        Transform _itemIceBtnTrans = this.transform.Find("Item Ice Btn");
        itemIceBtn = _itemIceBtnTrans.GetComponent<DMUIItem>();

        Transform _itemFillBtnTrans = this.transform.Find("Item Fill Btn");
        itemFillBtn = _itemFillBtnTrans.GetComponent<DMUIItem>();

        Transform _buyChipIAPBtnTrans = this.transform.Find("IAP Chip Btn");
        buyChipIAPBtn = _buyChipIAPBtnTrans.GetComponent<DMUIBuyChipBtn>();

        Transform _getFreeChipBtnTrans = this.transform.Find("Free Chip Btn");
        getFreeChipBtn = _getFreeChipBtnTrans.GetComponent<DMUIGetFreeChipBtn>();



        int _generalItemBtnHeight = DMUIManager.GeneralItemBtnHeight;
        int _homePlayBtnHeight = DMUIManager.HomePlayBtnHeight;
        // The home position lies below center: half the height left above the item row, minus the
        // home play button height and two paddings. Example: height 1000, item 100, play 200,
        // padding 10 gives -((450 - 200) - 20) = -230.
        vec3HomePos = new Vector3(0f, -(((Screen.height - _generalItemBtnHeight) * 0.5f - _homePlayBtnHeight) - DMUIManager.DefaultPadding * 2), 0f);
        // The play position drops the container toward the bottom, one padding above a
        // play-button-high band. With height 1000, play 200 and padding 10 it is -(400 - 10) =
        // -390.
        vec3PlayPos = new Vector3(0f, -((Screen.height - _homePlayBtnHeight) * 0.5f - DMUIManager.DefaultPadding), 0f);

        this.transform.localPosition = vec3HomePos;



        itemIceBtn.Create(DMItemType.Ice);
        itemFillBtn.Create(DMItemType.Fill);

        buyChipIAPBtn.Create(_generalItemBtnHeight);
        getFreeChipBtn.Create(_generalItemBtnHeight);
    }


    public void StartHomeMode()
    {
        itemIceBtn.SetDefaultItemCount();
        itemFillBtn.SetDefaultItemCount();
        itemIceBtn.StartHomeMode();
        itemFillBtn.StartHomeMode();

        buyChipIAPBtn.Show();
        getFreeChipBtn.Show();

        Show();
    }
    public void StartPlayMode()
    {
        buyChipIAPBtn.Hide();
        getFreeChipBtn.Hide();

        var _tweenObj = TweenPosition.Begin(gameObject, 0.3f, vec3PlayPos);
        // The true flag makes the callback one-shot, so each slide expands the buttons once and
        // callbacks do not pile up across rounds.
        EventDelegate.Add(_tweenObj.onFinished, FinishPlayModePostion, true);
    }
    public void FinishPlayModePostion()
    {
        itemIceBtn.Expand();
        itemFillBtn.Expand();
    }

    public void FinishPlayMode()
    {
        TweenPosition.Begin(gameObject, 0.3f, vec3HomePos);

        Hide();
    }


    // home object alpha control
    public void Show() { TweenAlpha.Begin(gameObject, DMUIManager.UIFadeAniDurationNormal, 1f); }
    public void Hide() { TweenAlpha.Begin(gameObject, DMUIManager.UIFadeAniDurationNormal, 0f); }

    public void HideItemButtons()
    {
        itemIceBtn.Hide();
        itemFillBtn.Hide();
    }
}
