using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Runs the start program in a fresh load context, so each run begins with the game's statics as new.
public class Play
{
    public List<string> Lines = new List<string>();
    public string Prefs;
    Assembly game;
    string root;

    public static Play Run(string input, params string[] args) { return new Play().Go(input, null, args); }

    // Runs with a prefs file that already holds these "KEY\tVALUE" lines.
    public static Play RunWithPrefs(string prefs, string input, params string[] args)
    {
        string f = Path.GetTempFileName();
        File.WriteAllText(f, prefs);
        return new Play().Go(input, f, args);
    }

    // Runs with these Resources files ("Stages/f3_0.csv" -> its text) written over a copy of the shipped ones.
    public static Play RunWithFiles(Dictionary<string, string> files, string input, params string[] args)
    {
        string from = Path.Combine(AppContext.BaseDirectory, "Resources"), root = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        foreach (string f in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
        {
            string to = Path.Combine(root, Path.GetRelativePath(from, f));
            Directory.CreateDirectory(Path.GetDirectoryName(to));
            File.Copy(f, to);
        }
        foreach (KeyValuePair<string, string> f in files) File.WriteAllText(Path.Combine(root, f.Key), f.Value);
        Play p = new Play { root = root }.Go(input, null, args);
        Directory.Delete(root, true);
        return p;
    }

    // Runs again with the same prefs file (the next run of the program).
    public Play Again(string input, params string[] args) { return new Play().Go(input, Prefs, args); }

    Play Go(string input, string prefs, string[] args)
    {
        Prefs = prefs ?? Path.GetTempFileName();
        if (prefs == null) File.Delete(Prefs);
        List<string> a = new List<string>(args) { "--prefs", Prefs };
        if (input != null)
        {
            string f = Path.GetTempFileName();
            File.WriteAllText(f, input);
            a.Add("--input"); a.Add(f);
        }
        Context ctx = new Context();
        Assembly player = ctx.LoadFromAssemblyPath(Path.Combine(AppContext.BaseDirectory, "Player.dll"));
        game = ctx.LoadFromAssemblyName(new AssemblyName("Game"));
        if (root != null) ctx.LoadFromAssemblyName(new AssemblyName("UnityEngine")).GetType("UnityEngine.Engine").GetField("ResourcesRoot").SetValue(null, root);
        StringWriter w = new StringWriter();
        try { player.GetType("Program").GetMethod("Run").Invoke(null, new object[] { a.ToArray(), w }); }
        catch (TargetInvocationException e) { throw e.InnerException; }
        Lines = w.ToString().Split('\n').Select(l => l.TrimEnd('\r')).Where(l => l.Length > 0).ToList();
        return this;
    }

    // "--dump F" for each frame.
    public static string[] Dumps(params int[] f) { return f.SelectMany(x => new[] { "--dump", x.ToString() }).ToArray(); }

    // A static field of the game after the run, e.g. Static("Game_WarpJudge", "stage").
    public object Static(string type, string field)
    {
        return game.GetType(type).GetField(field, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).GetValue(null);
    }

    // The frame of the first line that ends with the text (or contains it), -1 if none.
    public int Frame(string text)
    {
        string l = Lines.FirstOrDefault(x => x.Substring(x.IndexOf(' ') + 1) == text) ?? Lines.FirstOrDefault(x => x.Contains(text));
        return l == null ? -1 : int.Parse(l.Substring(0, l.IndexOf(' ')));
    }
    public bool Has(string text) { return Frame(text) >= 0; }
    public Dictionary<string, string> SavedPrefs()
    {
        return File.Exists(Prefs) ? File.ReadAllLines(Prefs).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
    }
    public void NoErrors() { Assert.DoesNotContain(Lines, l => l.Contains(" exception in ")); }

    class Context : AssemblyLoadContext
    {
        public Context() : base(isCollectible: true) { }
        protected override Assembly Load(AssemblyName name)
        {
            string f = Path.Combine(AppContext.BaseDirectory, name.Name + ".dll");
            return name.Name == "Game" || name.Name == "UnityEngine" || name.Name == "Player" ? LoadFromAssemblyPath(f) : null;
        }
    }
}
