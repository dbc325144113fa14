/*
 * Lays out and updates the opponent's panel in the top bar, mirroring the player's panel with the
 * photo on the right. Create starts the panel transparent, loads the opponent textures from
 * Resources, and sizes the photo, name, caption and score number from the given width. Show resets
 * the score to 0 and fades in. Hide fades out and, once the fade ends, restores the default name
 * and a random opponent texture.
 */
using UnityEngine;

public class DMUIOpponentInfoContainer : MonoBehaviour
{
    UITexture photoTex;
    UILabel nameLabel;
    UILabel scoreNumLabel;

    Texture[] arrOpponentTexture;



    public void Create(int width)
    {
        gameObject.GetComponent<UIWidget>().alpha = 0f;

        Transform _photoTrans = this.transform.Find("Photo");
        photoTex = _photoTrans.GetComponent<UITexture>();

        arrOpponentTexture = Resources.LoadAll<Texture>("Texture/UI/Opponent");


        Transform _nameTrans = this.transform.Find("Name");
        nameLabel = _nameTrans.GetComponent<UILabel>();

        Transform _scoreTypeTrans = this.transform.Find("Score Type");
        UILabel _scoreType = _scoreTypeTrans.GetComponent<UILabel>();

        Transform _scoreNumTrans = this.transform.Find("Score Num");
        scoreNumLabel = _scoreNumTrans.GetComponent<UILabel>();



        int _padding = DMUIManager.GeneralTopContainerPadding;
        int _height = DMUIManager.GeneralTopContainerHeight;
        int _photoSize = _height - _padding * 2;
        // The photo fills the bar height minus two paddings, capped at a quarter of the width.
        // Height 100, padding 10 and width 510 give 80, which is under 127.5 and so stays.
        if (_photoSize > width * 0.25f)
        {
            _photoSize = (int)(width * 0.25f);
        }
        int _fontSize = DMUIManager.GeneralTopContainerFontSize;
        int _nameWidth = width - _photoSize - _padding * 3;

        Vector3 _vec3 = Vector3.zero;
        // The photo sits one padding in from the right edge. That is (510 - 80) / 2 - 10 = 205 in
        // the example.
        _vec3.x = (width - _photoSize) * 0.5f - _padding;
        _vec3.y = 0f;
        _photoTrans.localPosition = _vec3;
        photoTex.width = photoTex.height = _photoSize;

        // The name goes one padding left of the photo's left edge and one padding below the bar's
        // top.
        _vec3.x = _photoTrans.localPosition.x - _photoSize * 0.5f - _padding;
        _vec3.y = (_height - _fontSize) * 0.5f - _padding;
        _nameTrans.localPosition = _vec3;
        this.nameLabel.trueTypeFont = DMUIManager.Instance.customFont;
        this.nameLabel.height = this.nameLabel.fontSize = _fontSize;
        this.nameLabel.width = _nameWidth;
        SetUserName(Localization.Get("Opponent"));

        _scoreType.trueTypeFont = DMUIManager.Instance.customFont;
        _scoreType.height = _scoreType.fontSize = _fontSize;
        _scoreType.width = (int)(_nameWidth * 0.6f);
        _vec3.x = -(width * 0.5f - _padding);
        _vec3.y = -_nameTrans.localPosition.y;
        _scoreTypeTrans.localPosition = _vec3;

        scoreNumLabel.trueTypeFont = DMUIManager.Instance.customFont;
        scoreNumLabel.height = scoreNumLabel.fontSize = _fontSize;
        // Uses the caption's current printed width, so the number gets what the caption and one
        // padding leave of the name row.
        scoreNumLabel.width = (int)(_nameWidth - _padding - _scoreType.printedSize.x);
        _vec3.x = (width - scoreNumLabel.width) * 0.5f - _photoSize - _padding * 2;
        _vec3.y = _scoreTypeTrans.localPosition.y;
        _scoreNumTrans.localPosition = _vec3;
    }



    public void Show()
    {
        SetCurrScore(0);

        TweenAlpha.Begin(gameObject, DMUIManager.UIFadeAniDurationNormal, 1f);
    }
    public void Hide()
    {
        TweenAlpha _tweenObj = TweenAlpha.Begin(gameObject, DMUIManager.UIFadeAniDurationNormal, 0f);
        // The one-shot callback restores the defaults only after the panel is invisible, so the
        // swap is not seen.
        EventDelegate.Add(_tweenObj.onFinished, FinishHide, true);
    }
    public void FinishHide()
    {
        SetUserName(Localization.Get("Opponent"));
        // Random.Range with int bounds excludes the upper bound, so any loaded texture can be
        // picked. The folder must contain at least one texture.
        SetUserPhoto(arrOpponentTexture[Random.Range(0, arrOpponentTexture.Length)]);
    }


    public void SetCurrScore(int score)
    {
        scoreNumLabel.text = DMGlobalFunctions.GetModifiedNumberText(score);
    }
    public void SetUserName(string name)
    {
        nameLabel.text = name;
    }
    public void SetUserPhoto(Texture photo)
    {
        photoTex.mainTexture = photo;
    }
}
