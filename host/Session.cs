using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

/// <summary>
/// One launch of the game, driven as a player would: the start program and the tests share it.
/// Everything the engine outputs is kept in Output, and handed on to Print when one is set.
/// </summary>
public class Session
{
    public readonly List<string> Output = new List<string>();
    public Action<string> Print;

    public Session(string dataDir, int width = 720, int height = 1280, int? seed = null)
    {
        Application.persistentDataPath = dataDir;
        Screen.width = width;
        Screen.height = height;
        if (seed.HasValue) UnityEngine.Random.InitState(seed.Value);
    }

    public void Launch()
    {
        Engine.Output += Receive;
        Engine.LoadScene(Scene.Build);
    }
    public void Quit()
    {
        Engine.Quit();
        Engine.Output -= Receive;
    }
    void Receive(string line)
    {
        Output.Add(line);
        Print?.Invoke(line);
    }

    public bool Ended { get { return Engine.quitRequested; } }
    public void Frame() { Engine.RunFrame(); }
    public void Wait(float seconds) { Engine.RunSeconds(seconds); }
    public void Back() { Engine.PressKey(KeyCode.Escape); Engine.RunFrame(); }
    public void Pause() { Engine.Pause(true); Engine.RunFrame(); }
    public void Resume() { Engine.Pause(false); Engine.RunFrame(); }

    /// <summary>Press, release and click on the one clickable object whose path ends with path, as the UI camera would.</summary>
    public string Click(string path)
    {
        List<GameObject> matches = Engine.SceneObjects().Where(go => Clickable(go) && (PathOf(go) == path || PathOf(go).EndsWith("/" + path))).ToList();
        if (matches.Count == 0) return "nothing to click at " + path;
        if (matches.Count > 1) return "ambiguous: " + string.Join(", ", matches.Select(PathOf));
        GameObject target = matches[0];
        GameObject cover = Engine.SceneObjects().FirstOrDefault(b => b != target && b.tag == Scene.Blocker && Clickable(b) && Above(b, target));
        if (cover != null) return "covered by " + PathOf(cover);
        target.SendMessage("OnPress", true);
        target.SendMessage("OnPress", false);
        target.SendMessage("OnClick");
        Engine.RunFrame();
        return null;
    }

    static bool Clickable(GameObject go)
    {
        Collider c = go.GetComponent<Collider>();
        return go.activeInHierarchy && c != null && c.enabled && Alpha(go) > 0.001f;
    }
    /// <summary>What is visible of an object: the final alpha of the nearest widget or panel at or above it.</summary>
    static float Alpha(GameObject go)
    {
        for (Transform t = go.transform; t != null; t = t.parent)
            if (t.GetComponent<UIRect>() is UIRect r) return r.finalAlpha;
        return 1f;
    }
    static bool Above(GameObject a, GameObject b)
    {
        int pa = PanelDepth(a), pb = PanelDepth(b);
        return pa != pb ? pa > pb : WidgetDepth(a) > WidgetDepth(b);
    }
    static int PanelDepth(GameObject go)
    {
        for (Transform t = go.transform; t != null; t = t.parent)
            if (t.GetComponent<UIPanel>() is UIPanel p) return p.depth;
        return 0;
    }
    static int WidgetDepth(GameObject go) { return go.GetComponent<UIWidget>() is UIWidget w ? w.depth : 0; }

    /// <summary>The hierarchy path under the UI root; siblings of one name are told apart as name#1, name#2 ….</summary>
    public static string PathOf(GameObject go)
    {
        string path = null;
        for (Transform t = go.transform; t != null && t.gameObject.name != "UI Root"; t = t.parent)
        {
            string name = t.gameObject.name;
            if (t.parent != null)
            {
                var twins = t.parent.Cast<Transform>().Where(c => c.gameObject.name == name).ToList();
                if (twins.Count > 1) name += "#" + (twins.IndexOf(t) + 1);
            }
            path = path == null ? name : name + "/" + path;
        }
        return path;
    }

    /// <summary>The visible labels as "path: text", then the board while a run is on.</summary>
    public string Show()
    {
        var sb = new StringBuilder();
        foreach (GameObject go in Engine.SceneObjects())
            if (go.activeInHierarchy && go.GetComponent<UILabel>() is UILabel label && !string.IsNullOrEmpty(label.text) && Alpha(go) > 0.001f)
                sb.AppendLine(PathOf(go) + ": " + label.text.Replace("\n", " / "));
        if (DMPlayContainer.Instance != null && DMPlayContainer.Instance.gameObject.activeInHierarchy) sb.Append(Board());
        return sb.ToString();
    }

    /// <summary>
    /// The board, top row first: # block, . emptied block, * path block tinted by the path item,
    /// i block item, H hero, C chaser; blank where the theme has no block.
    /// </summary>
    public static string Board()
    {
        DMPlayBlockObj[] blocks = DMPlayBlockContainer.Instance.GetComponentsInChildren<DMPlayBlockObj>();
        int rows = DMGameManager.BlockRowCount, cols = DMGameManager.BlockColCount;
        var grid = new char[rows, cols];
        for (int i = 0; i < blocks.Length && i < rows * cols; i++)
        {
            DMPlayBlockInfo info = blocks[i].GetBlockInfo();
            grid[i / cols, i % cols] = info.sprite == null ? ' ' : info.hasBlockItem ? 'i' : !info.visible ? '.' : info.color.g < 1f ? '*' : '#';
        }
        int heroCol = DMPlayHero.Instance.colIndex;
        if (heroCol >= 0 && heroCol < cols) grid[DMGameManager.HeroPosYBlockCount, heroCol] = 'H';
        Transform chaser = DMChaser.Instance.transform;
        if (DMChaser.Instance.GetComponent<SpriteRenderer>().enabled)
        {
            int row = (int)Math.Round((chaser.localPosition.y - DMGameManager.BlockStartPosY) / DMGameManager.BlockSize);
            int col = (int)Math.Round((chaser.localPosition.x - DMGameManager.BlockStartPosX) / DMGameManager.BlockSize);
            if (row >= 0 && row < rows && col >= 0 && col < cols) grid[row, col] = 'C';
        }
        var sb = new StringBuilder();
        for (int r = rows - 1; r >= 0; r--)
        {
            sb.Append('|');
            for (int c = 0; c < cols; c++) sb.Append(grid[r, c]);
            sb.AppendLine("|");
        }
        return sb.ToString();
    }
}
