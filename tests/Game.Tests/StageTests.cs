using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Xunit;

// Stages 2..23: one-screen rooms (floor, side walls, the door at the start cell) each with its
// enemies or its boss, plus the rooms for terrain, moving fields, warps, items and reinforcements.
public class StageTests
{
    static Play Act(int stage, string lap, string input, int frames, params string[] more)
    {
        string[] a = { "--scene", "debug", "--set", "debugSelect=Action", "--set", "actionStage=" + (stage + 1), "--set", "actionLap=" + lap, "--frames", frames.ToString() };
        return Play.Run(input, a.Concat(more).ToArray());
    }
    static string[] Dumps(params int[] f) { return f.SelectMany(x => new[] { "--dump", x.ToString() }).ToArray(); }
    static float Pos(Play p, int frame, string path, int axis)
    {
        string h = frame + " dump " + path + " (", l = p.Lines.First(x => x.StartsWith(h)).Substring(h.Length);
        return float.Parse(l.Substring(0, l.IndexOf(')')).Split(',')[axis], CultureInfo.InvariantCulture);
    }
    // The enemy prefab numbers shown in the dump of a frame, once each.
    static HashSet<int> Enemies(Play p, int frame)
    {
        string h = frame + " dump ScrollParent/EnemyParent/En_";
        return new HashSet<int>(p.Lines.Where(l => l.StartsWith(h) && l.Substring(h.Length + 3).StartsWith("(Clone) (")).Select(l => int.Parse(l.Substring(h.Length, 3))));
    }
    static int Count(Play p, int frame, int num)
    {
        return p.Lines.Count(l => l.StartsWith(frame + " dump ScrollParent/EnemyParent/En_" + num.ToString("D3") + "(Clone) ("));
    }
    const string My = "ScrollParent/My_1P";

    // What each stage places in the room it starts in (EnemyNums values); every room also has its door (75, with its lock 77).
    static readonly Dictionary<int, int[]> Placed = new Dictionary<int, int[]> {
        { 2, new[] { 51 } }, { 3, new[] { 0, 1, 2, 19, 20, 74 } }, { 4, new[] { 52 } }, { 5, new[] { 4, 5, 6, 9 } },
        { 6, new[] { 53 } }, { 7, new[] { 4 } }, { 8, new[] { 54 } }, { 9, new int[0] }, { 10, new[] { 55 } }, { 11, new[] { 50 } },
        { 12, new[] { 12, 76 } }, { 13, new[] { 56 } }, { 14, new[] { 57 } }, { 15, new[] { 58 } }, { 16, new[] { 78, 79 } },
        { 17, new[] { 59 } }, { 18, new[] { 8, 17, 18 } }, { 19, new[] { 60 } }, { 20, new[] { 61 } }, { 21, new[] { 62 } },
        { 22, new[] { 50 } }, { 23, new[] { 76 } } };

    [Fact]
    public void EveryStage_LoadsOnBothLapsWithItsEnemiesAndDoor()
    {
        foreach (int s in Placed.Keys)
            foreach (string lap in new[] { "Normal", "Extra" })
            {
                Play p = Act(s, lap, null, 60, Dumps(3));
                p.NoErrors();
                Assert.Equal(1, p.Frame("scene game"));
                HashSet<int> e = Enemies(p, 3);
                Assert.True(Placed[s].Concat(new[] { 75, 77 }).All(e.Contains), "stage " + s + " " + lap + ": " + string.Join(",", e));
            }
    }

    // Extra lap: every door is open (key quota 0), so Up at the start cell clears; each clear loads the next stage and saves it,
    // and stage 23 ends the lap in the staff roll with stage select open.
    [Fact]
    public void Clear_EachStageLoadsTheNextAndSavesIt()
    {
        string up = string.Join("\n", Enumerable.Range(0, 600).Select(i => (30 + i * 4) + " UpArrow"));
        Play p = Act(2, "Extra", up, 2400);
        p.NoErrors();
        List<string> saves = p.Lines.Where(l => l.EndsWith(" PlayerPrefs.Save")).ToList();
        Assert.Equal(22, saves.Count);
        Assert.Equal(22, p.Lines.Count(l => l.EndsWith(" scene game")));
        Assert.True(p.Has("scene staff"));
        Assert.Equal(saves[21].Split(' ')[0] + " scene staff", p.Lines.First(l => l.EndsWith(" scene staff")));
        Dictionary<string, string> f = p.SavedPrefs();
        Assert.Equal(new[] { "0", "0", "1" }, new[] { f["F1_Lap"], f["F1_Stage"], f["F1_StageSelectFlag"] });
    }
}
