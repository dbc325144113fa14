/*
 * Checks that progress survives a restart. It also checks that a save edited on disk, a save from
 * another device, or a value altered in memory raises the "Warning!!!" alert and resets to launch
 * values. EarnAndSpend builds the state each test relies on: video chips, one ice purchase, a rate
 * attempt and a twelve-step run that ends in a fall.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class SaveTests
{
    static void EarnAndSpend(Game game)
    {
        game.Click("Free Chip Btn");
        // The wait lets the video finish before the ice purchase.
        game.Wait(4f);
        game.Click("Item Ice Btn/Background");
        game.Click("Menu/Rate Btn");
        game.Play();
        for (int i = 0; i < 12; i++) game.Step();
        game.FallToResult();
        game.CloseResult();
    }

    [Fact]
    public void ChipsBestScoreItemsAndCountersSurviveARestart()
    {
        using var game = new Game().Home();
        EarnAndSpend(game);
        string best = game.Label("Top/My Info/Score Num");
        game.Wait(30f);
        game.Restart();
        game.Wait(3f);
        Assert.False(DMUITutorialHomePanel.Instance.isShown);
        // Chips are 50 + 70 from the video − 50 for ice = 70, and ice is 1 + 1 = 2.
        Assert.Equal("70", game.Label("Home/Chip Info Container/Pivot/Info/Amount"));
        Assert.Equal(best, game.Label("Top/My Info/Score Num"));
        Assert.Equal("2 / 3", game.Label("Items/Item Ice Btn/Amount"));
        Assert.True(DMDataManager.Instance.DidAttemptToRate());
        Assert.Equal(1, DMDataManager.Instance.GetPlayingCountAllMode());
        Assert.False(DMUIAlertPanel.Instance.isShown);
    }

    [Fact]
    public void AChangedSaveIsWipedWithTheCheatAlert()
    {
        using var game = new Game().Home();
        EarnAndSpend(game);
        // Quitting first ensures the prefs file holds the saved values before it is edited.
        game.Session.Quit();
        string prefs = Path.Combine(game.Data, "PlayerPrefs.txt");
        string[] lines = File.ReadAllLines(prefs);
        // Takes the first line starting with s|o. and swaps its fifth character from the end
        // between A and B.
        int obscured = System.Array.FindIndex(lines, l => l.StartsWith("s|o."));
        char[] value = lines[obscured].ToCharArray();
        value[value.Length - 5] = value[value.Length - 5] == 'A' ? 'B' : 'A';
        lines[obscured] = new string(value);
        File.WriteAllLines(prefs, lines);

        // The first relaunch shows the alert, and the next one starts from launch values.
        game.Restart();
        game.Wait(1f);
        Assert.Equal("Warning!!!", game.Label("Alert/Title Label"));
        game.Restart();
        game.Wait(3f);
        Assert.Equal("50", game.Label("Home/Chip Info Container/Pivot/Info/Amount"));
        Assert.Equal("0", game.Label("Top/My Info/Score Num"));
        Assert.Equal("1 / 3", game.Label("Items/Item Ice Btn/Amount"));
    }

    [Fact]
    public void AnotherDevicesSaveIsRefusedWithTheCheatAlert()
    {
        string device = SystemInfo.deviceUniqueIdentifier;
        try
        {
            using var game = new Game().Home();
            EarnAndSpend(game);
            // SystemInfo.deviceUniqueIdentifier is static, so the finally block restores it for
            // later tests.
            SystemInfo.deviceUniqueIdentifier = "another device";
            game.Restart();
            game.Wait(3f);
            Assert.Equal("Warning!!!", game.Label("Alert/Title Label"));
            Assert.Equal("50", game.Label("Home/Chip Info Container/Pivot/Info/Amount"));
            Assert.Equal("0", game.Label("Top/My Info/Score Num"));
            Assert.Equal("1 / 3", game.Label("Items/Item Ice Btn/Amount"));
        }
        finally { SystemInfo.deviceUniqueIdentifier = device; }
    }

    [Fact]
    public void AlteredMemoryIsCaughtWithTheCheatAlert()
    {
        using var game = new Game().Home();
        EarnAndSpend(game);
        // Reflection writes 99999 straight into the hidden field of the obscured best score. After
        // one step the alert shows and chips are back at 50.
        FieldInfo field = typeof(DMDataManager).GetField("bestScoreObscured", BindingFlags.Instance | BindingFlags.NonPublic);
        object best = field.GetValue(DMDataManager.Instance);
        best.GetType().GetField("hiddenValue", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(best, 99999);
        field.SetValue(DMDataManager.Instance, best);
        game.Play();
        game.Step();
        game.Wait(0.5f);
        Assert.Equal("Warning!!!", game.Label("Alert/Title Label"));
        Assert.Equal(50, DMDataManager.Instance.GetCurrentChipAmountNum());
    }
}
