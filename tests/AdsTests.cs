/*
 * Drives the game through Game and checks the ad, rate and share lines it writes to the session
 * output. QuickRun plays one run and returns home, and FullScreenAds counts the full-screen ad
 * lines in the output since the last read. AdComesAfter builds on both to check a delay rule: no
 * ad after the first wait, then exactly one after the second. The purchase switches on
 * AndroidInAppPurchaseManager are static, so Dispose resets them after every test.
 */
using System;
using System.Linq;
using Xunit;

public class AdsTests : IDisposable
{
    /// <summary>
    /// xUnit calls this after each test. Without it, a paid purchase or a held store account would
    /// carry into the next test's launch and change its ad delay.
    /// </summary>
    public void Dispose()
    {
        AndroidInAppPurchaseManager.payForPurchases = false;
        AndroidInAppPurchaseManager.ClearStoreAccount();
    }

    /// <summary>
    /// Starts a run, taps left until the hero falls, then closes the result panel. Any full-screen
    /// ad that is due is written by the time this returns home, so callers read the output after
    /// it.
    /// </summary>
    static void QuickRun(Game game)
    {
        game.Play();
        game.FallToResult();
        game.CloseResult();
    }
    /// <summary>No full-screen ad on coming home after quiet seconds; one after more seconds on top.</summary>
    static void AdComesAfter(Game game, float quiet, float more)
    {
        game.Wait(quiet);
        QuickRun(game);
        // NewOutput returns only the lines since its last call, so this count covers the quiet
        // wait and this run alone.
        Assert.Equal(0, FullScreenAds(game));
        game.Wait(more);
        QuickRun(game);
        Assert.Equal(1, FullScreenAds(game));
    }
    static int FullScreenAds(Game game)
    {
        // Only these three lines count as full-screen ads. Banner lines and rewarded-video lines
        // are left out.
        return game.NewOutput().Count(l => l == "ad: chartboost interstitial" || l == "ad: chartboost more apps" || l == "ad: admob interstitial");
    }

    [Fact]
    public void VideosFromTheFreeChipButtonAndTheShopGiveSeventyChips()
    {
        using var game = new Game().Home();
        game.Click("Free Chip Btn");
        Assert.Contains("ad: chartboost rewarded video", game.NewOutput());
        // The launch amount is 50 chips, so the video adds 70 (50 + 70 = 120).
        Assert.Equal(120, DMDataManager.Instance.GetCurrentChipAmountNum());
        game.Click("Chip Info Container");
        game.Wait(0.5f);
        game.Click("Shop/Close Btn");
        game.Wait(0.5f);
        Assert.Equal("120", game.Label("Home/Chip Info Container/Pivot/Info/Amount"));
        game.Wait(4f);
        game.Click("Chip Info Container");
        game.Wait(0.5f);
        // This shop item plays a video instead of taking payment: 120 + 70 = 190, and no alert
        // opens.
        game.Click("Shop Item#4/Price Btn");
        Assert.Equal(190, DMDataManager.Instance.GetCurrentChipAmountNum());
        Assert.False(DMUIAlertPanel.Instance.isShown);
    }

    [Fact]
    public void AFullScreenAdComesHomeOnlyAfterTheDelay()
    {
        using var game = new Game().Home();
        game.Play();
        game.FallToResult();
        // The smart banner shows only while the result panel is up and is hidden once home.
        Assert.Contains("ad: banner SMART_BANNER shown at LowerCenter", game.NewOutput());
        game.CloseResult();
        string[] home = game.NewOutput();
        Assert.Contains("ad: banner SMART_BANNER hidden", home);
        // The first return home after launch brings no full-screen ad.
        Assert.DoesNotContain(home, l => l.Contains("interstitial") || l.Contains("more apps"));
        AdComesAfter(game, 150f, 30f);
        // Right after an ad, a further 100 seconds brings none, so the delay counts again from
        // that ad.
        game.Wait(100f);
        QuickRun(game);
        Assert.Equal(0, FullScreenAds(game));
    }

    [Fact]
    public void AfterFiftyPlaysTheDelayIsFourMinutes()
    {
        using var game = new Game().Home();
        // 51 runs take the play count past fifty. The restart reloads that count so the longer
        // delay applies from launch.
        for (int i = 0; i < 51; i++) QuickRun(game);
        game.Restart();
        game.Home();
        AdComesAfter(game, 200f, 40f);
    }

    [Fact]
    public void AfterAPurchaseTheDelayIsFiveMinutesAndRemoveAdsEndsThem()
    {
        using var game = new Game().Home();
        // With payForPurchases set, the simulated store completes the chip purchase and the player
        // counts as a buyer.
        AndroidInAppPurchaseManager.payForPurchases = true;
        game.Click("IAP Chip Btn");
        game.Restart();
        game.Home();
        // 200 seconds brings no ad and 300 seconds brings one.
        AdComesAfter(game, 200f, 100f);

        game.Click("Chip Info Container");
        game.Wait(0.5f);
        game.Click("Buy Btn");
        game.Click("Shop/Close Btn");
        game.Wait(400f);
        QuickRun(game);
        // Straight after buying ad removal, before any restart, no interstitial or smart banner
        // appears.
        Assert.DoesNotContain(game.NewOutput(), l => l.Contains("interstitial") || l.StartsWith("ad: banner SMART_BANNER"));
        game.Restart();
        game.Home();
        game.Wait(400f);
        QuickRun(game);
        // After a relaunch, no ad line of any kind is written.
        Assert.DoesNotContain(game.NewOutput(), l => l.StartsWith("ad: "));
    }

    [Fact]
    public void ExitPromptShowsTheExitAdAndCancelHidesIt()
    {
        using var game = new Game().Home();
        game.Session.Back();
        game.Wait(0.5f);
        Assert.Contains("ad: banner MEDIUM_RECTANGLE shown at MiddleCenter", game.NewOutput());
        game.Click("Exit/Cancel Btn");
        Assert.Contains("ad: banner MEDIUM_RECTANGLE hidden", game.NewOutput());
        Assert.False(DMUIExitPanel.Instance.isShown);
    }

    [Fact]
    public void AfterTenLaunchesAGoodRunBringsTheRatePrompt()
    {
        using var game = new Game().Home();
        QuickRun(game);
        Assert.DoesNotContain(game.NewOutput(), l => l.StartsWith("url: "));
        // Nine restarts plus the first launch make ten launches.
        for (int i = 0; i < 9; i++)
        {
            game.Restart();
            game.Wait(0.1f);
        }
        game.Home();
        game.Play();
        // Twenty steps along the path score points, unlike QuickRun's immediate fall, which
        // brought no prompt above.
        for (int i = 0; i < 20; i++) game.Step();
        game.FallToResult();
        game.Click("Result/Btn Container/Close Btn");
        Assert.Contains("url: market://details?id=" + DMGameManager.ThisAppBundleID, game.NewOutput());
        Assert.True(DMDataManager.Instance.DidAttemptToRate());
    }

    [Fact]
    public void RateOpensTheStorePageAndShareTakesItsPlace()
    {
        using var game = new Game().Home();
        game.Click("Menu/Rate Btn");
        Assert.Contains("url: market://details?id=" + DMGameManager.ThisAppBundleID, game.NewOutput());
        // Session.Click returns an error text instead of null when nothing is clickable at the
        // path, so the share button is absent before a rate attempt.
        Assert.Equal("nothing to click at Menu/Share Btn", game.Session.Click("Menu/Share Btn"));
        game.Restart();
        game.Home();
        // After a relaunch the rate button is gone and share takes its place.
        Assert.Equal("nothing to click at Menu/Rate Btn", game.Session.Click("Menu/Rate Btn"));
        game.Click("Menu/Share Btn");
        Assert.Contains(game.NewOutput(), l => l.StartsWith("share: "));
    }
}
