/*
 * Connects to Google Play Games through the GooglePlayConnection and GooglePlayManager plugin
 * classes and wraps the leaderboard and achievement calls the game makes. Start subscribes to the
 * connection and player events and connects automatically unless a PlayerPrefs flag records that
 * the user canceled sign-in; connection results set or clear that flag. The first successful
 * connection loads leaderboards and achievements, and player details go to DMDataManager. Score
 * and achievement submissions are dropped while disconnected, while the Show methods either retry
 * sign-in or show a network message.
 */
using UnityEngine;

public class DMGooglePlayServiceManager : MonoBehaviour {
    /// <summary>
    /// PlayerPrefs key whose value 1 means the last connection was canceled by the user; 0 or
    /// missing means connect on start.
    /// </summary>
    const string strSignInCanceled = "androidsic";

    bool isAchievementLoaded = false;
    bool isConnectted = false;
    
    string leaderboardScoreName = "leaderboard_best_score";
    string achievementSingleplay100Name = "achievement_singleplay_100";
    string achievementItemUseFill10Name = "achievement_item_use__fill_10";
    string achievementItemUseIce10Name = "achievement_item_use__ice_10";
    string achievementItemStepPath100Name = "achievement_item_step__path_100";
    string achievementItemStepChip100Name = "achievement_item_step__chip_100";

    #region initialize
    void Awake()
    {
        // This keeps the whole host GameObject alive across scene loads, including whichever
        // manager added this component to it.
        DontDestroyOnLoad(this.gameObject);
    }

    void Start()
    {
        // Handlers are attached before connect is called so the result of this first attempt
        // reaches them.
        GooglePlayConnection.ActionConnectionResultReceived += ActionConnectionResultReceived;
        GooglePlayConnection.ActionPlayerConnected += OnPlayerConnected;
        
        if (PlayerPrefs.GetInt(strSignInCanceled, 0) == 0)
        {
            GooglePlayConnection.instance.connect();
        }
    }
    #endregion

    private void ActionConnectionResultReceived(GooglePlayConnectionResult result)
    {
        // A success clears a recorded cancel and a CANCELED failure records one; any other failure
        // leaves the flag as it was, so a network error does not stop the next launch from
        // connecting.
        if (result.IsSuccess)
        {
            if (PlayerPrefs.GetInt(strSignInCanceled, 0) == 1)
            {
                PlayerPrefs.SetInt(strSignInCanceled, 0);
                PlayerPrefs.Save();
            }
        }
        else
        {
            if (result.code == GP_ConnectionResultCode.CANCELED)
            {
                PlayerPrefs.SetInt(strSignInCanceled, 1);
                PlayerPrefs.Save();
            }
        }

        if (result.IsSuccess)
        {
            // Only the first success in this instance's lifetime loads leaderboards and
            // achievements and subscribes the load handler.
            if (!isConnectted)
            {
                isConnectted = true;

                //업적을 받아 온다.
                GooglePlayManager.instance.LoadLeaderBoards();
                GooglePlayManager.ActionAchievementsLoaded += OnAchivmentsLoaded;
                GooglePlayManager.instance.LoadAchievements();
                GooglePlayManager.instance.LoadLeaderBoards();

                //로그인 한 경우 로그인 취소 정보 초기화.
                if (PlayerPrefs.GetInt(strSignInCanceled, 0) == 1)
                {
                    PlayerPrefs.SetInt(strSignInCanceled, 0);
                    PlayerPrefs.Save();
                }
            }
        }
        else
        {
            if (result.code == GP_ConnectionResultCode.CANCELED)
            {
                PlayerPrefs.SetInt(strSignInCanceled, 1);
                PlayerPrefs.Save();
            }
        }
    }

    #region leaderboard
    private void OnPlayerConnected()
    {
        if(GooglePlayManager.instance.player.name != null)
        {
            DMDataManager.Instance.SetUserName(GooglePlayManager.instance.player.name);
        }

        //Load player image (if any)
        if (GooglePlayManager.instance.player.hasIconImage && GooglePlayManager.instance.player.icon != null)
        {
            DMDataManager.Instance.SetUserPhoto(GooglePlayManager.instance.player.icon);
        }
    }

    #region leaderboard_best_score
    public void ShowLeaderboardBestScore()
    {
        if (GooglePlayConnection.state != GPConnectionState.STATE_CONNECTED)
        {
            // With the cancel flag set the tap starts sign-in again: a user who canceled on first
            // launch gets no automatic connect next launch, and opening the leaderboard is what
            // brings sign-in back.
            if (PlayerPrefs.GetInt(strSignInCanceled, 0) == 1)
            {
                GooglePlayConnection.instance.connect();
            }
            else
            {
                AndroidMessage.Create("Not connected", "Please make sure your network connection is active and try again.");
            }
            return;
        }
        GooglePlayManager.instance.ShowLeaderBoard(this.leaderboardScoreName);
    }



    public void ReportScore(long score)
    {
        // Scores sent while disconnected are not kept for later.
        if (GooglePlayConnection.state != GPConnectionState.STATE_CONNECTED)
        {
			return;
        }
		GooglePlayManager.instance.SubmitScore(this.leaderboardScoreName, score);
    }
    #endregion
    #endregion

    #region achievement
    private void OnAchivmentsLoaded(GooglePlayResult result)
    {
        // The handler removes itself so it runs once per subscription.
        GooglePlayManager.ActionAchievementsLoaded -= OnAchivmentsLoaded;

        if (result.isSuccess)
        {
            isAchievementLoaded = true;
        }
    }

    public void ShowAchievements()
    {
        if (GooglePlayConnection.state != GPConnectionState.STATE_CONNECTED)
        {
            if (PlayerPrefs.GetInt(strSignInCanceled, 0) == 1)
            {
                GooglePlayConnection.instance.connect();
            }
            else
            {
                AndroidMessage.Create("Not connected", "Please make sure your network connection is active and try again.");
            }
            return;
        }
        GooglePlayManager.instance.ShowAchievementsUI();
    }

    /// 싱글플레이 99번 패배
    public void SubmitAchievementSingleplay(){
        if (GooglePlayConnection.state != GPConnectionState.STATE_CONNECTED)
        {
			return;
        }
        // Each call adds one step to an incremental achievement whose running total is kept by
        // Google Play.
        GooglePlayManager.instance.IncrementAchievement(this.achievementSingleplay100Name, 1);
	}

    /// 아이템 사용(깔판) 10회 업적
    public void SubmitAchievementItemUseFill()
    {
        if (GooglePlayConnection.state != GPConnectionState.STATE_CONNECTED)
        {
            return;
        }
        GooglePlayManager.instance.IncrementAchievement(this.achievementItemUseFill10Name, 1);
    }

    /// 아이템 사용(얼리기) 10회 업적
    public void SubmitAchievementItemUseIce()
    {
        if (GooglePlayConnection.state != GPConnectionState.STATE_CONNECTED)
        {
            return;
        }
        GooglePlayManager.instance.IncrementAchievement(this.achievementItemUseIce10Name, 1);
    }

    /// 아이템 사용 100회 업적
    public void SubmitAchievementItemStep(DMBlockItemType itemType)
    {
        if (GooglePlayConnection.state != GPConnectionState.STATE_CONNECTED)
        {
            return;
        }

        // Item types other than Chip and Path add no step.
        switch (itemType)
        {
            case DMBlockItemType.Chip:
                GooglePlayManager.instance.IncrementAchievement(this.achievementItemStepChip100Name, 1);
                break;
            case DMBlockItemType.Path:
                GooglePlayManager.instance.IncrementAchievement(this.achievementItemStepPath100Name, 1);
                break;
        };
    }
	#endregion
}
