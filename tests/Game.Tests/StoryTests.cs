/*
 * Drives whole runs of the game through Play.Run, with a script of keys by frame and command-line
 * switches, and checks the lines the run logs. Demo and Dumps build the switch arrays, and Shown
 * reads what one object displays in a given frame's dump. Each test then checks several things
 * from one run: the frames at which scenes, sounds and saves happen, the text or sprites dumped in
 * given frames, and static fields read back after the run.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

public class StoryTests
{
    /// <summary>
    /// Starts in the debug scene with the Demo selection and the given demoNum, and appends any
    /// further switches after these.
    /// </summary>
    static string[] Demo(string demo, params string[] more)
    {
        return new[] { "--scene", "debug", "--set", "debugSelect=Demo", "--set", "demoNum=" + demo }.Concat(more).ToArray();
    }
    static string[] Dumps(int from, int to, int step)
    {
        // Makes one --dump pair for each step from "from". The count is (to - from) / step + 1, so
        // Dumps(210, 2160, 10) gives 196 dumps at 210, 220, … 2160. Integer division drops any
        // last partial step, so "to" is dumped only when the step lands on it.
        return Enumerable.Range(0, (to - from) / step + 1).SelectMany(i => new[] { "--dump", (from + i * step).ToString() }).ToArray();
    }
    // The text or sprite an object shows in the dump of a frame ("" if it is hidden).
    static string Shown(Play p, int frame, string path)
    {
        // The trailing space in the prefix keeps a path from matching a longer one that starts
        // with the same name, such as "Object" against "Object_1".
        string l = p.Lines.FirstOrDefault(x => x.StartsWith(frame + " dump " + path + " "));
        // Skips past the position, which ends at the first ')', and returns the rest from the
        // first 't' or 's', which is the "text=" or "sprite=" field.
        return l == null ? "" : l.Substring(l.IndexOfAny(new[] { 't', 's' }, l.IndexOf(')')));
    }

    [Fact]
    public void BossKurehaEX_TypesEachLineTakesAKeyOnceItIsOutAndGoesToTheGame()
    {
        // Each script line is a frame number and a key name, so here Space is pressed on six
        // separate frames.
        Play p = Play.Run("116 Space\n118 Space\n140 Space\n160 Space\n180 Space\n200 Space\n",
            Demo("Boss_KurehaEX", "--set", "actionLap=Extra", "--set", "actionStage=24", "--frames", "231",
                "--dump", "2", "--dump", "114", "--dump", "117", "--dump", "139", "--dump", "199"));
        p.NoErrors();
        // The box is hidden while the players walk in, then the line comes out two characters a frame.
        Assert.Contains("2 dump Talk_Parent (0, 0, 0)", p.Lines);
        Assert.Equal("", Shown(p, 2, "Talk_Parent/Talk_Lines"));
        // At frame 114 only two characters of the first line have come out.
        Assert.Equal("text=\"…待\"", Shown(p, 114, "Talk_Parent/Talk_Lines"));
        Assert.Equal("text=\"…待っていました\"", Shown(p, 117, "Talk_Parent/Talk_Lines"));
        Assert.Equal("text=\"わたしはあなたともう一度戦うために、\"", Shown(p, 139, "Talk_Parent/Talk_Lines"));
        Assert.Equal("text=\"では、始めましょう！\"", Shown(p, 199, "Talk_Parent/Talk_Lines"));
        Assert.Equal(231, p.Frame("scene game"));
        Assert.Equal(23, p.Static("Game_WarpJudge", "stage"));
        Assert.Equal("Extra", p.Static("Game_WarpJudge", "lap").ToString());
        Assert.Equal(-1, p.Static("Game_WarpJudge", "area"));
        Assert.Equal(5, p.Static("Demo_ButtonCtrl", "talknum"));
        Assert.True(((bool[])p.Static("Demo_ButtonCtrl", "enddemoflag"))[2]);

        // A key while the line is still coming out is not taken.
        Play early = Play.Run("116 Space\n", Demo("Boss_KurehaEX", "--frames", "139", "--dump", "139"));
        Assert.Equal("text=\"…待っていました。\"", Shown(early, 139, "Talk_Parent/Talk_Lines"));
    }

    [Fact]
    public void DefeatKurehaEX_EndsInTheStaffRollWhichAHeldKeyRunsFastThenTheEndPhoto()
    {
        // "203-2400 Space" holds Space on every frame in that range, so the staff roll runs at its
        // fast speed.
        Play p = Play.Run("50 Space\n70 Space\n90 Space\n110 Space\n130 Space\n203-2400 Space\n",
            new[] { "--frames", "2170" }.Concat(Demo("Defeat_KurehaEX")).Concat(Dumps(210, 2160, 10)).ToArray());
        p.NoErrors();
        Assert.Equal(132, p.Frame("SE En_Lightning"));
        Assert.Equal(202, p.Frame("scene staff"));
        Assert.Equal(203, p.Frame("BGM O_Staff 0.5"));
        Assert.Equal(2166, p.Frame("scene endphoto"));
        // Each cast picture in turn, then the staff pages in turn.
        List<string> cast = p.Lines.Where(l => l.Contains(" dump Object ")).Select(l => l.Substring(l.LastIndexOf('=') + 1))
            .Where(s => s != "cast_0").Distinct().ToList();
        Assert.Equal(Enumerable.Range(1, 25).Select(i => "cast_" + i), cast);
        // Dumps whose Talk_Name text is empty are dropped, which leaves each staff heading once,
        // in the order it first appeared.
        List<string> heads = p.Lines.Where(l => l.Contains(" dump Talk_Name ")).Select(l => l.Substring(l.IndexOf("text=")))
            .Where(s => s != "text=\"\"").Distinct().ToList();
        Assert.Equal(new[] { "企画", "プログラム", "美術", "キャラクター", "ステージ", "デモシナリオ", "効果音", "音楽", "その他感謝", "製作・著作" }
            .Select(h => "text=\"" + h + "\""), heads);
    }

    [Fact]
    public void DefeatKureha_GoesOnToMeetFukiThenTheExtraMessageThenTheGame()
    {
        // Space is pressed every 20 frames, at 40, 60, … 1420.
        string keys = string.Join("\n", Enumerable.Range(2, 70).Select(i => i * 20 + " Space")) + "\n";
        Play p = Play.Run(keys, Demo("Defeat_Kureha", "--frames", "851", "--dump", "700", "--dump", "840"));
        p.NoErrors();
        // Keeps only lines of exactly three words whose middle word is "scene", that is, the scene
        // changes. The demo scene is entered three times.
        Assert.Equal(new[] { "0 scene debug", "1 scene demo", "573 scene demo", "731 scene demo", "851 scene game" },
            p.Lines.Where(l => l.Split(' ').Length == 3 && l.Split(' ')[1] == "scene"));
        // Fuki's walk in starts O_Ending; Meet_Fuki keeps it on and the game stops it.
        Assert.Single(p.Lines, l => l.Contains("BGM O_Ending"));
        Assert.Equal(851, p.Frame("BGM stop O_Ending"));
        Assert.Equal("text=\"みんな、おかえり。\"", Shown(p, 700, "Talk_Parent/Talk_Lines"));
        Assert.Equal("text=\"私達も本気を出させてもらうぞ！\"", Shown(p, 840, "Talk_Parent/Talk_Lines"));
        Assert.Equal("ExtraMessage", p.Static("Demo_ButtonCtrl", "demonum").ToString());
        Assert.Equal(new[] { false, true, false, false, true, true }, (bool[])p.Static("Demo_ButtonCtrl", "enddemoflag"));

        // Started on its own, with no music on, Meet_Fuki starts O_Ending itself.
        Play fuki = Play.Run(null, Demo("Meet_Fuki", "--frames", "2"));
        Assert.Equal(2, fuki.Frame("BGM O_Ending 0.5"));
    }

    [Fact]
    public void Demos_NameAndPlaceThePlayersByCountAndCharacter()
    {
        Play two = Play.Run("118 Space\n", Demo("Boss_KurehaEX", "--set", "player=Double", "--frames", "139", "--dump", "2", "--dump", "139"));
        // With two players, Object_1 starts at x -2.72 and has walked to -0.88 by frame 139. The
        // dialogue line also changes to its plural form.
        Assert.StartsWith("2 dump Object_1 (-2.72, -0.72, 0)", two.Lines.Single(l => l.StartsWith("2 dump Object_1 ")));
        Assert.StartsWith("139 dump Object_1 (-0.88, -0.72, 0)", two.Lines.Single(l => l.StartsWith("139 dump Object_1 ")));
        Assert.Equal("text=\"わたしはあなた達ともう一度戦うために、\"", Shown(two, 139, "Talk_Parent/Talk_Lines"));

        Play shiori = Play.Run("50 Space\n70 Space\n90 Space\n", Demo("Defeat_KurehaEX", "--set", "lChara=Shiori", "--frames", "109", "--dump", "109"));
        shiori.NoErrors();
        Assert.Equal("text=\"シオリさん…。\"", Shown(shiori, 109, "Talk_Parent/Talk_Lines"));
        Assert.Contains("109 dump Object_1 (0, 0, 0)", shiori.Lines);
    }

    [Fact]
    public void StaffRoll_WithNoKeyEachCastPictureStays180FramesAndThePageTurnsAt210()
    {
        // Dumps every frame from 360 to 600, so the frames found below are exact.
        Play p = Play.Run(null, new[] { "--scene", "debug", "--set", "debugSelect=Staff", "--frames", "600" }.Concat(Dumps(360, 600, 1)).ToArray());
        List<int> shown = Enumerable.Range(1, 2).Select(i => p.Frame("dump Object (0, 0, 0) sprite=cast_" + i)).ToList();
        // The first blank (cast_0) frame after the first picture gives how long that picture
        // stayed on screen.
        int blank = p.Lines.Where(l => l.Contains(" dump Object ") && l.EndsWith("cast_0")).Select(l => int.Parse(l.Split(' ')[0])).First(f => f > shown[0]);
        Assert.Equal(180, blank - shown[0]);
        // The second picture appears 211 frames after the first one.
        Assert.Equal(211, shown[1] - shown[0]);
        Assert.Equal("text=\"　　　　　床毛　　　　\\n　　　　　　ショウモウ\"", Shown(p, shown[0], "Talk_CName"));
    }

    // Extra lap, stage 23: the door (quota 0) clears it; stage select opens, the file is saved, the staff roll
    // plays (a held key runs it fast), then the end photo; next time the file shows 全クリア and opens the map.
    [Fact]
    public void Credits_AfterTheExtraLapTheStaffRollThenTheEndPhotoAndTheFileOpensTheMap()
    {
        // UpArrow every 4 frames from 30 to 266, then Space held from 300 to 2600.
        string up = string.Join("\n", Enumerable.Range(0, 60).Select(i => (30 + i * 4) + " UpArrow")) + "\n300-2600 Space\n";
        Play p = Play.Run(up, "--scene", "debug", "--set", "debugSelect=Action", "--set", "actionStage=24", "--set", "actionLap=Extra", "--frames", "2600");
        p.NoErrors();
        int staff = p.Frame("scene staff");
        // The prefs are saved in the same frame that the staff scene starts.
        Assert.Equal(staff, p.Frame("PlayerPrefs.Save"));
        Assert.Equal(staff + 1, p.Frame("BGM O_Staff 0.5"));
        Assert.True(p.Frame("scene endphoto") > staff);
        Assert.Equal("1", p.SavedPrefs()["F1_StageSelectFlag"]);
        // A second run takes Return at 360, 370 and 380 and dumps at 375, between the second and
        // third presses. It checks the save file entry and that the map scene is reached.
        Play next = p.Again("300 Space\n360 Return\n370 Return\n380 Return\n", "--frames", "560", "--dump", "375");
        Assert.EndsWith("text=\"１：　　全クリア　\"", Shown(next, 375, "Menu_Parent(Clone)/Button"));
        Assert.True(next.Has("scene map"));
    }
}
