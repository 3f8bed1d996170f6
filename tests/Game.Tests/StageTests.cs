using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Xunit;

// Stages 2..23: one-screen rooms (floor, side walls, the door at the start cell) each with its
// enemies or its boss, plus the rooms for terrain, moving fields, warps, items and reinforcements.
public class StageTests
{
    static string[] Args(int stage, string lap, int frames, params string[] more)
    {
        string[] a = { "--scene", "debug", "--set", "debugSelect=Action", "--set", "actionStage=" + (stage + 1), "--set", "actionLap=" + lap, "--frames", frames.ToString() };
        return a.Concat(more).ToArray();
    }
    static Play Act(int stage, string lap, string input, int frames, params string[] more)
    {
        return Play.Run(input, Args(stage, lap, frames, more));
    }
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
    // X (jab) every 5 frames from a frame on, turning left and right every 40 frames so a boss behind is hit too.
    static string Jabs(int from, int to)
    {
        IEnumerable<string> x = Enumerable.Range(0, (to - from) / 5).Select(i => (from + i * 5) + " X");
        IEnumerable<string> t = Enumerable.Range(0, (to - from) / 80).SelectMany(i => new[] { (from + 3 + i * 80) + " LeftArrow", (from + 43 + i * 80) + " RightArrow" });
        return string.Join("\n", x.Concat(t));
    }

    // What each stage places in the room it starts in (EnemyNums values; stages 0 and 1 are the game scene's own rooms);
    // every room also has its door (75, with its lock 77).
    static readonly Dictionary<int, int[]> Placed = new Dictionary<int, int[]> {
        { 0, new int[0] }, { 1, new int[0] }, { 2, new[] { 51 } }, { 3, new[] { 0, 1, 2, 19, 20, 74 } }, { 4, new[] { 52 } }, { 5, new[] { 4, 5, 6, 9 } },
        { 6, new[] { 53, 97 } }, { 7, new[] { 4 } }, { 8, new[] { 54 } }, { 9, new int[0] }, { 10, new[] { 55 } }, { 11, new[] { 50, 92, 93 } },
        { 12, new[] { 12, 76 } }, { 13, new[] { 56, 94 } }, { 14, new[] { 57, 106, 107, 109 } }, { 15, new[] { 58 } }, { 16, new[] { 78, 79 } },
        { 17, new[] { 59 } }, { 18, new[] { 8, 17, 18 } }, { 19, new[] { 60 } }, { 20, new[] { 61 } }, { 21, new[] { 62 } },
        { 22, new[] { 50 } }, { 23, new[] { 76 } } };

    // The normal lap (the extra lap of stages 2..23 is loaded by the clear run below).
    [Fact]
    public void EveryStage_LoadsWithItsEnemiesAndDoor()
    {
        foreach (int s in Placed.Keys)
        foreach (string lap in s < 2 ? new[] { "Normal", "Extra" } : new[] { "Normal" })
        {
            Play p = Act(s, lap, null, 40, Play.Dumps(3));
            p.NoErrors();
            Assert.Equal(1, p.Frame("scene game"));
            Assert.Subset(Enemies(p, 3), new HashSet<int>(Placed[s].Concat(new[] { 75, 77 })));
            // Every Di_ boss opens its talk on its first frames (stage 23 has its start talk); the others do not talk.
            Assert.Equal(Placed[s].Any(e => e >= 50 && e <= 60) || s == 23, (bool)p.Static("Game_WarpJudge", "talkflag"));
        }
        // Overlays at offsets: a tile file's 2x1 at (5,3) and a 1x1 below the map at (0,-1), which grows the canvas down.
        Play o = Play.RunWithFiles(new Dictionary<string, string> {
            { "Stages/f3_0.csv", "u,25,15,0,0,0,0,0,g_still,0,u,25,2,1,0,0,0,u,1,15,1,0,0,0,u,1,15,1,0,24,0,f,t3,0,0,0,5,3,u,1,1,1,0,0,-1\n" },
            { "Stages/t3.csv", "t,2,1\n0,1,0,0,1,0\n" } }, null, Args(3, "Normal", 40, Play.Dumps(3)));
        o.NoErrors();
        Assert.Subset(Enemies(o, 3), new HashSet<int>(Placed[3]));
    }

    // Extra lap: every door is open (key quota 0), so Up at the start cell clears; each clear loads the next stage and saves it,
    // and stage 23 ends the lap in the staff roll with stage select open.
    [Fact]
    public void Clear_EachStageLoadsTheNextAndSavesIt()
    {
        string up = string.Join("\n", Enumerable.Range(0, 600).Select(i => (30 + i * 4) + " UpArrow"));
        // A clear takes 96 frames from the load, so stage s is loaded at frame 2 + 96 * (s - 2) (the first at 1).
        int[] at = Enumerable.Range(0, 22).Select(k => k == 0 ? 1 : 2 + 96 * k).ToArray();
        Play p = Act(2, "Extra", up, 2400, Play.Dumps(at.Select(x => x + 2).ToArray()));
        p.NoErrors();
        Assert.Equal(at, p.Lines.Where(l => l.EndsWith(" scene game")).Select(l => int.Parse(l.Split(' ')[0])));
        List<string> saves = p.Lines.Where(l => l.EndsWith(" PlayerPrefs.Save")).ToList();
        Assert.Equal(at.Skip(1).Select(x => x + " PlayerPrefs.Save"), saves.Take(21));
        for (int k = 0; k < 22; k++) Assert.Subset(Enemies(p, at[k] + 2), new HashSet<int>(Placed[k + 2].Concat(new[] { 75, 77 })));
        Assert.Equal(saves[21].Split(' ')[0] + " scene staff", p.Lines.First(l => l.EndsWith(" scene staff")));
        Dictionary<string, string> f = p.SavedPrefs();
        Assert.Equal(new[] { "0", "0", "1" }, new[] { f["F1_Lap"], f["F1_Stage"], f["F1_StageSelectFlag"] });
    }

    // Each boss (extra lap, no talks) moves, attacks and hurts the player; jabs beat the walkers of stage 3.
    [Fact]
    public void Enemies_MoveAttackHurtAndCanBeBeaten()
    {
        foreach (var b in new Dictionary<int, int> { { 2, 51 }, { 4, 52 }, { 6, 53 }, { 8, 54 }, { 10, 55 }, { 11, 50 }, { 13, 56 }, { 14, 57 },
            { 15, 58 }, { 17, 59 }, { 19, 60 }, { 20, 61 }, { 21, 62 }, { 22, 50 } })
        {
            // Di_Jet, Di_Gyro and RaijinhekiBig may take several hundred frames before their first hit.
            int[] f = Enumerable.Range(0, b.Value == 51 || b.Value == 56 || b.Value == 61 ? 50 : 24).Select(i => 3 + i * 30).ToArray();
            Play p = Act(b.Key, "Extra", null, f.Last() + 1, Play.Dumps(f));
            p.NoErrors();
            string boss = "ScrollParent/EnemyParent/En_0" + b.Value + "(Clone)";
            Assert.True(f.Select(x => Pos(p, x, boss, 0)).Distinct().Count() > 1 || b.Key == 20 || b.Key == 21, "boss " + b.Value + " moves");
            Assert.True(p.Lines.Any(l => l.Contains(" SE En_") || l.Contains(" SE At_")) || f.Any(x => Enemies(p, x).Any(e => e >= 90 && e < 147)), "boss " + b.Value + " attacks");
            Assert.True(p.Has("SE Pl_Damage"), "boss " + b.Value + " hurts");
            // Di_Block's hop states hop twice: after its start wait it hops twice before its first block.
            if (b.Key == 4) Assert.Equal(2, p.Lines.TakeWhile(l => !l.Contains(" SE En_Block")).Count(l => l.Contains(" SE En_Jump")));
        }
        // Di_Wing's first falling wing shot (103) shows its middle cell at every frame at the top of its arc.
        int[] arc = Enumerable.Range(99, 27).ToArray();
        Play wing = Act(10, "Extra", null, 126, Play.Dumps(arc));
        string shot = "ScrollParent/EnemyParent/En_103(Clone)/Sprite";
        float top = arc.Max(x => Pos(wing, x, shot, 1));
        Assert.All(arc.Where(x => Pos(wing, x, shot, 1) == top), x => Assert.EndsWith(" sprite=en103_2", wing.Lines.First(l => l.StartsWith(x + " dump " + shot + " ("))));
        // The ordinary enemies move about (the turrets stay) and hurt the player.
        foreach (var z in new Dictionary<int, int[]> { { 3, new[] { 0, 1, 2, 19 } }, { 5, new[] { 4, 5, 9 } }, { 18, new[] { 8, 17 } } })
        {
            int[] f = Enumerable.Range(0, 10).Select(i => 40 + i * 20).ToArray();
            Play p = Act(z.Key, "Normal", null, 240, Play.Dumps(f));
            p.NoErrors();
            foreach (int e in z.Value)
            {
                string path = "ScrollParent/EnemyParent/En_" + e.ToString("D3") + "(Clone)";
                Assert.True(f.Where(x => Count(p, x, e) > 0).Select(x => Pos(p, x, path, 0) + 100 * Pos(p, x, path, 1)).Distinct().Count() > 1, "enemy " + e + " moves");
            }
            // Hecchi (19) is placed facing left and flies that way.
            if (z.Key == 3) Assert.True(Pos(p, 60, "ScrollParent/EnemyParent/En_019(Clone)", 0) < Pos(p, 40, "ScrollParent/EnemyParent/En_019(Clone)", 0), "Hecchi flies the way it faces");
            Assert.True(p.Has("SE Pl_Damage"), "stage " + z.Key + " hurts");
        }
        string jabs = string.Join("\n", Enumerable.Range(0, 80).Select(i => (35 + i * 6) + " X"));
        Play w = Act(3, "Normal", jabs, 520);
        Assert.True(w.Lines.Count(l => l.EndsWith(" SE En_Lost 0.75")) >= 2);
    }

    // The first frames of a boss on the normal lap open its talk: the game holds still, a key advances once the line is out.
    [Fact]
    public void BossTalk_HoldsTheGameUntilKeysAndShowsOnce()
    {
        Play p = Act(2, "Normal", "100 Space\n200 Space\n", 300, Play.Dumps(33, 90, 150, 299));
        p.NoErrors();
        string boss = "ScrollParent/EnemyParent/En_051(Clone)", lines = "dump Talk_Parent/Talk_Lines";
        Assert.Equal(Pos(p, 33, boss, 0), Pos(p, 150, boss, 0));
        Assert.NotEqual(p.Lines.First(l => l.StartsWith("90 " + lines)), p.Lines.First(l => l.StartsWith("150 " + lines)).Replace("150 ", "90 "));
        Assert.NotEqual(Pos(p, 150, boss, 0), Pos(p, 299, boss, 0));
        bool[] seen = (bool[])p.Static("Game_HelpTalk", "endtalkflag");
        Assert.True(seen[4] && seen[5] && !seen[6]);
        Assert.False((bool)p.Static("Game_WarpJudge", "talkflag"));
        // Once per file load: killed after the talk (one life), the player continues from the game-over menu into the
        // same stage, where the boss starts at once without its talk.
        string jumps = string.Join("\n", Enumerable.Range(0, 200).Select(i => (35 + i * 10) + " C"));
        Play o = Act(2, "Normal", jumps, 1400, new[] { "--set", "lLife=1", "--set", "lZanki=1" }.Concat(Play.Dumps(Enumerable.Range(1, 69).Select(i => i * 20).ToArray())).ToArray());
        o.NoErrors();
        int again = o.Lines.FindLastIndex(l => l.EndsWith(" scene game"));
        Assert.True(o.Frame("scene over") > 0 && again > o.Lines.FindIndex(l => l.EndsWith(" scene over")));
        Assert.Contains(o.Lines.Take(again), l => l.Contains(" dump Talk_Parent/Talk_Lines "));
        Assert.DoesNotContain(o.Lines.Skip(again), l => l.Contains(" dump Talk_Parent/Talk_Lines "));
        // Stage 23: the start talk, then the warp to area 1 plays the Kureha demo and comes back to her room.
        string k = "100 Space\n110-260 RightArrow\n" + string.Join("\n", Enumerable.Range(0, 80).Select(i => (300 + i * 20) + " Space"));
        Play q = Act(23, "Normal", k, 1000, Play.Dumps(60, 999));
        q.NoErrors();
        Assert.True(((bool[])q.Static("Game_HelpTalk", "endtalkflag"))[43]);
        Assert.True(q.Frame("scene demo") > 0 && int.Parse(q.Lines.Last(l => l.EndsWith(" scene game")).Split(' ')[0]) > q.Frame("scene demo"));
        Assert.Equal(1, q.Static("Game_WarpJudge", "area"));
        Assert.Contains(q.Lines, l => l.StartsWith("999 dump ScrollParent/EnemyParent/En_063(Clone) ("));
        // Her room's tune (another than area 0's) starts again after the demo stopped the music.
        Assert.EndsWith(" BGM O_Boss 0.5", q.Lines[q.Lines.FindLastIndex(l => l.EndsWith(" scene game")) + 1]);
    }

    // Stage 22's Di_Jab (200 life) falls to jabs; beaten, it drops its key for the door and starts its after-talk (42).
    [Fact]
    public void Boss_BeatenDropsTheKeyAndStartsItsAfterTalk()
    {
        Play p = Act(22, "Normal", Jabs(35, 2000), 2000, "--set", "lZanki=9", "--dump", "1999");
        p.NoErrors();
        Assert.True(((bool[])p.Static("Game_HelpTalk", "endtalkflag"))[42]);
        Assert.False(p.Lines.Any(l => l.StartsWith("1999 dump ScrollParent/EnemyParent/En_050(Clone) (")));
        Assert.True(p.Has("SE Pl_Key") || Count(p, 1999, 74) == 1);
    }

    // Stage 23: Kureha (area 1, after the talk, the warp and her demo) falls to jabs, and her end clears the normal lap:
    // the lap is saved as the extra lap's start and the Defeat_Kureha demo follows.
    [Fact]
    public void Kureha_BeatenClearsTheNormalLap()
    {
        string k = "60 Space\n70-230 RightArrow\n" + Jabs(300, 9000);
        Play p = Act(23, "Normal", k, 9000, "--set", "lZanki=30");
        p.NoErrors();
        int save = p.Frame("PlayerPrefs.Save");
        Assert.True(save > 0 && !p.Has("scene over"), string.Join(" | ", p.Lines.Where(l => l.Contains("scene") || l.Contains("Pl_Lost"))));
        Assert.Contains(save + " scene demo", p.Lines);
        Dictionary<string, string> f = p.SavedPrefs();
        Assert.Equal(new[] { "1", "0" }, new[] { f["F1_Lap"], f["F1_Stage"] });
    }

    // Stage 12: the warp point fades out and brings the player to the destination row of area 1 (an Out door), and back.
    [Fact]
    public void Warp_GoesToTheOtherAreaAndBack()
    {
        Play p = Act(12, "Normal", "35-110 RightArrow\n170-260 RightArrow\n", 300, Play.Dumps(100, 140, 299));
        p.NoErrors();
        Assert.Equal(new[] { -1.44f, 1.28f }, new[] { Pos(p, 140, My, 0), Pos(p, 299, My, 0) });
        Assert.Contains(p.Lines, l => l.StartsWith("140 dump DistG ") && l.EndsWith("distg_2"));
        Assert.Subset(Enemies(p, 140), new HashSet<int> { 13, 15, 16 });
        // The Out door it comes out of closes behind it.
        Assert.True(p.Has("SE Pl_DoorClose"));
        Assert.Equal(0, p.Static("Game_WarpJudge", "area"));
    }

    // Stage 5: Hiyou come in at the side edges every 60 frames, at most 2 alive; Buen from the bottom edge, at most 1;
    // the Raisen row's scroll window is off the room, so none comes.
    [Fact]
    public void Reinforcements_ComeAtTheirEdgesAndKeepTheirLimit()
    {
        int[] f = Enumerable.Range(6, 95).Select(i => i * 5).ToArray();
        Play p = Act(5, "Normal", null, 480, Play.Dumps(f));
        p.NoErrors();
        Assert.True(f.Max(x => Count(p, x, 10)) == 2 && f.All(x => Count(p, x, 10) <= 2));
        Assert.True(f.Max(x => Count(p, x, 11)) == 1);
        Assert.True(f.All(x => Count(p, x, 17) == 0));   // Raisen's row waits for a scroll window the view never reaches
        int first = f.First(x => Count(p, x, 10) > 0), firstb = f.First(x => Count(p, x, 11) > 0);
        Assert.True(System.Math.Abs(Pos(p, first, "ScrollParent/EnemyParent/En_010(Clone)", 0)) > 2f);
        Assert.True(Pos(p, firstb, "ScrollParent/EnemyParent/En_011(Clone)", 1) < -1.25f);
    }

    // Stage 9: the wait field starts when the player stands on it and carries him up, the go field runs right and back and
    // opens its middle cell for a while, the rail field turns at its rail chips. Terrain: spikes (stage 7) hurt on landing
    // and the one-way floor above lets a jump through and holds; the conveyor (stage 5) pushes; the slow floor (stage 18)
    // slows a walk.
    [Fact]
    public void MovingFieldsAndTerrain()
    {
        Play p = Act(9, "Normal", null, 601, Play.Dumps(31, 80, 90, 150, 240, 400, 600));
        p.NoErrors();
        float[] Xs(int fr) { return p.Lines.Where(l => l.StartsWith(fr + " dump ScrollParent/FieldParent/Field(Clone) (")).Select(l => float.Parse(l.Split('(', ',')[2], CultureInfo.InvariantCulture)).ToArray(); }
        Assert.True(Pos(p, 80, My, 1) > Pos(p, 31, My, 1) + 0.3f);
        Assert.True(Xs(90)[2] > Xs(31)[2] && Xs(150)[2] < Xs(90)[2]);
        Assert.True(Xs(240)[3] > Xs(31)[3] && Xs(400)[3] < Xs(240)[3] && Xs(600)[3] > Xs(400)[3]);
        int Chips(int fr) { return p.Lines.Count(l => l.StartsWith(fr + " dump ScrollParent/FieldParent/Field(Clone)/Chip_2_1 ")); }
        Assert.Equal(new[] { 3, 4 }, new[] { Chips(90), Chips(150) });
        Play t = Act(7, "Normal", "60-75 C\n", 120, Play.Dumps(55, 119));
        Assert.Equal(34, t.Frame("SE Pl_Damage 0.75"));
        Assert.True(Pos(t, 119, My, 1) > Pos(t, 55, My, 1) + 0.2f);
        Play c = Act(5, "Normal", null, 60, Play.Dumps(32, 59));
        Assert.True(Pos(c, 59, My, 0) > Pos(c, 32, My, 0) + 0.1f);
        float Walk(int s) { Play w = Act(s, "Normal", "35-55 RightArrow\n", 57, Play.Dumps(34, 56)); return Pos(w, 56, My, 0) - Pos(w, 34, My, 0); }
        Assert.True(Walk(18) * 3 < Walk(3));
    }

    // Stage 3: LifeS and LifeL restore life, the Dougi adds a life; stage 16: the key trap's vanishing key bursts and hurts when not taken.
    [Fact]
    public void Items_RestoreLifeAddALifeAndTheVanishKeyHurts()
    {
        Play p = Act(3, "Normal", "35-70 RightArrow\n", 66, "--set", "lLife=300");
        p.NoErrors();
        Assert.Equal(3, p.Lines.Count(l => l.EndsWith(" SE Pl_Item 0.75")));
        Assert.Equal(600, ((int[])p.Static("Game_WarpJudge", "pllife"))[0]);
        Assert.Equal(4, ((int[])p.Static("Game_WarpJudge", "plzanki"))[0]);
        Play k = Act(16, "Normal", null, 420, Play.Dumps(170, 390, 410));
        k.NoErrors();
        Assert.True(Count(k, 170, 74) == 1 && Count(k, 390, 74) == 1 && Count(k, 410, 147) >= 1);
        Assert.Equal(480, ((int[])k.Static("Game_WarpJudge", "pllife"))[0]);
    }

    // What the enemies throw hurts the player: Di_Chain's chain links (90, stage 8), a small laser (96, stage 18) and the
    // lightning (113) of stage 16's trap, each on the player the frame before a hit.
    [Fact]
    public void EnemyAttacks_TheChainALaserAndTheLightningHurt()
    {
        foreach (var c in new[] { (8, "Extra", "", 110, 130, 90), (18, "Normal", "", 630, 645, 96), (16, "Normal", "20-80 RightArrow\n", 160, 172, 113) })
        {
            Play p = Act(c.Item1, c.Item2, c.Item3, c.Item5 + 1, Play.Dumps(Enumerable.Range(c.Item4, c.Item5 - c.Item4 + 1).ToArray()));
            p.NoErrors();
            float[] At(string l) { return l.Substring(l.LastIndexOf('(') + 1).TrimEnd(')').Split(',').Select(v => float.Parse(v, CultureInfo.InvariantCulture)).ToArray(); }
            bool On(int f)
            {
                float[] my = At(p.Lines.First(l => l.StartsWith(f + " dump " + My + " (")));
                return p.Lines.Where(l => l.StartsWith(f + " dump ScrollParent/EnemyParent/En_" + c.Item6.ToString("D3") + "(Clone) (")).Select(At)
                    .Any(e => System.Math.Abs(e[0] - my[0]) < 0.16f && System.Math.Abs(e[1] - my[1]) < 0.3f);
            }
            Assert.Contains(p.Lines.Where(l => l.EndsWith(" SE Pl_Damage 0.75")).Select(l => int.Parse(l.Split(' ')[0])).Where(f => f > c.Item4), f => On(f - 1));
        }
    }

    // Normal lap: RaijinhekiBig (stage 20) guards jabs but falls through its jaw and fang; Raiunten (stage 21, on the
    // ceiling) falls to straights thrown up. Each drops its key, which is taken, and Up at the door clears the stage.
    [Fact]
    public void RaijinhekiBigAndRaiunten_FallThroughTheirPartsAndStraightsUpAndTheStagesClear()
    {
        string jabs = "40-160 RightArrow\n" + string.Join("\n", Enumerable.Range(0, 36).Select(i => (170 + i * 5) + " X")) + "\n360-380 RightArrow\n390-530 LeftArrow\n540 UpArrow\n";
        string ups = "30-90 RightArrow\n" + string.Join("\n", Enumerable.Range(0, 410).Select(i => (100 + i * 8) + " UpArrow X")) + "\n3430-3500 LeftArrow\n3510 UpArrow\n";
        foreach (var c in new[] { (20, jabs, 610, "Jab"), (21, ups, 3580, "Straight") })
        {
            Play p = Act(c.Item1, "Normal", c.Item2, c.Item3, "--set", "lZanki=30");
            p.NoErrors();
            Assert.True(p.Has("SE En_Damage_" + c.Item4 + " 0.75") && (c.Item1 == 21 || p.Has("SE En_Guard 0.75")));
            int[] f = new[] { "SE En_Lost 0.75", "SE Pl_Key 0.75", "SE Pl_DoorOpen 0.75", "PlayerPrefs.Save" }.Select(p.Frame).ToArray();
            Assert.True(f[0] > 0 && f[0] < f[1] && f[1] < f[2] && f[2] < f[3], string.Join(",", f));
            Assert.Equal((c.Item1 + 1).ToString(), p.SavedPrefs()["F1_Stage"]);
        }
    }

    // The shots and saws that only the stage data places (extra lap, no talk): each is out from the room's first frames,
    // moves by its own code and hurts on contact (a Pl_Damage frame with it beside the player the frame before).
    [Theory]
    [InlineData(6, new[] { 97 })]
    [InlineData(11, new[] { 92, 93 })]
    [InlineData(13, new[] { 94 })]
    [InlineData(14, new[] { 106, 107, 109 })]
    public void PlacedShotsAndSaws_SpawnMoveAndHurt(int stage, int[] nums)
    {
        int[] f = Enumerable.Range(3, 297).ToArray();
        Play p = Act(stage, "Extra", null, 300, Play.Dumps(f));
        p.NoErrors();
        IEnumerable<int> hurt = p.Lines.Where(l => l.EndsWith(" SE Pl_Damage 0.75")).Select(l => int.Parse(l.Split(' ')[0]));
        foreach (int e in nums)
        {
            string path = "ScrollParent/EnemyParent/En_" + e.ToString("D3") + "(Clone)";
            int[] seen = f.Where(x => Count(p, x, e) > 0).ToArray();
            Assert.True(seen.Length > 1 && seen[0] == 3, "enemy " + e + " spawns");
            Assert.True(Pos(p, seen[0], path, 0) != Pos(p, seen.Last(), path, 0), "enemy " + e + " moves");
            Assert.True(hurt.Any(d => seen.Contains(d - 1) && System.Math.Abs(Pos(p, d - 1, path, 0) - Pos(p, d - 1, My, 0)) < 0.2f), "enemy " + e + " hurts");
        }
    }
}
