// The start: plays the engine's part for the game. Builds the scene named by --scene (rogo by default),
// runs frames headless with scripted input and prints what happens, one line each, prefixed by the frame.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// Command-line runner: parses the options, sets up the engine and its hooks, steps the chosen
/// number of frames and prints dumps on the requested frames.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        // Exit code 2 means a bad option or a bad input line, both reported as ArgumentException;
        // other exceptions are not caught here.
        try { Run(args, Console.Out); }
        catch (ArgumentException e) { Console.Error.WriteLine(e.Message); return 2; }
        return 0;
    }

    public static void Run(string[] args, TextWriter output)
    {
        string scene = "rogo", input = null, prefs = "playerprefs.txt";
        int frames = 600;
        HashSet<int> dumps = new HashSet<int>();
        // Settings is static, so it is cleared first, or a second Run in the same process would
        // keep the previous run's --set values.
        Scenes.Settings.Clear();
        RuntimePlatform platform = RuntimePlatform.WindowsPlayer;
        for (int i = 0; i < args.Length; i++)
        {
            // Every option takes a value, so a trailing option with no value fails here, even if
            // the option itself is unknown.
            string next = i + 1 < args.Length ? args[i + 1] : throw new ArgumentException("missing value after " + args[i]);
            switch (args[i])
            {
                case "--scene": scene = next; break;
                case "--frames": frames = int.Parse(next, CultureInfo.InvariantCulture); break;
                case "--input": input = next; break;
                case "--prefs": prefs = next; break;
                case "--dump": dumps.Add(int.Parse(next, CultureInfo.InvariantCulture)); break;
                case "--platform": platform = System.Enum.Parse<RuntimePlatform>(next); break;
                case "--set":
                    // Splits at the first '=', so "a=b=c" sets field a to "b=c"; eq <= 0 rejects
                    // both a missing '=' and an empty field name.
                    int eq = next.IndexOf('=');
                    if (eq <= 0) throw new ArgumentException("--set wants FIELD=VALUE");
                    Scenes.Settings[next.Substring(0, eq)] = next.Substring(eq + 1);
                    break;
                default: throw new ArgumentException("unknown option " + args[i]);
            }
            // Skips the value consumed with the option.
            i++;
        }

        Engine.Reset();
        Engine.Output = output.WriteLine;
        Engine.PrefsPath = Path.GetFullPath(prefs);
        Application.platform = platform;
        InputScript script = new InputScript(input == null ? new string[0] : File.ReadAllLines(input));
        Engine.InputFeed = script.Feed;
        // The scene builders must be registered before LoadScene looks the scene up by name.
        Scenes.RegisterAll();
        Engine.LoadScene(scene);
        for (int f = 0; f < frames; f++)
        {
            Engine.Step();
            // Checks the engine's own frame counter after the step, not the loop index f.
            if (dumps.Contains(Engine.frame)) Dump(output);
        }
        Engine.Quit();
    }

    // Prints the active objects: path, position, sprite and text.
    static void Dump(TextWriter output)
    {
        foreach (GameObject root in Engine.Roots()) Dump(output, root, root.name);
    }
    static void Dump(TextWriter output, GameObject go, string path)
    {
        // An inactive object hides its whole subtree, because the children are reached only
        // through this call.
        if (!go.activeSelf) return;
        Vector3 p = go.transform.position;
        string line = Engine.frame + " dump " + path + " " + p;
        SpriteRenderer sr = go.GetComponent<SpriteRenderer>();
        if (sr != null && sr.enabled && sr.sprite != null) line += " sprite=" + sr.sprite.name;
        UnityEngine.UI.Text tx = go.GetComponent<UnityEngine.UI.Text>();
        // Newlines are escaped so each object stays on one output line.
        if (tx != null) line += " text=\"" + tx.text.Replace("\n", "\\n") + "\"";
        output.WriteLine(line);
        for (int i = 0; i < go.transform.childCount; i++)
        {
            GameObject ch = go.transform.GetChild(i).gameObject;
            Dump(output, ch, path + "/" + ch.name);
        }
    }
}

// The input file: "FRAME[-FRAME] KEY[ KEY...]", "FRAME click X Y", "FRAME[-FRAME] touch X Y", "FRAME[-FRAME] axis NAME VALUE".
public class InputScript
{
    /// <summary>
    /// Each event covers frames from..to inclusively; words holds the line without its frame field.
    /// </summary>
    readonly List<(int from, int to, string[] words)> events = new List<(int, int, string[])>();

    public InputScript(IEnumerable<string> lines)
    {
        int n = 0;
        foreach (string raw in lines)
        {
            // Blank and comment-only lines are still counted, so error messages give the file's
            // line number.
            n++;
            string line = raw.Split('#')[0].Trim();
            if (line.Length == 0) continue;
            string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            // "10-20" gives from 10 to 20, and "5" gives 5 to 5.
            string[] range = w[0].Split('-');
            int from = int.Parse(range[0], CultureInfo.InvariantCulture);
            int to = range.Length > 1 ? int.Parse(range[1], CultureInfo.InvariantCulture) : from;
            if (w.Length < 2) throw new ArgumentException("input line " + n + ": nothing given for frame " + w[0]);
            // Only key names are checked at load. The numbers after click, touch and axis are
            // parsed in Feed, so a bad one fails on its first matching frame.
            if (w[1] != "click" && w[1] != "touch" && w[1] != "axis")
                foreach (string k in w.Skip(1))
                    if (!System.Enum.TryParse(k, out KeyCode _)) throw new ArgumentException("input line " + n + ": unknown key " + k);
            events.Add((from, to, w.Skip(1).ToArray()));
        }
    }

    /// <summary>
    /// Rebuilds the whole input state for each frame, so a key not listed for this frame counts as
    /// up. With "1-3 A" and "2 B", frame 2 has keys A and B. Touches add up, while a later click or
    /// axis line replaces an earlier one.
    /// </summary>
    public void Feed(int frame)
    {
        List<KeyCode> keys = new List<KeyCode>();
        Vector2? click = null;
        List<Vector2> touches = new List<Vector2>();
        Dictionary<string, float> axes = new Dictionary<string, float>();
        foreach (var e in events)
        {
            if (frame < e.from || frame > e.to) continue;
            switch (e.words[0])
            {
                case "click": click = new Vector2(F(e.words[1]), F(e.words[2])); break;
                case "touch": touches.Add(new Vector2(F(e.words[1]), F(e.words[2]))); break;
                case "axis": axes[e.words[1]] = F(e.words[2]); break;
                default: keys.AddRange(e.words.Select(System.Enum.Parse<KeyCode>)); break;
            }
        }
        Input.SetFrame(keys, click, touches, axes);
    }
    /// <summary>
    /// Uses the invariant culture, so "0.5" parses the same in any locale.
    /// </summary>
    static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }
}
