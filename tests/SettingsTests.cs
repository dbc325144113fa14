/*
 * Tests how the game's settings and art behave, driving it through the Game harness (Home, Play,
 * Step, Wait, Label, Session.Frame). The settings tests check that labels follow the UI culture.
 * They also check that the processor count picks a quality level, which sets the Foreground
 * particle rate and how long the loading label stays. Both tests change process-wide values,
 * CurrentUICulture and SystemInfo.processorCount, and put them back in finally blocks. The art
 * tests play long runs and collect the block themes and sky-figure sort orders seen, and check
 * that each sky figure enters the camera rectangle before its sprite clears.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using Xunit;

public class SettingsTests
{
    [Theory]
    [InlineData("ko-KR", "최고", "무료 칩")]
    [InlineData("ja-JP", "ベスト", "無料チップ")]
    [InlineData("en-US", "Best", "Free chips")]
    public void TextsFollowTheSystemLanguage(string culture, string best, string freeChips)
    {
        // Saved so the finally block can restore it; otherwise later tests in the process would
        // run under the changed culture.
        CultureInfo before = CultureInfo.CurrentUICulture;
        // The culture is changed before the Game is built, and this test depends on that order.
        CultureInfo.CurrentUICulture = new CultureInfo(culture);
        try
        {
            using var game = new Game().Home();
            Assert.Equal(best, game.Label("Top/My Info/Score Type"));
            Assert.Equal(freeChips, game.Label("Items/Free Chip Btn/Title"));
        }
        finally { CultureInfo.CurrentUICulture = before; }
    }

    [Fact]
    public void QualityFromTheMachineSetsParticlesAndLoadingDelay()
    {
        // Saved so the finally block restores the real core count even if an assertion throws
        // midway.
        int cores = SystemInfo.processorCount;
        try
        {
            // One core is expected to give Lowest quality, a Foreground rate of 5, and a loading
            // label still present at 1.5s but gone by 2.5s.
            SystemInfo.processorCount = 1;
            using (var game = new Game())
            {
                Assert.Equal(DMGameQuality.Lowest, DMQualityManager.Instance.gameQuality);
                game.Wait(1.5f);
                Assert.Equal(5f, Foreground().emissionRate);
                Assert.NotNull(game.Label("Loading/Loading"));
                game.Wait(1f);
                Assert.Null(game.Label("Loading/Loading"));
            }
            // Eight cores is expected to give Low quality, a rate of 10, and no loading label
            // already at 1.5s.
            SystemInfo.processorCount = 8;
            using (var game = new Game())
            {
                Assert.Equal(DMGameQuality.Low, DMQualityManager.Instance.gameQuality);
                game.Wait(1.5f);
                Assert.Equal(10f, Foreground().emissionRate);
                Assert.Null(game.Label("Loading/Loading"));
            }
        }
        finally { SystemInfo.processorCount = cores; }
    }

    /// <summary>
    /// Takes the first scene object named "Foreground"; Enumerable.First throws if there is none.
    /// </summary>
    static ParticleSystem Foreground() { return System.Linq.Enumerable.First(Engine.SceneObjects(), g => g.name == "Foreground").GetComponent<ParticleSystem>(); }
}

public class ArtTests
{
    [Fact]
    public void ALongRunFindsEverySpriteInEveryThemeAndSkyFiguresOnBothLayers()
    {
        using var game = new Game().Home();
        game.Play();
        var themes = new HashSet<DMBlockThemeType>();
        var layers = new HashSet<int>();
        // Capped at 400 steps and stops early once the game leaves Play mode, for example after
        // the hero dies.
        for (int i = 0; i < 400 && DMGameManager.Instance.gameMode == DMGameMode.Play; i++)
        {
            game.Step();
            game.Wait(0.1f);
            // Samples the theme of the path block at the hero's row after every step.
            themes.Add(DMPlayBlockContainer.Instance.GetPathBlockObj(DMGameManager.HeroPosYBlockCount).GetBlockInfo().themeType);
            foreach (DMPlayNPCSkyObj sky in DMPlayNPCSkyContainer.Instance.GetComponentsInChildren<DMPlayNPCSkyObj>())
                if (sky.GetComponent<SpriteRenderer>().sprite != null) layers.Add(sky.GetComponent<SpriteRenderer>().sortingOrder);
        }
        // The run must pass through five distinct themes.
        Assert.Equal(5, themes.Count);
        Assert.Contains(1, layers);
        Assert.Contains(39, layers);
    }

    [Fact]
    public void SkyFiguresCrossTheViewBeforeTheyFade()
    {
        using var game = new Game().Home();
        game.Play();
        var shown = new HashSet<DMPlayNPCSkyObj>();
        var entered = new HashSet<DMPlayNPCSkyObj>();
        for (int i = 0; i < 9 * 60; i++)
        {
            game.Session.Frame();
            foreach (DMPlayNPCSkyObj sky in DMPlayNPCSkyContainer.Instance.GetComponentsInChildren<DMPlayNPCSkyObj>())
            {
                Vector3 at = sky.gameObject.transform.localPosition;
                if (sky.GetComponent<SpriteRenderer>().sprite == null)
                {
                    // A cleared sprite counts as faded. A figure that was shown must also have
                    // entered the view, and removing it from both sets lets a reused object be
                    // checked again when it next appears.
                    if (shown.Remove(sky)) Assert.True(entered.Remove(sky), "a sky figure faded before it crossed the view");
                }
                else
                {
                    shown.Add(sky);
                    // Inside the view means |x| < half width and |y| < half height of the main
                    // camera, measured from the local origin.
                    if (Mathf.Abs(at.x) < DMGameManager.MainCamOrthoHalfWidth && Mathf.Abs(at.y) < DMGameManager.MainCamOrthoHalfHeight) entered.Add(sky);
                }
            }
        }
        Assert.NotEmpty(entered);
    }
}
