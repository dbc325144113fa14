/*
 * Covers launch, stepping, the end of a run by falling or by capture, the chaser, and the items
 * picked up from blocks, each on a fresh Game. Game.Step taps toward the next row's path block, so
 * a run only ends through a deliberate left tap off the path or by standing still. Results are
 * read from labels, from the output lines and from the static Instance objects.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayTests
{
    [Fact]
    public void LaunchShowsLoadingThenHomeWithTutorialFirst()
    {
        using var game = new Game();
        game.Wait(0.5f);
        Assert.Equal("Loading...", game.Label("Loading/Loading"));
        game.Wait(3f);
        Assert.Null(game.Label("Loading/Loading"));
        Assert.True(DMUITutorialHomePanel.Instance.isShown);
        // On first launch the score is 0, there are 50 chips, and each item count is one of three.
        Assert.Equal("0", game.Label("Top/My Info/Score Num"));
        Assert.Equal("50", game.Label("Home/Chip Info Container/Pivot/Info/Amount"));
        Assert.Equal("1 / 3", game.Label("Items/Item Ice Btn/Amount"));
        Assert.Equal("1 / 3", game.Label("Items/Item Fill Btn/Amount"));
        Vector3 heroAt = DMHomeHero.Instance.transform.localPosition;
        game.Wait(2f);
        Assert.Contains("music: The Path of the Goblin King", game.NewOutput());
        Assert.NotEqual(heroAt, DMHomeHero.Instance.transform.localPosition);
        var stops = new System.Collections.Generic.List<float>();
        bool looking = false;
        // Samples every half second for up to 60 seconds. It records the hero's x whenever the
        // sprite switches to a look sprite, and stops after four such stops.
        for (int i = 0; i < 120 && stops.Count < 4; i++)
        {
            game.Wait(0.5f);
            bool look = System.Array.IndexOf(DMRenderManager.Instance.arrHeroLookSprite, DMHomeHero.Instance.GetComponent<SpriteRenderer>().sprite) >= 0;
            if (look && !looking) stops.Add(DMHomeHero.Instance.transform.localPosition.x);
            looking = look;
        }
        Assert.Equal(4, stops.Count);
        // A negative product means two stops in a row lie on opposite sides of x = 0.
        for (int i = 1; i < stops.Count; i++) Assert.True(stops[i] * stops[i - 1] < 0, "each walk crosses the centre");
        var copy = new GameObject("Home Copy");
        copy.AddComponent<DMHomeContainer>();
        // Unity's overloaded == reports the destroyed second container as null.
        Assert.True(copy == null, "a second scenery container destroys itself");

        // Closing the tutorial doesn't stop it reopening on the next launch; only playing a run
        // does.
        game.Click("Tutorial/Close Btn");
        game.Restart();
        game.Wait(3.5f);
        Assert.True(DMUITutorialHomePanel.Instance.isShown, "the tutorial opens until a first run is played");
    }

    [Fact]
    public void RunCountsStepsAndScrollsTheBoard()
    {
        using var game = new Game().Home();
        game.Play();
        string before = Session.Board();
        // Each step adds one to the score, plays one footstep sound and scrolls the board.
        for (int i = 0; i < 5; i++) game.Step();
        Assert.Equal("5", game.Label("Top/My Info/Score Num"));
        Assert.Equal(5, DMDataManager.Instance.GetCurrScoreNum());
        Assert.NotEqual(before, Session.Board());
        Assert.Equal(5, game.NewOutput().Count(l => l.StartsWith("sound: FOOTSTEP")));
    }
}

public class RunEndTests
{
    [Fact]
    public void FallEndsTheRunAndCloseGoesHomeWithBestScore()
    {
        using var game = new Game().Home();
        game.Play();
        for (int i = 0; i < 3; i++) game.Step();
        while (DMGameManager.Instance.gameMode == DMGameMode.Play) game.Click("Tap Left Btn");
        Assert.Contains("sound: DM_fall_girl_scream", game.NewOutput());
        string score = DMDataManager.Instance.GetCurrScoreNum().ToString();
        game.Wait(3f);
        Assert.Equal(DMGameMode.Result, DMGameManager.Instance.gameMode);
        Assert.Equal(score, game.Label("Result/Process Container/Score Value"));
        // These three steps earn no prize, so the home chip amount stays at the launch 50.
        Assert.Equal("0", game.Label("Result/Prize Container/Amount"));
        game.CloseResult();
        Assert.Equal(DMGameMode.Home, DMGameManager.Instance.gameMode);
        Assert.Equal("Best", game.Label("Top/My Info/Score Type"));
        Assert.Equal(score, game.Label("Top/My Info/Score Num"));
        Assert.Equal("50", game.Label("Home/Chip Info Container/Pivot/Info/Amount"));
    }

    [Fact]
    public void ChaserCatchesAHeroWhoStandsStill()
    {
        using var game = new Game().Home();
        game.Play();
        // Standing still for 30 seconds lets the chaser reach the hero. The catch ends the run and
        // submits a score of 0.
        game.Wait(30f);
        Assert.True(DMPlayHero.Instance.isCatched);
        Assert.Contains("sound: Event13", game.NewOutput());
        Assert.Equal(DMGameMode.Result, DMGameManager.Instance.gameMode);
        Assert.Contains("play games: score 0 submitted to leaderboard_best_score", game.Session.Output);
    }
}

public class ChaserTests
{
    [Fact]
    public void ChaserAppearsAfterTenSecondsAndEachStepPushesItBack()
    {
        using var game = new Game().Home();
        game.Play();
        // At 8 seconds the chaser is still hidden, and by 11 seconds it is chasing.
        game.Wait(8f);
        Assert.False(DMChaser.Instance.GetComponent<SpriteRenderer>().enabled);
        game.Wait(3f);
        Assert.True(DMChaser.Instance.isChasing);
        Assert.Contains("sound: Button 5", game.NewOutput());
        float y = DMChaser.Instance.GetPosY();
        game.Wait(2f);
        float closer = DMChaser.Instance.GetPosY();
        // A rising y means the chaser is closing in, and one step pushes it back down.
        Assert.True(closer > y);
        game.Step();
        Assert.True(DMChaser.Instance.GetPosY() < closer);
    }
}

public class BlockItemTests
{
    [Fact]
    public void PathItemTintsThePathAndChipItemAddsTenChips()
    {
        using var game = new Game().Home();
        game.Play();
        bool path = false, chip = false;
        // Steps up to 300 times until both item kinds have been picked up, each recognised by its
        // sound.
        for (int i = 0; i < 300 && !(path && chip); i++)
        {
            game.Step();
            string[] lines = game.NewOutput();
            if (lines.Contains("sound: MAGIC SPELL Distinct Thrust Bright Pad Subtle (stereo)"))
            {
                path = true;
                // Taking the path item marks path blocks with '*' on the board.
                Assert.Contains('*', Session.Board());
            }
            if (lines.Contains("sound: Coin 2"))
            {
                chip = true;
                // A chip pickup shows as 10 in the run's reward.
                Assert.Equal(10, DMDataManager.Instance.GetResultRewardAmountWithoutVideoShare());
            }
        }
        Assert.True(path && chip);

        int reward = DMDataManager.Instance.GetResultRewardAmountWithoutVideoShare();
        game.FallToResult();
        Assert.Equal(reward.ToString(), game.Label("Result/Prize Container/Amount"));
        game.CloseResult();
        // Closing the result adds the reward to the 50 launch chips.
        Assert.Equal((50 + reward).ToString(), game.Label("Home/Chip Info Container/Pivot/Info/Amount"));
    }
}
