/*
 * Covers the pause, exit, tutorial and credits panels, and the back key. Back closes whichever
 * panel is on top, or opens the exit prompt at home when none is open. Every test starts a fresh
 * Game, and panel state is read from each panel's static Instance.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PanelTests
{
    [Fact]
    public void PauseStopsTimeUntilCancelAndHomeEndsTheRun()
    {
        using var game = new Game().Home();
        game.Play();
        game.Session.Back();
        game.Wait(0.5f);
        Assert.Equal("Pause", game.Label("Pause/Pause"));
        // Pause sets Unity's Time.timeScale to 0. Cancel restores 1, and the run stays in play
        // mode.
        Assert.Equal(0f, Time.timeScale);
        game.Click("Pause/Cancel Btn");
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(DMGameMode.Play, DMGameManager.Instance.gameMode);

        // Sending the app to the background and back opens the pause panel on its own.
        game.Session.Pause();
        game.Session.Resume();
        game.Wait(0.5f);
        Assert.True(DMUIPausePanel.Instance.isShown);
        game.Click("Pause/Home Btn");
        game.Wait(1f);
        Assert.Equal(DMGameMode.Home, DMGameManager.Instance.gameMode);
        Assert.Null(game.Label("Pause/Pause"));
    }

    [Fact]
    public void BackKeyClosesTheTopPanelOrAsksToExit()
    {
        // Home() isn't called here because the tutorial shows on first launch and back must close
        // it.
        using var game = new Game();
        game.Wait(3f);
        Assert.True(DMUITutorialHomePanel.Instance.isShown);
        game.Session.Back();
        Assert.False(DMUITutorialHomePanel.Instance.isShown);
        game.Wait(0.5f);

        game.Click("Credit Btn");
        game.Session.Back();
        Assert.False(DMUICreditContainer.Instance.isShown);
        game.Wait(0.5f);

        // The first Fill buy spends all 50 chips, so the second raises the alert.
        game.Click("Item Fill Btn/Background");
        game.Click("Item Fill Btn/Background");
        Assert.True(DMUIAlertPanel.Instance.isShown);
        game.Session.Back();
        Assert.False(DMUIAlertPanel.Instance.isShown);
        game.Wait(1f);

        // At home with no panel open, back opens the exit prompt. A second back closes it and
        // hides its banner.
        game.Session.Back();
        Assert.True(DMUIExitPanel.Instance.isShown);
        Assert.Contains("ad: banner MEDIUM_RECTANGLE shown at MiddleCenter", game.NewOutput());
        game.Session.Back();
        Assert.False(DMUIExitPanel.Instance.isShown);
        Assert.Contains("ad: banner MEDIUM_RECTANGLE hidden", game.NewOutput());

        // Back reopens the prompt, and its exit button ends the session.
        game.Session.Back();
        game.Wait(0.5f);
        game.Click("Exit/Exit Btn");
        Assert.True(game.Session.Ended);
    }

    [Fact]
    public void TutorialButtonReopensItAndCloseHidesIt()
    {
        using var game = new Game().Home();
        game.Click("Tuto Btn");
        game.Wait(0.5f);
        Assert.NotNull(game.Label("Tutorial/Play Type Scroll View/Grid/Single Play/Main Desc"));
        game.Click("Tutorial/Close Btn");
        game.Wait(0.5f);
        Assert.Null(game.Label("Tutorial/Play Type Scroll View/Grid/Single Play/Main Desc"));
    }

    [Fact]
    public void CreditsOpenEveryLinkAndClose()
    {
        using var game = new Game().Home();
        game.Click("Credit Btn");
        game.Wait(0.5f);
        Assert.Equal("Our games", game.Label("Credit/Scroll View/Games/Our Games"));
        // Each link writes a url line in click order, followed by a store page for each house ad
        // item.
        foreach (string link in new[] { "ZALNOVEX URL Btn", "ZALNOVEX FB Btn", "ZALNOVEX TW Btn", "Sont Title", "License" })
            game.Click(link);
        foreach (var item in DMUICreditContainer.Instance.GetComponentsInChildren<DMUICreditHouseADItem>())
            Assert.Null(game.Session.Click(Session.PathOf(item.gameObject)));
        string[] urls = game.NewOutput().Where(l => l.StartsWith("url: ")).ToArray();
        Assert.Equal(new[] { "url: http://www.gamestudio.example", "url: http://bit.ly/gamestudiofb", "url: https://twitter.com/gamestudio",
            "url: http://www.incompetech.com", "url: http://creativecommons.org/licenses/by/3.0/",
            "url: market://details?id=com.gamestudio.games.daebark00", "url: market://details?id=com.gamestudio.games.stepbystep",
            "url: market://details?id=com.gamestudio.games.runnerrunpro", "url: market://details?id=com.gamestudio.games.blocking" }, urls);
        // Adding a second container destroys its object. Unity's overloaded == then reports the
        // destroyed object as null.
        var copy = new GameObject("Credit Copy");
        copy.AddComponent<DMUICreditContainer>();
        Assert.True(copy == null, "a second credits container destroys itself");
        game.Click("Credit/Close Btn");
        game.Wait(0.5f);
        Assert.Null(game.Label("Credit/Scroll View/Games/Our Games"));
        // Closing credits leaves the home play button labelled again.
        Assert.Equal("Play", game.Label("Home/Play Btn Scroll View/Grid/SinglePlay Btn/Title"));
    }
}
