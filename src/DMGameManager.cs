/*
 * Sizes the play grid from the main camera and starts the quality, data, UI and render managers on
 * the same GameObject. It then moves the game through the Home, Play, FinishPlay and Result modes.
 * Awake keeps only the first instance and runs Create, which fills the static layout values other
 * classes read, so those values are valid only after that first Awake. Each mode method stores the
 * new mode first and then forwards the change to the sibling managers in a fixed order.
 * FinishStartDelayPanel is the entry into Home mode. Update maps Escape onto a priority chain of
 * open panels, falling back on a pause or exit panel chosen by the current mode.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.IO;
using Random = UnityEngine.Random;

public enum DMMarketType
{
    GooglePlay
}

public enum DMVideoShareFaceCamOption
{
}

public enum DMGameMode
{
    Home,
    Play,
    FinishPlay,
    Result
}

public enum DMGameQuality
{
    None,
    Lowest,
    Low,
    Med,
    High
}

public enum DMStageType
{
    None,
    GirlVSJason
}

public class DMGameManager : MonoBehaviour
{
    public const DMMarketType MarketType = DMMarketType.GooglePlay;

    public const string AppName = "Step by Step - Run Flee Horror";
    public const int ThisAppStoreID = 0;
    public const string ThisAppBundleID = "com.example.games.stepbystep";

    public const float DefaultSpritePixelsToUnits = 100f;

    public const int StageBlockFillClearScore = 100;
    public const float StartPlayDelay = 1f;
    public const float FinishPlayDuration = 2f;

    public const int CharacterStandardImgSize = 32;
    public const int BlockImgSize = 16;
    public const float BlockObjSizeRatio = 0.98f;

    public const int BlockColCount = 7;
    public const int BlockRowCount = 13;
    public const int BlockTransCount = 4;
    public const int HeroPosYBlockCount = 4;

    /// <summary>
    /// These layout values are computed once in Create from Camera.main and are not updated
    /// afterwards.
    /// </summary>
    public static float MainCamOrthoHeight;
    public static float MainCamOrthoHalfHeight;
    public static float MainCamOrthoWidth;
    public static float MainCamOrthoHalfWidth;
    public static float CharacterStandardScale;
    public static float BlockObjScale;

    public static float BlockSize;
    public static float BlockStartPosY;
    public static float BlockStartPosX;

    protected static DMGameManager instance = null;
    public static DMGameManager Instance { get { return instance; } }
    void Awake()
    {
        // A second copy destroys its whole GameObject, sibling managers included, and returns
        // before Create, so the managers are set up only once.
        if (instance != null &&
        instance != this)
        {
            Destroy(this.gameObject);
            return;
        }

        instance = this;

        Create();
    }
    void OnApplicationQuit()
    {
        instance = null;
    }

    private DMDataManager dataManager;
    private DMUIManager uiManager;
    private DMRenderManager renderManager;
    private DMLevelManager levelManager;

    public DMGameMode gameMode { get; private set; }
    public bool isStartDelayLoadingHidden { get; set; }
    public DMVideoShareFaceCamOption selectedVideoShareFaceCamOption { get; set; }
    public DMStageType selectedStageType { get; set; }

    void Create()
    {
        // -1 is Unity's SleepTimeout.NeverSleep, which keeps the screen on while the game runs.
        Screen.sleepTimeout = -1;
        Application.targetFrameRate = 60;

        // main cam size
        MainCamOrthoHalfHeight = Camera.main.orthographicSize;
        MainCamOrthoHeight = MainCamOrthoHalfHeight * 2;
        MainCamOrthoWidth = MainCamOrthoHeight * Camera.main.aspect;
        MainCamOrthoHalfWidth = MainCamOrthoWidth * 0.5f;

        // block settings
        float _testWH = MainCamOrthoHeight - MainCamOrthoWidth * DMUIManager.GeneralTopContainerHeightRatioToWidth;
        float _testHrate = _testWH / MainCamOrthoWidth;
        float _targetHRate = 1.444444444f;
        float _blockImgCountInWidth = 0f;

        float _diff = 0.2f;

        float _temp = _testHrate - _targetHRate;
        // The number of 16-pixel blocks across the width ends up between 8 and 10. A play area
        // shorter than the 1.444 ratio gains up to one block, and a taller one loses up to one.
        // Both reach the full step when the gap hits 0.2, and the count is exactly 9 at the
        // target.
        if (_testHrate < _targetHRate)
        {
            _temp *= -1f;
            if (_temp > _diff)
                _temp = _diff;

            _blockImgCountInWidth = 9f + (1f - (_diff - _temp) / _diff);
        }
        else
        {
            if (_temp > _diff)
                _temp = _diff;

            // Example for a 9:16 camera with half height 5: the height is 10, the width is 5.625,
            // the play height is 9.044 and the ratio is 1.608. The gap of 0.163 gives 9 - (1 -
            // 0.0367 / 0.2), which is about 8.18 blocks.
            _blockImgCountInWidth = 9f - (1f - (_diff - _temp) / _diff);
        }

        // Continuing the example: BlockSize is 5.625 / 8.18, about 0.687 units. BlockObjScale is
        // 562.5 / 8.18 / 16 * 0.98, about 4.21, which leaves a 2% gap between neighbouring blocks.
        BlockObjScale = MainCamOrthoWidth * DefaultSpritePixelsToUnits / _blockImgCountInWidth / BlockImgSize * BlockObjSizeRatio;
        BlockSize = MainCamOrthoWidth / _blockImgCountInWidth;

        // Puts the centre of the bottom row half a block above the bottom edge, so that row sits
        // flush with the screen.
        BlockStartPosY = -(MainCamOrthoHeight - BlockSize) * 0.5f;
        // Starts three blocks left of centre, so the seven columns are centred on x = 0.
        BlockStartPosX = -BlockSize * 3;

        // etc
        isStartDelayLoadingHidden = false;
        
        UniRate.Instance.appStoreID = ThisAppStoreID;
        UniRate.Instance.applicationBundleID = ThisAppBundleID;

        // Halves the block scale, so a 32-pixel character sprite spans the same world width as one
        // 16-pixel block.
        CharacterStandardScale = BlockObjScale * BlockImgSize / CharacterStandardImgSize;
        selectedStageType = DMStageType.None;

        // Quality is set up first. DMQualityManager.Create assigns its own instance, so this call
        // does not depend on that component's Awake having run.
        GetComponent<DMQualityManager>().Create();

        dataManager = GetComponent<DMDataManager>();
        dataManager.Create();

        uiManager = GetComponent<DMUIManager>();
        uiManager.Create();

        renderManager = GetComponent<DMRenderManager>();
        renderManager.Create();

        // The level manager gets no Create call; it is used only by the play mode transitions.
        levelManager = GetComponent<DMLevelManager>();
    }

	public void FinishStartDelayPanel () {
        // selectedStageType is None after Create, so the first call gets past the equality guard
        // in SetStageType and reaches the heroes and the chaser.
        SetStageType(DMStageType.GirlVSJason);

        StartHomeMode();

        DMSoundManager.Instance.ReplaceBGMHome();
        StartCoroutine(EnuGCCollect());
	}

    /// <summary>
    /// Loops for as long as this component runs coroutines, forcing a collection about once a
    /// second; nothing in this class stops it.
    /// </summary>
    IEnumerator EnuGCCollect()
    {
        while (true)
        {
            System.GC.Collect();

            yield return new WaitForSeconds(1f);
        }
    }

	void OnApplicationPause(bool pause) {
        // Only a resume (pause is false) during Play opens the pause panel, so a run does not
        // continue on its own after the app returns.
        if (!pause &&
            gameMode == DMGameMode.Play &&
            DMUIPausePanel.Instance != null &&
            !DMUIPausePanel.Instance.isShown)
        {
            DMUIPausePanel.Instance.Show();
        }
	}

    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            if (DMUIAlertPanel.Instance.isShown)
            {
                // A false return means the panel refused to close. The warning sound plays, and
                // the return skips the normal click sound at the end.
                if (!DMUIAlertPanel.Instance.Hide(true))
                {
                    NGUITools.PlaySound(DMSoundManager.Instance.uiClickWarningAudioClip);
                    return;
                }
            }
            else if (DMUICreditContainer.Instance.isShown)
            {
                DMUICreditContainer.Instance.Hide();
            }
            else if (DMUITutorialHomePanel.Instance.isShown)
            {
                if (!DMUITutorialHomePanel.Instance.Hide())
                {
                    NGUITools.PlaySound(DMSoundManager.Instance.uiClickWarningAudioClip);
                    return;
                }
            }
            else if (DMUIExitPanel.Instance.isShown)
            {
                DMDataManager.Instance.HideExitAD();
                DMUIExitPanel.Instance.Hide();
            }
            else if (DMUIPausePanel.Instance.isShown)
            {
                DMUIPausePanel.Instance.Hide();
            }
            else
            {
                // Play opens the pause panel; every other mode opens the exit panel together with
                // its ad.
                switch (gameMode)
                {
                    default:
                        DMUIExitPanel.Instance.Show();
                        DMDataManager.Instance.ShowExitAD();
                        break;
                    case DMGameMode.Play:
                        DMUIPausePanel.Instance.Show();
                        break;
                }
            }

            // Reached after every branch that did not return early, so each handled Escape gives
            // one click sound.
            NGUITools.PlaySound(DMSoundManager.Instance.uiClickNormalAudioClip);
        }
    }

    public void StartHomeMode()
    {
        // The mode is stored before forwarding, so any manager that reads Instance.gameMode during
        // the calls sees the new mode.
        gameMode = DMGameMode.Home;

        renderManager.StartHomeMode();
        dataManager.StartHomeMode();
        uiManager.StartHomeMode();

        Resources.UnloadUnusedAssets();
    }

    public void StartPlayMode()
    {
        gameMode = DMGameMode.Play;

        renderManager.StartPlayMode();
        uiManager.StartPlayMode();
        levelManager.StartPlayMode();

        DMSoundManager.Instance.ReplaceBGMPlaySolo();

        Resources.UnloadUnusedAssets();
    }

    public void FinishPlayMode()
    {
        // FinishPlay is an intermediate mode; the result screen appears only when StartResultMode
        // is called later. levelManager.FinishPlayMode stops the chase timer.
        gameMode = DMGameMode.FinishPlay;

        renderManager.FinishPlayMode();
        dataManager.FinishPlayMode();
        uiManager.FinishPlayMode();
        levelManager.FinishPlayMode();

        DMBackground.Instance.ResetTargetColor();
        
        DMSoundManager.Instance.ReplaceBGMHome();
    }

    public void StartResultMode()
    {
        gameMode = DMGameMode.Result;

        renderManager.StartResultMode();
        dataManager.StartResultMode();
        uiManager.StartResultMode();
    }

    public void PlayButtonClicked()
    {
        // Ignores presses outside Home, so a repeated click cannot restart a run that is already
        // playing or finishing.
        if (gameMode != DMGameMode.Home)
            return;

        StartPlayMode();
    }

    public void SetStageType(DMStageType stageType)
    {
        // Setting the same type again is a no-op, so the heroes and the chaser are updated only on
        // a real change.
        if (selectedStageType == stageType)
            return;

        selectedStageType = stageType;

        DMHomeHero.Instance.SetStageType(stageType);
        DMPlayHero.Instance.SetStageType(stageType);
        DMChaser.Instance.SetStageType(stageType);
    }
}
