/*
 * Works out UI sizes from the screen's pixel dimensions, once, in Create. Screen width picks a
 * texture definition, and that definition chooses the atlas variant that replaces the common UI
 * atlas. Widget, top bar, item, scroll button and banner sizes are stored in statics that other UI
 * classes read. The mode methods show and hide the home, play and result containers in step with
 * DMGameManager's mode.
 */
using UnityEngine;

public enum TextureDefinition
{
    None,
    SD,
    HD,
    UHD
}

public class DMUIManager : MonoBehaviour
{
    private const float MaxSDWidth = 400f;
    private const float MaxHDWidth = 800f;

    public const float UIFadeAniDurationNormal = 0.3f;
    public const float UIPinpongAniDurationNormal = 0.5f;
    public const float UIPinpongAniStopDelayNormal = 2f;
    public const float UINumberCountAniDelay = 0.05f;

    /// <summary>
    /// DMGameManager also reads this ratio to keep the play grid below the top bar.
    /// </summary>
    public const float GeneralTopContainerHeightRatioToWidth = 0.17f;
    public const int TTF_Arial_Depth = 9999;

    public static TextureDefinition textureDef;

    public static int DefaultPadding;
    public static int BgBorderSmall;
    public static int WidgetHeightBiggest;
    public static int WidgetHeightBig;
    public static int WidgetHeightNormal;
    public static int WidgetHeightSmall;
    public static int WidgetHeightSmallest;

    public static int GeneralTopContainerFontSize;
    public static int GeneralTopContainerPadding;
    public static int GeneralTopContainerHeight;
    public static int GeneralTopMyInfoPhotoSize;

    public static int GeneralItemBtnHeight;
    public static int GeneralItemIconSize;
    public static int GeneralItemWidth;

    public static int HomeMenuBtnHeight;
    public static int HomePlayBtnHeight;

    public static int ScrollBtnWidth;
    public static int ScrollBtnHeight;

    public static int BannerDefaultADHeight;
    public static int BannerHouseADHeight;

    public static Color TodayHouseADColor;

    public Font customFont;
    public static Font TTF_Arial;

    protected static DMUIManager instance = null;
    public static DMUIManager Instance { get { return instance; } }
    void Awake()
    {
        if (instance != null &&
        instance != this)
        {
            Destroy(this.gameObject);
            return;
        }

        instance = this;
    }
    void OnApplicationQuit()
    {
        instance = null;
    }

    public Transform uiMainCamTrans;

    public void Create()
    {
        // A width up to 400 pixels is SD and up to 800 is HD; anything wider, such as 1080, is
        // UHD.
        if (Screen.width <= MaxSDWidth)
            textureDef = TextureDefinition.SD;
        else if (Screen.width <= MaxHDWidth)
            textureDef = TextureDefinition.HD;
        else
            textureDef = TextureDefinition.UHD;

        TTF_Arial = Resources.GetBuiltinResource(typeof(Font), "Arial.ttf") as Font;

        string _commonAtlasPath = "Texture/UI/ui";
        UIAtlas _commonAtlas = Resources.Load(_commonAtlasPath, typeof(UIAtlas)) as UIAtlas;
        // The enum name is appended, so HD loads "Texture/UI/ui_HD". Widgets that use the common
        // atlas then draw from that variant.
        _commonAtlas.replacement = Resources.Load(_commonAtlasPath + "_" + textureDef, typeof(UIAtlas)) as UIAtlas;

        DefaultPadding = (int)(Screen.width * 0.05f);
        BgBorderSmall = (int)(Screen.width * 0.02f);
        // Example for 1080x1920: 20% of the width is 216, under the 240 cap from 12.5% of the
        // height, so 216 is kept.
        WidgetHeightBiggest = (int)(Screen.width * 0.2f);
        if (WidgetHeightBiggest > Screen.height * 0.125f)
        {
            WidgetHeightBiggest = (int)(Screen.height * 0.125f);
        }
        // Each smaller step is 75% of the one above, truncated; for 216 this gives 162, 121, 90
        // and 67.
        WidgetHeightBig = (int)(WidgetHeightBiggest * 0.75f);
        WidgetHeightNormal = (int)(WidgetHeightBig * 0.75f);
        WidgetHeightSmall = (int)(WidgetHeightNormal * 0.75f);
        WidgetHeightSmallest = (int)(WidgetHeightSmall * 0.75f);
        
        GeneralTopContainerHeight = (int)(Screen.width * GeneralTopContainerHeightRatioToWidth);
        GeneralTopContainerPadding = (int)(Screen.width * 0.025f);
        // The font takes half of what is left after three paddings; for a width of 1080 this is
        // (183 - 81) * 0.5 = 51.
        GeneralTopContainerFontSize = (int)((GeneralTopContainerHeight - GeneralTopContainerPadding * 3) * 0.5f);
        GeneralTopMyInfoPhotoSize = GeneralTopContainerHeight - GeneralTopContainerPadding * 2;
        // For a width of 1080 the photo is 183 - 54 = 129, under the 135 cap, so it is kept.
        if (GeneralTopMyInfoPhotoSize > Screen.width * 0.125f)
        {
            GeneralTopMyInfoPhotoSize = (int)(Screen.width * 0.125f);
        }
        
        GeneralItemBtnHeight = WidgetHeightBig;
        GeneralItemIconSize = (int)(GeneralItemBtnHeight * 0.35f);
        GeneralItemWidth = GeneralItemBtnHeight;
        
        HomeMenuBtnHeight = WidgetHeightBig;
        HomePlayBtnHeight = WidgetHeightBiggest;

        UISpriteData _scrollButtonSprite = _commonAtlas.GetSprite("next");
        ScrollBtnWidth = (int)(Screen.width * 0.05f);
        // The height follows the aspect ratio of the "next" sprite, which must exist in the common
        // atlas.
        ScrollBtnHeight = (int)((float)(ScrollBtnWidth * _scrollButtonSprite.height) / (float)_scrollButtonSprite.width);
        
        BannerDefaultADHeight = (int)(Screen.height * 0.1f);
        // Each texture definition sets a minimum banner height; a 1920-pixel-tall UHD screen gives
        // 192, which is raised to 200.
        switch (textureDef)
        {
            case TextureDefinition.SD:
                if (BannerDefaultADHeight < 50)
                {
                    BannerDefaultADHeight = 50;
                }
                break;
            case TextureDefinition.HD:
                if (BannerDefaultADHeight < 100)
                {
                    BannerDefaultADHeight = 100;
                }
                break;
            case TextureDefinition.UHD:
                if (BannerDefaultADHeight < 200)
                {
                    BannerDefaultADHeight = 200;
                }
                break;
        }
        
        BannerHouseADHeight = WidgetHeightBiggest;

        // Each channel is independently 0 or 0.25, giving one of eight dark colours, chosen anew
        // each time Create runs.
        TodayHouseADColor = new Color(
            Random.Range(0, 2) == 0 ? 0f : 0.25f,
            Random.Range(0, 2) == 0 ? 0f : 0.25f,
            Random.Range(0, 2) == 0 ? 0f : 0.25f);
    }

    public void StartHomeMode()
    {
        DMUIGeneralTopContainer.Instance.StartHomeMode();
        DMUIGeneralItemContainer.Instance.StartHomeMode();
        DMUIHomeContainer.Instance.Show();
        DMUIResultContainer.Instance.Hide();
    }

    public void StartPlayMode()
    {
        DMUIGeneralTopContainer.Instance.StartPlayMode();
        DMUIGeneralItemContainer.Instance.StartPlayMode();
        DMUIHomeContainer.Instance.Hide();
        DMUIPlayContainer.Instance.StartPlayMode();
    }

    /// <summary>
    /// FinishPlay leaves the top and home containers as they were; the result container appears
    /// only when StartResultMode is called.
    /// </summary>
    public void FinishPlayMode()
    {
        DMUIPlayContainer.Instance.FinishPlayMode();
        DMUIGeneralItemContainer.Instance.FinishPlayMode();
    }

    public void StartResultMode()
    {
        DMUIResultContainer.Instance.Show();
    }
}
