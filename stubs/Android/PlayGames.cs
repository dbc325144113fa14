// Stand-in for the Android plug-in's Play games services, message dialog and share sheet. connect
// signs in a local player (this machine's user name, a blank icon) unless a test's own call sets
// cancelConnect; scores and achievement steps are kept for the session; pages, the message and the
// share sheet go to the engine's output.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public enum GPConnectionState { STATE_UNCONFIGURED, STATE_DISCONNECTED, STATE_CONNECTING, STATE_CONNECTED }
public enum GP_ConnectionResultCode { SUCCESS = 0, CANCELED = 13 }

public class GooglePlayConnectionResult
{
    public GP_ConnectionResultCode code;
    public bool IsSuccess { get { return code == GP_ConnectionResultCode.SUCCESS; } }
}

public class GooglePlayResult
{
    public bool isSuccess { get; internal set; }
}

public class GooglePlayerTemplate
{
    public string name { get; internal set; }
    public Texture2D icon { get; internal set; }
    public bool hasIconImage { get { return icon != null; } }
}

public class GooglePlayConnection
{
    static GooglePlayConnection current;
    public static GooglePlayConnection instance { get { return current ?? (current = new GooglePlayConnection()); } }
    public static GPConnectionState state { get; private set; } = GPConnectionState.STATE_DISCONNECTED;
    /// <summary>Only a test's own call sets this: the player then cancels the sign-in.</summary>
    public static bool cancelConnect;

    public static event Action<GooglePlayConnectionResult> ActionConnectionResultReceived;
    public static event Action ActionPlayerConnected;

    static GooglePlayConnection()
    {
        Engine.Quitting += () => { current = null; state = GPConnectionState.STATE_DISCONNECTED; ActionConnectionResultReceived = null; ActionPlayerConnected = null; GooglePlayManager.Reset(); };
    }

    /// <summary>
    /// Sign-in finishes inside this call. The state goes straight to connected, never through
    /// connecting, and both events are raised before connect returns, whereas the Play games
    /// sign-in reports its result later, after its own screens.
    /// </summary>
    public void connect()
    {
        if (cancelConnect)
        {
            Engine.Report("play games: sign-in cancelled");
            ActionConnectionResultReceived?.Invoke(new GooglePlayConnectionResult { code = GP_ConnectionResultCode.CANCELED });
            return;
        }
        state = GPConnectionState.STATE_CONNECTED;
        GooglePlayManager.instance.player = new GooglePlayerTemplate { name = Environment.UserName, icon = new Texture2D(96, 96) };
        Engine.Report("play games: signed in as " + Environment.UserName);
        ActionConnectionResultReceived?.Invoke(new GooglePlayConnectionResult { code = GP_ConnectionResultCode.SUCCESS });
        ActionPlayerConnected?.Invoke();
    }
}

public class GooglePlayManager
{
    static GooglePlayManager current;
    public static GooglePlayManager instance { get { return current ?? (current = new GooglePlayManager()); } }
    public static event Action<GooglePlayResult> ActionAchievementsLoaded;
    internal static void Reset() { current = null; ActionAchievementsLoaded = null; }

    readonly Dictionary<string, long> bestScores = new Dictionary<string, long>();
    readonly Dictionary<string, int> achievementSteps = new Dictionary<string, int>();
    public GooglePlayerTemplate player { get; internal set; }

    public void LoadLeaderBoards() { }
    public void LoadAchievements() { ActionAchievementsLoaded?.Invoke(new GooglePlayResult { isSuccess = true }); }

    public void SubmitScore(string leaderboardId, long score)
    {
        bestScores[leaderboardId] = Math.Max(score, bestScores.TryGetValue(leaderboardId, out long best) ? best : 0);
        Engine.Report("play games: score " + score + " submitted to " + leaderboardId);
    }
    public void ShowLeaderBoard(string leaderboardId)
    {
        Engine.Report("leaderboard: " + leaderboardId + " best " + (bestScores.TryGetValue(leaderboardId, out long best) ? best : 0) + " by " + player.name);
    }
    public void IncrementAchievement(string achievementId, int numsteps)
    {
        // Steps add up with no ceiling, so the count can pass the achievement's total; Play games
        // stops an incremental achievement at its total steps.
        achievementSteps[achievementId] = numsteps + (achievementSteps.TryGetValue(achievementId, out int steps) ? steps : 0);
        Engine.Report("play games: " + achievementId + " steps " + achievementSteps[achievementId]);
    }
    public void ShowAchievementsUI()
    {
        Engine.Report("achievements: " + (achievementSteps.Count == 0 ? "none yet" : string.Join(", ", achievementSteps.Select(a => a.Key + " " + a.Value))));
    }
}

public class AndroidMessage
{
    public static AndroidMessage Create(string title, string message)
    {
        Engine.Report("message: " + title + ": " + message);
        return new AndroidMessage();
    }
}

public static class AndroidSocialGate
{
    public static void StartShareIntent(string caption, string message, Texture2D texture, string packageNamePattern = "")
    {
        Engine.Report("share: " + caption + " | " + message.Replace("\n", " ") + " | image " + texture.width + "x" + texture.height);
    }
}
