/*
 * Lays out and updates the player's panel in the top bar: photo, name, a score-type caption, the
 * score number and a best badge. Create sizes everything from the width the top container passes
 * in, and fills the photo, name and best score from stored data. During play SetCurrScore updates
 * the number and slides the badge in the first time it is told the score is a best. StartHomeMode
 * slides a shown badge back out after a delay and highlights a home menu button. The
 * isBestIndicatorShown flag keeps each slide to once per round.
 */
using UnityEngine;

public class DMUIMyInfoContainer : MonoBehaviour
{
    UITexture photoTex;
    UILabel nameLabel;
    UILabel scoreTypeLabel;
    UILabel scoreNumLabel;

    GameObject bestIndicatorObj;
    int bestIndicatorWidth;
    float bestIndicatorPosX;
    float bestIndicatorPosY;
    /// <summary>
    /// True from the first best-score report in a round until the next StartHomeMode.
    /// </summary>
    bool isBestIndicatorShown;

    int width;



    public void Create(int _width)
    {
        gameObject.GetComponent<UIWidget>().width = _width;

        width = _width;

        Transform _photoTrans = this.transform.Find("Photo");
        photoTex = _photoTrans.GetComponent<UITexture>();


        Transform _nameTrans = this.transform.Find("Name");
        Transform _scoreTypeTrans = this.transform.Find("Score Type");
        scoreTypeLabel = _scoreTypeTrans.GetComponent<UILabel>();
        Transform _scoreNumTrans = this.transform.Find("Score Num");
        scoreNumLabel = _scoreNumTrans.GetComponent<UILabel>();

        Transform _bestIndicatorTrans = this.transform.Find("Best Indicator");
        bestIndicatorObj = _bestIndicatorTrans.gameObject;



        int _padding = DMUIManager.GeneralTopContainerPadding;
        int _height = DMUIManager.GeneralTopContainerHeight;
        int _photoSize = DMUIManager.GeneralTopMyInfoPhotoSize;
        int _fontSize = DMUIManager.GeneralTopContainerFontSize;
        // Name row width is the panel minus the photo and three paddings.
        int _nameWidth = width - _photoSize - _padding * 3;


        // The badge is a fifth of the screen wide, whatever the panel width.
        bestIndicatorWidth = (int)(Screen.width * 0.2f);
        bestIndicatorPosY = -(_height - _padding) * 0.5f;
        // The x where name and caption sit: one photo width and two paddings in from the panel's
        // left edge.
        float _bestIndicatorHomePosX = -(width * 0.5f - _photoSize - _padding * 2);


        Vector3 _vec3 = Vector3.zero;
        // The photo sits one padding in from the left edge. Width 510, photo 80 and padding 10
        // give x = -(215 - 10) = -205.
        _vec3.x = -((width - _photoSize) * 0.5f - _padding);
        _vec3.y = 0f;
        _photoTrans.localPosition = _vec3;
        photoTex.width = photoTex.height = _photoSize;
        Texture _tex = DMDataManager.Instance.GetUserPhoto();
        // With no stored photo, and likewise with a null or empty name below, the prefab's
        // existing texture or text stays.
        if (_tex != null)
        {
            photoTex.mainTexture = _tex;
        }

        _vec3.x = _bestIndicatorHomePosX;
        _vec3.y = (_fontSize + _padding) * 0.5f;
        _nameTrans.localPosition = _vec3;
        nameLabel = _nameTrans.GetComponent<UILabel>();
        this.nameLabel.trueTypeFont = DMUIManager.Instance.customFont;
        this.nameLabel.height = this.nameLabel.fontSize = _fontSize;
        this.nameLabel.width = _nameWidth;
        string _name = DMDataManager.Instance.GetUserName();
        if (_name != null && _name.Length > 0)
        {
            nameLabel.text = _name;
        }

        this.scoreTypeLabel.trueTypeFont = DMUIManager.Instance.customFont;
        this.scoreTypeLabel.height = this.scoreTypeLabel.fontSize = _fontSize;
        // The caption takes 60% of the name width and the number gets the rest, with its right
        // edge one padding inside the panel's right edge.
        this.scoreTypeLabel.width = (int)(_nameWidth * 0.6f);
        _vec3.x = _bestIndicatorHomePosX;
        _vec3.y = -_nameTrans.localPosition.y;
        _scoreTypeTrans.localPosition = _vec3;

        this.scoreNumLabel.trueTypeFont = DMUIManager.Instance.customFont;
        this.scoreNumLabel.height = this.scoreNumLabel.fontSize = _fontSize;
        this.scoreNumLabel.width = _nameWidth - scoreTypeLabel.width;
        _vec3.x = (width - scoreNumLabel.width) * 0.5f - _padding;
        _vec3.y = _scoreTypeTrans.localPosition.y;
        _scoreNumTrans.localPosition = _vec3;


        // best indicator
        bestIndicatorPosX = _scoreNumTrans.localPosition.x;
        // The badge is parked just outside the panel's left edge, (width + badge) / 2 left of
        // center, until a best score slides it in.
        _vec3.x = -(width + bestIndicatorWidth) * 0.5f;
        _vec3.y = bestIndicatorPosY;
        _bestIndicatorTrans.localPosition = _vec3;
        UISprite _bestIndicatorTex = _bestIndicatorTrans.GetComponent<UISprite>();
        UISpriteData _sprData = _bestIndicatorTex.GetAtlasSprite();
        _bestIndicatorTex.width = bestIndicatorWidth;
        // Height keeps the atlas sprite's aspect ratio at the chosen width.
        _bestIndicatorTex.height = (int)((float)(_bestIndicatorTex.width * _sprData.height) / _sprData.width);
        SetBestScore(DMDataManager.Instance.GetBestScoreNum());
    }



    public void StartHomeMode()
    {
        if (isBestIndicatorShown)
        {
            isBestIndicatorShown = false;
            Vector3 _endPoint = new Vector3(-(width + bestIndicatorWidth) * 0.5f, bestIndicatorPosY);
            TweenPosition _tween = TweenPosition.Begin(bestIndicatorObj, 1f, _endPoint);
            _tween.method = UITweener.Method.EaseOut;
            // The one-second delay keeps the badge in view before it slides out over one second.
            _tween.delay = 1f;

            DMUIHomeMenuContainer.Instance.HighlightButton();
        }
    }
    public void StartPlayMode()
    {
        scoreTypeLabel.text = Localization.Get("Score");
        // Replaces the Best caption set by SetBestScore; SetCurrScore changes only the number, so
        // the caption stays Score for the round.
        SetCurrScore(0, false);
    }

    public void SetBestScore(int score)
    {
        scoreTypeLabel.text = Localization.Get("Best");
        scoreNumLabel.text = DMGlobalFunctions.GetModifiedNumberText(score);
    }
    public void SetCurrScore(int score, bool isBest)
    {
        scoreNumLabel.text = DMGlobalFunctions.GetModifiedNumberText(score);

        // Slides in only once until StartHomeMode clears the flag, so repeated best reports do not
        // restart the tween or the sound.
        if (!isBestIndicatorShown && isBest)
        {
            isBestIndicatorShown = true;
            Vector3 _endPoint = new Vector3(bestIndicatorPosX, bestIndicatorPosY);
            TweenPosition _tween = TweenPosition.Begin(bestIndicatorObj, 1f, _endPoint);
            _tween.method = UITweener.Method.EaseOut;

            NGUITools.PlaySound(DMSoundManager.Instance.uiBestScoreAppearAudioClip);
        }
    }
    public void SetUserName(string name)
    {
        nameLabel.text = name;
    }
    public void SetUserPhoto(Texture photo)
    {
        // Unity's object truth test skips the call while the texture component is unassigned or
        // destroyed, for example if a photo arrives before Create.
        if (photoTex)
        {
            photoTex.mainTexture = photo;
        }
    }
}
