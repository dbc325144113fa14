/*
 * Drives one consumable item button, Ice or Fill, that buys items on the home screen and spends
 * them during play. Create lays the button out near one screen side, picked by item type, and
 * stores a collapsed and an expanded position. StartHomeMode snaps back to collapsed and Expand
 * tweens to expanded. Clicked, reached through the background child, buys with chips in home mode
 * up to MaxItemBuyCount, or in play mode runs the item effect and lowers the stored count. Each
 * counted change rewrites the "n / max" label and restarts a grow, hold and shrink animation on
 * it.
 */
using UnityEngine;
using System.Collections;
using System.Text;

public class DMUIItem : MonoBehaviour
{
    /// <summary>
    /// Cap on stored items per type. It is also shown as the label's denominator.
    /// </summary>
    public const int MaxItemBuyCount = 3;


    /// <summary>
    /// Cached in Create. Show, Hide, Expand, StartHomeMode and the label methods rely on fields set
    /// there, so Create must run first.
    /// </summary>
    GameObject gameObject;
    Transform transform;

    DMItemType itemType;

    UIWidget widget;

    Transform amountTrans;
    UILabel amountLabel;

    Transform priceInfoTrans;

    Vector3 vec3PriceInfoCenterPos, vec3PriceInfoBtmPos;
    int priceInfoWidth;

    Vector3 vec3ConstrictedPos, vec3ExpandedPos;

    StringBuilder sb;



    public void Create(DMItemType _itemType)
    {
        gameObject = base.gameObject;
        transform = base.transform;

        itemType = _itemType;

        sb = new StringBuilder();

        // Sign that mirrors the layout: Ice gets +1 (right side), Fill gets -1 (left side). An
        // unknown type logs an error and keeps +1.
        int _directionValue = 1;
        switch (_itemType)
        {
            case DMItemType.Fill:
                _directionValue = -1;
                break;
            case DMItemType.Ice:
                _directionValue = 1;
                break;
            default:
                Debug.LogError(_itemType.ToString() + " is not defined type.");
                break;
        }


        widget = GetComponent<UIWidget>();

        Transform _background = transform.Find("Background");
        Transform _chipIcon = transform.Find("Chip Icon");
        Transform _price = transform.Find("Price");
        Transform _itemIcon = transform.Find("Item Icon");

        amountTrans = transform.Find("Amount");
        amountLabel = amountTrans.GetComponent<UILabel>();



        int _itemWidth = DMUIManager.GeneralItemWidth;
        int _itemHeight = DMUIManager.GeneralItemBtnHeight;
        int _expandedWidth = _itemWidth * 2;
        // Expanded width is double the item width, capped at half of the screen minus a padding.
        // Screen 1080, padding 20 and item 300 give 600, which exceeds 530, so it becomes 530.
        if (_expandedWidth > (Screen.width - DMUIManager.DefaultPadding) * 0.5f)
        {
            _expandedWidth = (int)((Screen.width - DMUIManager.DefaultPadding) * 0.5f);
        }
        int _tmpPadding = (int)(_itemHeight * 0.075f);
        int _chipIconSize = DMUIManager.GeneralItemIconSize;
        // Price and amount text share the height left by the icon. Height 200 gives padding
        // (int)15, and with icon 120 the font is 80 / 2 - 15 = 25.
        int _priceFontSize = (_itemHeight - _chipIconSize) / 2 - _tmpPadding;
        int _amountFontSize = (_itemHeight - _chipIconSize) / 2 - _tmpPadding;


        // The collapsed x pushes the wide background partly past the screen edge. With screen
        // 1080, expanded 530 and item 300 it is (1610 - 600) / 2 = 505 for Ice and -505 for Fill.
        this.vec3ConstrictedPos = new Vector3(_directionValue * (((Screen.width + _expandedWidth) - _itemWidth * 2) * 0.5f), 0);
        // Expanding slides inward by half the extra width: 505 - 115 = 390 in the same example.
        this.vec3ExpandedPos = new Vector3(this.vec3ConstrictedPos.x - _directionValue * ((_expandedWidth - _itemWidth) * 0.5f), 0);

        // Icon, price and amount are shifted toward screen center by that same half width (-115
        // for Ice), so they stay on the part that is visible when collapsed.
        float _bgOffsetX = -_directionValue * (_expandedWidth - _itemWidth) * 0.5f;

        Vector3 _vec3 = Vector3.zero;
        _vec3.x = vec3ConstrictedPos.x;
        _vec3.y = 0f;
        transform.localPosition = _vec3;


        // The background child forwards its clicks to Clicked through this reference.
        _background.GetComponent<DMUIItemBackgroundBtn>().item = this;

        UISprite _backgroundSprite = _background.GetComponent<UISprite>();
        int _bgBorderSmall = DMUIManager.BgBorderSmall;
        // The background is widened by the border and nudged outward by half of it, so the extra
        // border lies past the outer edge.
        _backgroundSprite.width = _expandedWidth + _bgBorderSmall;
        _backgroundSprite.height = _itemHeight;
        _vec3.x = _directionValue * (_bgBorderSmall * 0.5f);
        _vec3.y = 0f;
        _background.localPosition = _vec3;


        // The chip icon is sized to the price font so both read as one row.
        DMGlobalFunctions.SetSpriteSize(_chipIcon.GetComponent<UISprite>(), _priceFontSize);

        _vec3.x = _bgOffsetX - _tmpPadding;
        // The top row puts the chip icon one padding left of the content center and the price one
        // padding right of it.
        _vec3.y = (_itemHeight - _priceFontSize - _tmpPadding) * 0.5f;
        _chipIcon.localPosition = _vec3;


        UILabel _priceLabel = _price.GetComponent<UILabel>();
        _priceLabel.trueTypeFont = DMUIManager.Instance.customFont;
        _priceLabel.height = _priceLabel.fontSize = _priceFontSize;
        _priceLabel.width = (int)(_itemWidth * 0.5f); // for 3 nums
        _priceLabel.text = DMDataManager.ItemPrice.ToString(); // default ice n fill - common price

        _vec3.x = _bgOffsetX + _tmpPadding;
        _vec3.y = _chipIcon.localPosition.y;
        _price.localPosition = _vec3;


        DMGlobalFunctions.SetSpriteSize(_itemIcon.GetComponent<UISprite>(), _chipIconSize);

        _vec3.x = _bgOffsetX;
        _vec3.y = 0;
        _itemIcon.localPosition = _vec3;



        amountLabel.trueTypeFont = DMUIManager.Instance.customFont;
        amountLabel.height = amountLabel.fontSize = _amountFontSize;
        amountLabel.width = _itemWidth;
        // Calling SetAmountLabel here also plays the emphasis animation once at creation.
        SetAmountLabel(DMDataManager.Instance.GetItemCount(itemType));

        _vec3.x = _bgOffsetX;
        _vec3.y = -(_itemHeight - _amountFontSize - _tmpPadding) * 0.5f;
        amountTrans.localPosition = _vec3;
    }



    public void Show() { this.widget.alpha = 1f; }
    public void Hide() { this.widget.alpha = 0f; }



    public void StartHomeMode()
    {
        transform.localPosition = vec3ConstrictedPos;
    }
    public void Expand()
    {
        TweenPosition.Begin(gameObject, 0.3f, vec3ExpandedPos);
    }

    /// <summary>
    /// Stopping by name first cancels a running emphasis, so rapid changes restart it from scale 1
    /// instead of running two at once.
    /// </summary>
    void SetAmountLabel(int count)
    {
        sb.Length = 0;
        sb.AppendFormat("{0} / {1}", count, MaxItemBuyCount);
        amountLabel.text = sb.ToString();

        StopCoroutine("EnuFocusAmount");
        StartCoroutine("EnuFocusAmount");
    }


    /// <summary>
    /// Three phases: grow by 2 per second up to 1.5 (about 0.25 s), hold 0.5 s, then shrink and end
    /// at exactly 1. It is started by name so SetAmountLabel can stop it.
    /// </summary>
    IEnumerator EnuFocusAmount()
    {
        int aniState = 0;
        float scale = 1f;
        float maxScale = 1.5f;
        Vector3 vec3Scale = amountTrans.localScale;
        float scaleAniSpeed = 2f;

        while (true)
        {
            switch (aniState)
            {
                case 0:
                    scale += Time.deltaTime * scaleAniSpeed;
                    if (scale > maxScale)
                    {
                        scale = maxScale;

                        // The clamped scale is still applied this frame before the hold phase
                        // begins.
                        aniState++;
                    }
                    vec3Scale.y = vec3Scale.x = scale;
                    amountTrans.localScale = vec3Scale;
                    break;
                case 1:
                    yield return new WaitForSeconds(0.5f);
                    aniState++;
                    break;
                case 2:
                    scale -= Time.deltaTime * scaleAniSpeed;
                    if (scale < 1f)
                    {
                        // Snapping to 1 before yield break keeps a frame's overshoot from leaving
                        // the label slightly shrunk.
                        scale = 1f;

                        vec3Scale.x = vec3Scale.y = scale;
                        amountTrans.localScale = vec3Scale;

                        yield break;
                    }
                    vec3Scale.y = vec3Scale.x = scale;
                    amountTrans.localScale = vec3Scale;
                    break;
            }

            yield return null;
        }
    }

    /// <summary>
    /// Refreshes the label from the stored count without the emphasis animation.
    /// </summary>
    public void SetDefaultItemCount()
    {
        sb.Length = 0;
        sb.AppendFormat("{0} / {1}", DMDataManager.Instance.GetItemCount(itemType), MaxItemBuyCount);
        amountLabel.text = sb.ToString();
    }

    /// <summary>
    /// Tops the stored count up to the cap by adding the difference. At or above the cap nothing is
    /// added, and the label shows the cap either way.
    /// </summary>
    public void AddItemMax()
    {
        int count = DMDataManager.Instance.GetItemCount(itemType);
        if (count < MaxItemBuyCount)
        {
            DMDataManager.Instance.AddItemCount(itemType, MaxItemBuyCount - count);
        }
        SetAmountLabel(MaxItemBuyCount);
    }

    /// <summary>
    /// custom button delegate - used for caller script
    /// </summary>
    public void Clicked()
    {
        int count = 0;
        switch (DMGameManager.Instance.gameMode)
        {
            case DMGameMode.Home:
                count = DMDataManager.Instance.GetItemCount(itemType);

                // Below the cap, BuyItem decides whether chips suffice. On false the chip panel
                // signals the shortage and the label stays unchanged.
                if (count < MaxItemBuyCount)
                {
                    if (DMDataManager.Instance.BuyItem(itemType))
                    {
                        count++;
                        SetAmountLabel(count);
                        NGUITools.PlaySound(DMSoundManager.Instance.addChipsAudioClip);
                    }
                    else
                    {
                        DMUIHomeContainer.Instance.chipInfoContainer.LackOfChips();
                        return;
                    }
                }
                else
                {
                    DMUIAlertPanel.Instance.Show(string.Empty, Localization.Get("ItemMaxCount"), true);
                    NGUITools.PlaySound(DMSoundManager.Instance.uiClickWarningAudioClip);
                    return;
                }
                break;
            case DMGameMode.Play:
                count = DMDataManager.Instance.GetItemCount(itemType);

                // With no items left, play mode only plays a warning sound.
                if (count <= 0)
                {
                    NGUITools.PlaySound(DMSoundManager.Instance.uiClickWarningAudioClip);
                    return;
                }

                switch (itemType)
                {
                    case DMItemType.Fill:
                        DMPlayBlockContainer.Instance.ItemFillEmptyBlocks();
                        DMUIPlayContainer.Instance.EffectFill();
                        NGUITools.PlaySound(DMSoundManager.Instance.itemFillEmptyBlocksAudioClip);
                        DMAchievementManager.Instance.SubmitAchievementItemUseFill();
                        break;
                    case DMItemType.Ice:
                        // ItemIce can refuse; then the warning plays and no item is consumed.
                        if (DMChaser.Instance.ItemIce())
                        {
                            NGUITools.PlaySound(DMSoundManager.Instance.itemIceAudioClip);
                            DMAchievementManager.Instance.SubmitAchievementItemUseIce();
                        }
                        else
                        {
                            NGUITools.PlaySound(DMSoundManager.Instance.uiClickWarningAudioClip);
                            return;
                        }
                        break;
                    default:
                        Debug.LogError(itemType + " is not defined.");
                        return;
                }

                // Reached only after a successful effect. Fill always consumes one item; Ice
                // consumes one only when ItemIce returned true.
                DMDataManager.Instance.AddItemCount(itemType, -1);
                count--;
                SetAmountLabel(count);
                break;
        }
    }
}
