// Replacement for NGUI's NGUITools and Localization: a played sound goes to the engine's output;
// texts come from Resources/Localization.csv (KEY,English,Korean,Japanese), and a missing key
// comes back as the key.
using System.Collections.Generic;
using UnityEngine;

public static class NGUITools
{
    public static AudioSource PlaySound(AudioClip clip)
    {
        if (clip != null) Engine.Report("sound: " + clip.name);
        return null;
    }

    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        var go = (GameObject)Object.Instantiate(prefab);
        go.name = prefab.name;
        go.transform.parent = parent.transform;
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
        return go;
    }
}

public static class Localization
{
    static Dictionary<string, string[]> table;
    static string[] languages;
    public static string language { get; set; } = "English";

    public static string Get(string key)
    {
        if (table == null) Load();
        int column = System.Array.IndexOf(languages, language);
        return table.TryGetValue(key, out string[] row) && column > 0 && column < row.Length ? row[column] : key;
    }

    static void Load()
    {
        table = new Dictionary<string, string[]>();
        var asset = Resources.Load("Localization", typeof(TextAsset)) as TextAsset;
        string[] lines = asset == null ? new string[0] : asset.text.Replace("\r", "").Split('\n');
        languages = lines.Length > 0 ? ParseLine(lines[0]) : new string[0];
        for (int i = 1; i < lines.Length; i++)
        {
            string[] row = ParseLine(lines[i]);
            if (row.Length > 1) table[row[0]] = row;
        }
    }

    /// <summary>One CSV line: commas separate fields; a quoted field may hold commas and doubled quotes; \n is a line break.</summary>
    static string[] ParseLine(string line)
    {
        var fields = new List<string>();
        var sb = new System.Text.StringBuilder();
        bool quoted = false;
        for (int i = 0; i < line.Length; i++)
        {
            char c = line[i];
            if (quoted)
            {
                if (c == '"' && i + 1 < line.Length && line[i + 1] == '"') { sb.Append('"'); i++; }
                else if (c == '"') quoted = false;
                else sb.Append(c);
            }
            else if (c == '"') quoted = true;
            else if (c == ',') { fields.Add(sb.ToString()); sb.Clear(); }
            else sb.Append(c);
        }
        fields.Add(sb.ToString());
        return fields.ConvertAll(f => f.Replace("\\n", "\n")).ToArray();
    }
}
