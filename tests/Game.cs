using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One launch of the game in a fresh data folder, driven through the host as a player would; a
/// test quits it at the end so the next starts clean.
/// </summary>
public sealed class Game : IDisposable
{
    public readonly string Data;
    public Session Session { get; private set; }
    int outputSeen;

    public Game(string data = null, int seed = 7)
    {
        Data = data ?? Path.Combine(Path.GetTempPath(), "runner-tests", Guid.NewGuid().ToString("N"));
        Session = new Session(Data, 720, 1280, seed);
        Session.Launch();
    }

    /// <summary>Past the loading panel, with the first-launch tutorial closed.</summary>
    public Game Home()
    {
        Wait(3f);
        if (DMUITutorialHomePanel.Instance.isShown) Click("Tutorial/Close Btn");
        Wait(1f);
        return this;
    }

    public void Restart()
    {
        Session.Quit();
        Session = new Session(Data);
        outputSeen = 0;
        Session.Launch();
    }

    public void Wait(float seconds) { Session.Wait(seconds); }
    public void Click(string path) { Assert.Null(Session.Click(path)); }
    public string Show() { return Session.Show(); }
    public string Label(string path) { return Show().Split('\n').FirstOrDefault(l => l.StartsWith(path + ": "))?.Substring(path.Length + 2).TrimEnd(); }

    /// <summary>The output lines since the last call.</summary>
    public string[] NewOutput()
    {
        string[] lines = Session.Output.Skip(outputSeen).ToArray();
        outputSeen = Session.Output.Count;
        return lines;
    }

    public void Play()
    {
        Click("SinglePlay Btn");
        Wait(1.5f);
    }
    /// <summary>Taps left until the hero falls, then waits for the result panel to count up.</summary>
    public void FallToResult()
    {
        while (DMGameManager.Instance.gameMode == DMGameMode.Play) Click("Tap Left Btn");
        Wait(4f);
    }
    public void CloseResult()
    {
        Click("Result/Btn Container/Close Btn");
        Wait(1f);
    }

    /// <summary>Taps toward the path block of the next row, as a player reading the board would.</summary>
    public void Step()
    {
        int path = DMPlayBlockContainer.Instance.GetPathBlockObj(DMGameManager.HeroPosYBlockCount + 1).colIndex;
        Click(path < DMPlayHero.Instance.colIndex ? "Tap Left Btn" : "Tap Right Btn");
    }

    public void Dispose()
    {
        Session.Quit();
        Assert.DoesNotContain(Session.Output, l => l.StartsWith("exception") || l.StartsWith("error"));
        try { Directory.Delete(Data, true); } catch (IOException) { }
    }
}
