/*
 * Parses width, height, data-folder and seed options, starts one Session whose engine output is
 * echoed to the console, then maps each input line to a session call until quit, a quit requested
 * by the game, or end of input.
 */
using System;
using System.IO;

/// <summary>
/// The start: does what the engine would do for this game. It builds the scene, runs frames and
/// takes commands on standard input, one a line, until quit or the end of input.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        int width = 720, height = 1280;
        int? seed = null;
        string data = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "runner-game");
        // Options are read as name-value pairs: an unknown name is skipped along with its value,
        // and a trailing name with no value is ignored.
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            switch (args[i])
            {
                case "--width": width = int.Parse(args[i + 1]); break;
                case "--height": height = int.Parse(args[i + 1]); break;
                case "--data": data = args[i + 1]; break;
                case "--seed": seed = int.Parse(args[i + 1]); break;
            }
        }

        var session = new Session(data, width, height, seed) { Print = Console.WriteLine };
        session.Launch();
        string line;
        while (!session.Ended && (line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            // The argument is everything after the first space, so a path with inner spaces stays
            // whole; a line without a space gets an empty argument.
            string arg = line.IndexOf(' ') > 0 ? line.Substring(line.IndexOf(' ') + 1) : "";
            switch (line.Split(' ')[0])
            {
                case "click": Report(session.Click(arg)); break;
                case "back": session.Back(); break;
                case "pause": session.Pause(); break;
                case "resume": session.Resume(); break;
                case "wait": session.Wait(float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture)); break;
                case "show": Console.Write(session.Show()); break;
                case "quit": session.Quit(); return;
                // Any other line, an empty one included, advances the game by a single frame.
                default: session.Frame(); break;
            }
        }
        session.Quit();
    }

    static void Report(string problem)
    {
        if (problem != null) Console.WriteLine(problem);
    }
}
