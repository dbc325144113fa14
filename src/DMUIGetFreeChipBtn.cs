/*
 * Builds and drives the reward-video button that grants chips. Create sizes its background, title,
 * amount label and chip icon from the item button height and screen width, and places it left of
 * center. The amount label shows the reward size read from the data manager. The chip icon sits
 * just left of the printed amount text. A click plays a reward video when one is available;
 * otherwise it shows an alert with a warning sound.
 */
using UnityEngine;

public class DMUIGetFreeChipBtn : MonoBehaviour
{
    /// <summary>
    /// Set in Create, and Show and Hide tween it, so Create must run before either.
    /// </summary>
    GameObject gameObject;

    UILabel titleLabel;
    UILabel amountLabel;
    Transform chipIconTrans;
    /// <summary>
    /// The amount label's x minus one padding. Subtracting half the printed text width from it puts
    /// the icon just left of the text.
    /// </summary>
    float chipIconPosXExceptAmountPritedHalfSize;
    Vector3 vec3ChipIconPos = Vector3.zero;



    public void Create(int itemHeight)
    {
        gameObject = base.gameObject;

        Transform _backgroundTrans = this.transform.Find("Background");

        Transform _titleTrans = this.transform.Find("Title");
        this.titleLabel = _titleTrans.GetComponent<UILabel>();

        chipIconTrans = this.transform.Find("Chip Icon");

        Transform _amountTrans = this.transform.Find("Amount");
        this.amountLabel = _amountTrans.GetComponent<UILabel>();



        int _tmpPadding = (int)(itemHeight * 0.15f);
        int _padding = DMUIManager.DefaultPadding / 3;

        // Width is half of what remains after two general item widths and three paddings. Screen
        // 1080, item width 200 and padding 10 give (1080 - 400 - 30) / 2 = 325.
        int _itemWidth = (Screen.width - DMUIManager.GeneralItemWidth * 2 - _padding * 3) / 2;
        // Two text rows share the height minus three paddings. With height 100, padding is 15, the
        // title font (100 - 45) / 2 truncates to 27, the amount font is 32, the icon is 62, and
        // the amount width is 325 - 62 - 30 = 233.
        int _titleFontSize = (itemHeight - _tmpPadding * 3) / 2;
        int _amountFontSize = (int)(_titleFontSize * 1.2f);
        int _chipIconSize = _amountFontSize + _tmpPadding * 2;
        int _amountWidth = _itemWidth - _chipIconSize - _tmpPadding * 2;

        Vector3 _vec3 = Vector3.zero;
        UIWidget _widget = this.transform.GetComponent<UIWidget>();
        _widget.width = _itemWidth;
        _widget.height = itemHeight;
        // Shifted left by half its width plus half a padding, so its right edge stays half a
        // padding short of center.
        _vec3.x = -(_itemWidth + _padding) * 0.5f;
        _vec3.y = 0f;
        this.transform.localPosition = _vec3;

        UISprite _background = _backgroundTrans.GetComponent<UISprite>();
        _background.width = _itemWidth;
        _background.height = itemHeight;

        this.titleLabel.trueTypeFont = DMUIManager.Instance.customFont;
        this.titleLabel.height = this.titleLabel.fontSize = _titleFontSize;
        this.titleLabel.width = _itemWidth - _tmpPadding * 2;
        this.titleLabel.text = Localization.Get("WatchVideo");
        _vec3.x = 0f;
        // The title hugs the top edge one padding in; the amount row mirrors this at the bottom.
        _vec3.y = (itemHeight - _titleFontSize) * 0.5f - _tmpPadding;
        _titleTrans.localPosition = _vec3;

        this.amountLabel.trueTypeFont = DMUIManager.Instance.customFont;
        this.amountLabel.height = this.amountLabel.fontSize = _amountFontSize;
        this.amountLabel.width = _amountWidth;
        this.amountLabel.text = "+ " + DMDataManager.Instance.GetWatchVideoRewardAmount().ToString();
        // Places the amount label so its right edge sits one padding inside the button's right
        // edge.
        _vec3.x = (_itemWidth - _amountWidth) * 0.5f - _tmpPadding;
        _vec3.y = -((itemHeight - _amountFontSize) * 0.5f - _tmpPadding);
        _amountTrans.localPosition = _vec3;

        _background = chipIconTrans.GetComponent<UISprite>();
        DMGlobalFunctions.SetSpriteSize(_background, _chipIconSize);
        chipIconPosXExceptAmountPritedHalfSize = _amountTrans.localPosition.x - _tmpPadding;
        // printedSize reflects the text just assigned, so the icon's x moves with the number of
        // digits in the reward amount.
        vec3ChipIconPos.x = chipIconPosXExceptAmountPritedHalfSize - this.amountLabel.printedSize.x * 0.5f;
        vec3ChipIconPos.y = _amountTrans.localPosition.y;
        chipIconTrans.localPosition = vec3ChipIconPos;
    }

    public void Show() { TweenAlpha.Begin(gameObject, DMUIManager.UIFadeAniDurationNormal, 1f); }
    public void Hide() { TweenAlpha.Begin(gameObject, DMUIManager.UIFadeAniDurationNormal, 0f); }



    void OnClick()
    {
        // Only with a cached video is it shown; otherwise the alert explains the failure and the
        // warning click plays.
        if (DMADRewardVideoManager.Instance.HasRewardVideo())
        {
            DMADRewardVideoManager.Instance.ShowRewardVideo();
            NGUITools.PlaySound(DMSoundManager.Instance.uiClickNormalAudioClip);
        }
        else
        {
            DMUIAlertPanel.Instance.Show(Localization.Get("ADErrorCacheTitle"),
                                         Localization.Get("ADErrorCacheDesc"), true);
            NGUITools.PlaySound(DMSoundManager.Instance.uiClickWarningAudioClip);
        }
    }
}
