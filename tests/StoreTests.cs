/*
 * Tests the in-app shop against the Android purchase manager. The payForPurchases flag decides
 * whether the store accepts a payment. xUnit builds a new instance for each test and calls Dispose
 * after it, which resets the flag and clears the store account. Within one test the store account
 * outlives a Game, so a purchase made in one game can be restored in the next.
 */
using System;
using System.Linq;
using Xunit;

public class StoreTests : IDisposable
{
    public void Dispose()
    {
        AndroidInAppPurchaseManager.payForPurchases = false;
        AndroidInAppPurchaseManager.ClearStoreAccount();
    }

    /// <summary>
    /// Returns the game with the shop opened after a 0.5s wait; the caller owns it and disposes it.
    /// </summary>
    static Game ShopOpen()
    {
        var game = new Game().Home();
        game.Click("Chip Info Container");
        game.Wait(0.5f);
        return game;
    }

    [Fact]
    public void UnpaidPurchasesBuyNothing()
    {
        using var game = new Game().Home();
        game.Click("IAP Chip Btn");
        game.Click("Chip Info Container");
        game.Wait(0.5f);
        // One IAP Chip Btn, three price buttons and Buy Btn make five declined payments, matching
        // the count asserted below.
        for (int i = 1; i <= 3; i++) game.Click("Shop Item#" + i + "/Price Btn");
        game.Click("Buy Btn");
        Assert.Equal(5, game.NewOutput().Count(l => l == "store: payment declined"));
        // With every payment declined, the chips stay at the starting 50.
        Assert.Equal(50, DMDataManager.Instance.GetCurrentChipAmountNum());
        Assert.False(DMDataManager.Instance.BoughtRemoveAds());

        game.Click("Shop Item#5/Price Btn");
        Assert.Contains("sound: Buttons_04", game.NewOutput());
        game.Click("Shop/Close Btn");
        game.Wait(0.5f);
        Assert.Equal("Play", game.Label("Home/Play Btn Scroll View/Grid/SinglePlay Btn/Title"));
    }

    [Fact]
    public void PaidChipPacksAddTheirChips()
    {
        using var game = ShopOpen();
        AndroidInAppPurchaseManager.payForPurchases = true;
        game.Click("Shop Item#3/Price Btn");
        // Pack 3 adds 2000 to the starting 50 (2050), pack 2 adds 10000 (12050), and pack 1 adds
        // 20000 (32050).
        Assert.Equal(2050, DMDataManager.Instance.GetCurrentChipAmountNum());
        game.Click("Shop Item#2/Price Btn");
        Assert.Equal(12050, DMDataManager.Instance.GetCurrentChipAmountNum());
        game.Click("Shop Item#1/Price Btn");
        Assert.Equal(32050, DMDataManager.Instance.GetCurrentChipAmountNum());
    }

    [Fact]
    public void RemoveAdsBoughtLocksTheCardStopsAdsAndSurvivesARestart()
    {
        using var game = ShopOpen();
        AndroidInAppPurchaseManager.payForPurchases = true;
        game.Click("Buy Btn");
        Assert.True(DMDataManager.Instance.BoughtRemoveAds());
        Assert.Equal("Bought", game.Label("Shop/Scroll View/Shop Remove Ads Item/Buy Btn/Price"));
        // After Remove Ads is bought, the interstitial and banner managers have no instance.
        Assert.True(DMADInterstitialManager.Instance == null);
        Assert.True(DMADBannerManager.Instance == null);

        // The purchase must still be recorded after a restart, and the ad managers must stay
        // absent.
        game.Restart();
        game.Home();
        Assert.True(DMDataManager.Instance.BoughtRemoveAds());
        Assert.True(DMADInterstitialManager.Instance == null);
        game.Click("Chip Info Container");
        game.Wait(0.5f);
        Assert.Equal("Bought", game.Label("Shop/Scroll View/Shop Remove Ads Item/Buy Btn/Price"));
    }

    [Fact]
    public void RestoreGrantsRemoveAdsOnlyWhenTheStoreHoldsIt()
    {
        using (var game = ShopOpen())
        {
            // Restore with an empty store account grants nothing, and the interstitial ads remain.
            game.Click("Restore Btn");
            Assert.False(DMDataManager.Instance.BoughtRemoveAds());
            Assert.True(DMADInterstitialManager.Instance != null);
            AndroidInAppPurchaseManager.payForPurchases = true;
            // Buys Remove Ads into the store account. That account is only cleared in Dispose, so
            // it is still there for the second game.
            game.Click("Buy Btn");
        }
        using (var other = ShopOpen())
        {
            // The new game starts without Remove Ads, so only Restore can bring it back from the
            // store account.
            Assert.False(DMDataManager.Instance.BoughtRemoveAds());
            other.Click("Restore Btn");
            Assert.True(DMDataManager.Instance.BoughtRemoveAds());
            Assert.True(DMADInterstitialManager.Instance == null);
            Assert.Equal("Bought", other.Label("Shop/Scroll View/Shop Remove Ads Item/Buy Btn/Price"));
        }
    }
}
