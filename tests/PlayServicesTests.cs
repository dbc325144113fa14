/*
 * Runs against the simulated Play Games connection: sign-in under the local user name, a score
 * share, the leaderboard, achievements, and a cancelled sign-in. cancelConnect is static, so
 * Dispose clears it for the tests that follow.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayServicesTests : IDisposable
{
    public void Dispose() { GooglePlayConnection.cancelConnect = false; }

    [Fact]
    public void SignedInPlayerHasNameAndPhotoAndRunsReachLeaderboardAndAchievements()
    {
        using var game = new Game().Home();
        Assert.Equal(Environment.UserName, game.Label("Top/My Info/Name"));
        // Signing in saves the player's photo to the data folder as user.png.
        Assert.True(File.Exists(Path.Combine(game.Data, "user.png")));

        game.Play();
        // Waiting 10.5 seconds lets the chaser start, so the ice click spends an item instead of
        // keeping it.
        game.Wait(10.5f);
        game.Click("Item Ice Btn/Background");
        for (int i = 0; i < 60; i++) game.Step();
        game.Click("Item Fill Btn/Background");
        int score = DMDataManager.Instance.GetCurrScoreNum();
        game.FallToResult();
        game.Click("Result/Btn Container/Share Btn");
        // The shared text carries the final score and a screenshot at the 720x1280 size Game
        // launches with.
        Assert.Contains(game.NewOutput(), l => l.StartsWith("share: ") && l.Contains("I scored " + DMDataManager.Instance.GetCurrScoreNum() + " pts") && l.EndsWith("image 720x1280"));
        game.CloseResult();

        game.Click("Leaderboard Btn");
        Assert.Contains("leaderboard: leaderboard_best_score best " + DMDataManager.Instance.GetBestScoreNum() + " by " + Environment.UserName, game.NewOutput());
        game.Click("Achievement Btn");
        string achievements = game.NewOutput().Single(l => l.StartsWith("achievements: "));
        Assert.Contains("achievement_singleplay_100 1", achievements);
        Assert.Contains("achievement_item_use__ice_10 1", achievements);
        Assert.Contains("achievement_item_use__fill_10 1", achievements);
        // Which step item the run met depends on the board, so either name is accepted.
        Assert.Matches("achievement_item_step__(chip|path)_100 1", achievements);

        game.Restart();
        game.Wait(1f);
        // After a relaunch, the saved photo is loaded back as a texture 96 pixels wide.
        var photo = Engine.SceneObjects().First(g => Session.PathOf(g) == "Top/My Info/Photo").GetComponent<UITexture>();
        Assert.Equal(96, photo.mainTexture.width);
    }

    [Fact]
    public void CancelledSignInIsRememberedAndTheLeaderboardButtonTriesAgain()
    {
        GooglePlayConnection.cancelConnect = true;
        using var game = new Game().Home();
        // Once sign-in is cancelled, the next launch doesn't try again; only the leaderboard
        // button does.
        Assert.Contains("play games: sign-in cancelled", game.NewOutput());
        game.Restart();
        game.Home();
        Assert.DoesNotContain(game.NewOutput(), l => l.StartsWith("play games"));

        GooglePlayConnection.cancelConnect = false;
        game.Click("Leaderboard Btn");
        Assert.Contains("play games: signed in as " + Environment.UserName, game.NewOutput());
        // Once signed in, the same button opens the leaderboard.
        game.Click("Leaderboard Btn");
        Assert.Contains(game.NewOutput(), l => l.StartsWith("leaderboard: "));
    }
}
