/*
 * Checks the Ice and Fill items: buying them at home with chips up to a cap of three, and using
 * them in a run. Results are read from labels and from DMDataManager.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ItemTests
{
    [Fact]
    public void HomeItemsCostFiftyChipsUpToThree()
    {
        using var game = new Game().Home();
        // The launch gives 50 chips and one of each item, so one purchase costs all 50.
        game.Click("Item Ice Btn/Background");
        Assert.Equal("2 / 3", game.Label("Items/Item Ice Btn/Amount"));
        Assert.Equal(0, DMDataManager.Instance.GetCurrentChipAmountNum());

        game.Click("Item Fill Btn/Background");
        Assert.Equal("1 / 3", game.Label("Items/Item Fill Btn/Amount"));
        // With no chips left the count stays at 1 and an alert opens, which is gone 4 seconds
        // later.
        Assert.Equal("Not enough chips.", game.Label("Alert/Contents Label"));
        game.Wait(4f);
        Assert.Null(game.Label("Alert/Contents Label"));

        DMDataManager.Instance.AddChipAmount(100);
        // Of two buys with 100 chips, the first brings ice to 3 for 50 and the second is refused
        // at the cap, leaving 50.
        game.Click("Item Ice Btn/Background");
        game.Click("Item Ice Btn/Background");
        Assert.Equal("3 / 3", game.Label("Items/Item Ice Btn/Amount"));
        Assert.Equal("You already hold the most items you can.", game.Label("Alert/Contents Label"));
        Assert.Equal(50, DMDataManager.Instance.GetCurrentChipAmountNum());
    }

    [Fact]
    public void IceFreezesOnlyAChasingChaserAndFillFillsTheHoles()
    {
        using var game = new Game().Home();
        game.Play();
        // Used before the chaser appears, ice plays a sound but the count stays at 1.
        game.Click("Item Ice Btn/Background");
        Assert.Contains("sound: Buttons_04", game.NewOutput());
        Assert.Equal(1, DMDataManager.Instance.GetItemCount(DMItemType.Ice));

        // After 10 seconds the chaser is chasing, so ice is now spent.
        game.Wait(10f);
        for (int i = 0; i < 8; i++) game.Step();
        game.Click("Item Ice Btn/Background");
        Assert.Equal(0, DMDataManager.Instance.GetItemCount(DMItemType.Ice));
        Assert.Equal("0 / 3", game.Label("Items/Item Ice Btn/Amount"));
        // The frozen chaser holds its position for 4 seconds and moves again by 6 seconds.
        float frozenAt = DMChaser.Instance.GetPosY();
        game.Wait(4f);
        Assert.Equal(frozenAt, DMChaser.Instance.GetPosY());
        game.Wait(2f);
        Assert.True(DMChaser.Instance.GetPosY() > frozenAt);

        // Board rows show holes as '.'. The first nine rows have one before Fill and none after.
        Assert.Contains('.', Session.Board().Split('\n').Take(9).SelectMany(r => r));
        game.Click("Item Fill Btn/Background");
        Assert.DoesNotContain('.', Session.Board().Split('\n').Take(9).SelectMany(r => r));
        Assert.Equal(0, DMDataManager.Instance.GetItemCount(DMItemType.Fill));
    }
}
