/*
 * Drives the title, file, delete, key-config, volume, sound-test, map and game-over menus through
 * `Play` runs with scripted input. It then checks the run's output lines (menu dumps, sound
 * effects, scene loads, prefs saves) and the game's static fields read after the run. `Keys`
 * builds the input script, and `Menu`, `Pos` and `Frames` parse output lines. `Ints` and
 * `BgmVolume` read state by reflection. Every helper relies on each output line starting with its
 * frame number and a space.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The menus: title, file, delete, key config, volume, sound test, map and game over, driven through
// the real scenes with scripted keys. With "300 Space" the intro is skipped and the title loads at 346.
// A menu action reaches its caller the frame after the key (the caller updates before the panel it
// made). A load of `game` is checked at its own frame, before the game scene runs.
public class MenuTests
{
    // "300 Space", then each key 10 frames apart from the frame given.
    static string Keys(int from, string keys)
    {
        // The script has one "frame key" entry per line, and the intro-skipping Space always comes
        // first.
        string s = "300 Space\n";
        // Keys(360, "Return DownArrow") gives "300 Space\n360 Return\n370 DownArrow\n"; an empty
        // keys string still yields one entry with an empty key.
        foreach (string k in keys.Split(' ')) { s += from + " " + k + "\n"; from += 10; }
        return s;
    }

    // The texts of the menu panel's lines at a dumped frame, in the order added.
    static List<string> Menu(Play p, int frame)
    {
        // Only lines with a " text=" field count; the text is taken after the 7 characters of `
        // text="` and its trailing quotes are trimmed, so the list follows the output order of the
        // dump.
        return p.Lines.Where(l => l.StartsWith(frame + " dump Menu_Parent(Clone)/") && l.Contains(" text="))
            .Select(l => l.Substring(l.IndexOf(" text=\"") + 7).TrimEnd('"')).ToList();
    }

    // The x, y of the first menu object whose dump line holds the text, at a dumped frame.
    static string Pos(Play p, int frame, string row)
    {
        // First throws if no line matches, which fails the test; fields 3 and 4 (after frame,
        // "dump" and path) are joined with nothing between, so the result is only fit for
        // comparing two positions.
        string l = p.Lines.First(x => x.StartsWith(frame + " dump Menu_Parent(Clone)/") && x.Contains(row));
        return l.Split(' ')[3] + l.Split(' ')[4];
    }

    // The frames of every line that ends with the text.
    static IEnumerable<int> Frames(Play p, string text)
    {
        // Unlike Play.Frame, the rest of the line after the frame must equal the text exactly, and
        // every match is returned in output order.
        return p.Lines.Where(l => l.Substring(l.IndexOf(' ') + 1) == text).Select(l => int.Parse(l.Substring(0, l.IndexOf(' '))));
    }

    /// <summary>
    /// The cast fails the test if the field is not an int array.
    /// </summary>
    static int[] Ints(Play p, string field) { return (int[])p.Static("Game_WarpJudge", field); }

    // The live volume of BGM channel 0, read from the run's sound manager.
    static float BgmVolume(Play p)
    {
        // Each run loads Game in its own load context, so its types must come from that run's
        // assembly; the assembly is reached through the runtime type of a static field's value.
        Assembly game = p.Static("Game_WarpJudge", "lap").GetType().Assembly;
        Type sm = game.GetType("SoundManager");
        // GameObject is looked up in the assembly that holds SoundManager's base type, which is
        // the same run's engine assembly.
        Type go = sm.BaseType.Assembly.GetType("UnityEngine.GameObject");
        object obj = go.GetMethod("Find").Invoke(null, new object[] { "SoundManager" });
        object comp = go.GetMethod("GetComponent", new[] { typeof(Type) }).Invoke(obj, new object[] { sm });
        // bgmSource is an array of channels; element 0 is the one checked.
        object src = ((Array)sm.GetField("bgmSource").GetValue(comp)).GetValue(0);
        return (float)src.GetType().GetProperty("volume").GetValue(src);
    }

    /// <summary>
    /// Return at 360 opens the menu; Escape at 370 closes it; a click at 380 on empty space reopens
    /// it. Each dump falls between these steps.
    /// </summary>
    [Fact]
    public void Title_ReturnOrAClickOnNothingOpensThePlayerCountMenuAndBackCloses()
    {
        Play p = Play.Run("300 Space\n360 Return\n370 Escape\n380 click 200 200\n", "--frames", "390",
            "--dump", "365", "--dump", "375", "--dump", "385");
        p.NoErrors();
        Assert.Equal(new[] { "↑↓：選ぶ　Ｅｎｔｅｒ：決定　Ｅｓｃ：戻る", "人数選択", "１人でプレイ", "２人でプレイ", "オプション" }, Menu(p, 365));
        // While the menu is open, the title panel is not dumped at all.
        Assert.DoesNotContain(p.Lines, l => l.StartsWith("365 dump Title_Parent"));
        Assert.Equal(361, p.Frame("SE Sy_Decision_A 0.75"));
        Assert.Equal(372, p.Frame("SE Sy_Cancel 0.75"));
        Assert.Empty(Menu(p, 375));
        Assert.Contains(p.Lines, l => l.StartsWith("375 dump Title_Parent/Click"));
        // Two decision sounds, from the Return and from the click; the Escape adds none.
        Assert.Equal(2, p.Lines.Count(l => l.Contains("SE Sy_Decision_A")));
        Assert.Equal("人数選択", Menu(p, 385)[1]);
    }

    /// <summary>
    /// Prefs are "KEY\tVALUE" lines, and a slot with no keys shows as new.
    /// </summary>
    [Fact]
    public void File_SlotsAreLabelledFromTheSaveAndANewFileRunsTheGateIntoStageOne()
    {
        string prefs = "F2_Stage\t4\nF3_Lap\t1\nF3_Stage\t9\nF4_Stage\t3\nF4_StageSelectFlag\t1\n";
        // Return at 360 opens the menu, DownArrow at 370 picks ２人でプレイ and Return at 380 opens the
        // file menu, which is dumped at 395.
        Play p = Play.RunWithPrefs(prefs, Keys(360, "Return DownArrow Return"), "--frames", "395", "--dump", "395");
        p.NoErrors();
        // Slot labels from the prefs: F2_Stage 4 shows ステージ５, F3 with Lap 1 and Stage 9 shows
        // エクストラ１０, and F4 with StageSelectFlag shows 全クリア.
        Assert.Equal(new[] { "ファイル選択", "１：　　初めから　", "２：　ステージ　５", "３：エクストラ１０", "４：　　全クリア　", "消去" },
            Menu(p, 395).Skip(1));
        Assert.Equal("Double", p.Static("Game_WarpJudge", "playercnt").ToString());

        // Return on slot 1 at 390: the gate opens, turns and fades, and the game loads 126 frames on.
        p = Play.RunWithPrefs(prefs, Keys(360, "Return DownArrow Return Return"), "--frames", "517", "--dump", "470");
        p.NoErrors();
        Assert.Equal(392, p.Frame("SE Mo_GateOpen 0.75"));
        Assert.Contains(p.Lines, l => l.StartsWith("470 dump Gate ") && l.EndsWith("sprite=gate_3"));
        // The title music stop is logged at the same frame as the game load.
        Assert.Equal(517, p.Frame("scene game"));
        Assert.Equal(517, p.Frame("BGM stop O_Title"));
        Assert.Equal("File1", p.Static("SaveDataCtrl", "filenum").ToString());
        Assert.Equal("Normal", p.Static("Game_WarpJudge", "lap").ToString());
        Assert.Equal(0, p.Static("Game_WarpJudge", "stage"));
        Assert.Equal(-1, p.Static("Game_WarpJudge", "area"));
        Assert.Equal(0, p.Static("Game_WarpJudge", "contcnt"));
        // Both players start with 3 lives.
        Assert.Equal(new[] { 3, 3 }, Ints(p, "plzanki"));
    }

    [Fact]
    public void Pad_TheStickAndPadButtonsAloneChooseTwoPlayersAndFileTwo()
    {
        // Button 0 skips the intro and opens the menu, the stick moves once a push (held 390..395), button 3 decides.
        Play p = Play.Run("300 Joystick1Button0\n360 Joystick1Button0\n370 axis Y_1P -1\n380 Joystick1Button3\n390-395 axis Y_1P -1\n400 Joystick1Button3\n",
            "--frames", "527");
        p.NoErrors();
        // One select sound per push: 371 from the push at 370, and only 391 for the push held over
        // 390..395.
        Assert.Equal(new[] { 371, 391 }, Frames(p, "SE Sy_Select 0.75"));
        // From the deciding button at 400, the load comes 127 frames later, the same gap as 390 →
        // 517 in the keyboard file test.
        Assert.Equal(527, p.Frame("scene game"));
        Assert.Equal("Double", p.Static("Game_WarpJudge", "playercnt").ToString());
        Assert.Equal("File2", p.Static("SaveDataCtrl", "filenum").ToString());
    }

    [Fact]
    public void File_AClickPicksTheSlotUnderItAndAStageSelectFileGoesToTheMap()
    {
        string prefs = "F3_Lap\t1\nF3_Stage\t9\nF4_Stage\t3\nF4_StageSelectFlag\t1\n";
        // Slot 3 sits 6 pixels below the screen centre.
        Play p = Play.RunWithPrefs(prefs, Keys(360, "Return Return") + "390 click 200 114\n", "--frames", "517");
        p.NoErrors();
        Assert.Equal(517, p.Frame("scene game"));
        Assert.Equal("File3", p.Static("SaveDataCtrl", "filenum").ToString());
        // Lap 1 in the prefs reads as Extra, and Stage 9 is kept as 9 although its label shows １０.
        Assert.Equal("Extra", p.Static("Game_WarpJudge", "lap").ToString());
        Assert.Equal(9, p.Static("Game_WarpJudge", "stage"));

        // From slot 1, two UpArrows wrap the cursor past 消去 to slot 4, whose stage-select flag
        // leads to the map instead of the game.
        p = Play.RunWithPrefs(prefs, Keys(360, "Return Return UpArrow UpArrow Return"), "--frames", "540", "--dump", "540");
        p.NoErrors();
        Assert.Equal(527, p.Frame("scene map"));
        // The title music keeps playing into the map.
        Assert.False(p.Has("BGM stop O_Title"));
        Assert.True((bool)p.Static("Game_WarpJudge", "stageselflag"));
        Assert.Equal(3, p.Static("Game_WarpJudge", "stage"));
        Assert.Equal(new[] { "ステージ選択", "◀　　　　　▶", "ノーマル", "◀　　　　　▶", "ステージ　４", "スタート" }, Menu(p, 540).Skip(1));
    }

    [Fact]
    public void Delete_ConfirmStartsOnKeepAndEraseEmptiesTheSlot()
    {
        // File → 消去 → slot 1 (empty) → 消す; 消去 → slot 2 → 消さない; slot 2 again → 消す.
        string keys = "Return Return UpArrow Return Return UpArrow Return Return DownArrow Return Return Return UpArrow Return";
        Play p = Play.RunWithPrefs("F2_Lap\t0\nF2_Stage\t4\n", Keys(360, keys), "--frames", "505",
            "--dump", "455", "--dump", "465", "--dump", "500");
        p.NoErrors();
        Assert.Equal("<size=\"18\">Ｆ２　<color=#cc0000ff>本当に消す？</color>　</size>", Menu(p, 455)[1]);
        // The cursor dumps at the same position as 消さない, so the confirm opens on keeping the file.
        Assert.Equal(Pos(p, 455, "text=\"消さない\""), Pos(p, 455, "Cursor"));
        Assert.Equal("ファイル消去", Menu(p, 465)[1]);
        // One delete sound for the empty slot 1 and one for slot 2.
        Assert.Equal(2, p.Lines.Count(l => l.Contains("SE Sy_FileDelete")));
        Assert.Equal("２：　　初めから　", Menu(p, 500)[3]);
        Assert.Equal("ファイル選択", Menu(p, 500)[1]);
        // Erasing removes the slot's keys from the saved prefs file instead of writing blank
        // values.
        Assert.False(p.SavedPrefs().ContainsKey("F2_Stage"));
        Assert.False(p.SavedPrefs().ContainsKey("F2_Lap"));
    }

    [Fact]
    public void KeyConfig_KeyboardTakesEightKeysInTurnRefusesAClickAndSaves()
    {
        // Option → キー割り当て → １Ｐキーボード → 変更, then a click and eight keys.
        Play p = Play.Run(Keys(360, "Return UpArrow Return Return Return Return") +
            "420 click 10 10\n430 W\n440 S\n450 A\n460 D\n470 J\n480 K\n490 L\n500 Space\n510 Return\n",
            "--frames", "520", "--dump", "405", "--dump", "515");
        p.NoErrors();
        // The dump writes line breaks as a backslash and n, so "\\n" here matches those two
        // characters.
        Assert.Equal("上　：Up\\n下　：Down\\n左　：Left\\n右　：Right\\n跳　：C\\n殴　：X\\n蹴　：Z\\n停止：Return", Menu(p, 405)[2]);
        // The click at 420 is refused while a key is awaited.
        Assert.Equal(421, p.Frame("SE Sy_DontSel"));
        Assert.Equal(431, p.Frame("SE Pl_DoorOpen"));
        Assert.Equal(501, p.Frame("SE Sy_Pause"));
        // The save is logged at the frame of the eighth key, one frame before its sound.
        Assert.Equal(500, p.Frame("PlayerPrefs.Save"));
        KeyCode[,] keys = (KeyCode[,])p.Static("Title_ButtonCtrl", "keyconf");
        Assert.Equal(new[] { KeyCode.W, KeyCode.S, KeyCode.A, KeyCode.D, KeyCode.J, KeyCode.K, KeyCode.L, KeyCode.Space },
            Enumerable.Range(0, 8).Select(i => keys[0, i]));
        // Prefs store the KeyCode's integer value: W is 119 and Space is 32.
        Assert.Equal("119", p.SavedPrefs()["1P_Key_0"]);
        Assert.Equal("32", p.SavedPrefs()["1P_Key_7"]);
        Assert.StartsWith("上　：W\\n下　：S", Menu(p, 515)[2]);
    }

    [Fact]
    public void KeyConfig_PadRefusesATakenButtonSwitchesJoysticksAndResets()
    {
        // Option → キー割り当て → １Ｐゲームパッド → 変更, four buttons with a repeat and a key refused.
        string input = Keys(360, "Return UpArrow Return Return DownArrow DownArrow Return Return") +
            "440 Joystick1Button1\n450 Joystick1Button1\n460 Return\n470 Joystick1Button4\n480 Joystick1Button6\n490 Joystick1Button7\n" +
            "500 Return\n510 DownArrow\n520 Return\n530 Escape\n540 DownArrow\n550 DownArrow\n560 Return\n";
        Play p = Play.Run(input, "--frames", "570", "--dump", "505", "--dump", "525");
        p.NoErrors();
        // The repeated Button1 at 450 and the keyboard Return at 460 are both refused.
        Assert.Equal(new[] { 451, 461 }, Frames(p, "SE Sy_DontSel 0.75"));
        // The pad takes four bindings (jump, punch, kick, stop), from buttons 1, 4, 6 and 7.
        Assert.Equal("跳　：Pad1-1\\n殴　：Pad1-4\\n蹴　：Pad1-6\\n停止：Pad1-7", Menu(p, 505)[2]);
        // DownArrow and Return at 510/520 switch to joystick 2, and the same bindings are shown as
        // Pad2.
        Assert.Equal("跳　：Pad2-1\\n殴　：Pad2-4\\n蹴　：Pad2-6\\n停止：Pad2-7", Menu(p, 525)[2]);
        // One save at the fourth button (490), and one a frame after the switch at 520.
        Assert.Equal(new[] { 490, 521 }, Frames(p, "PlayerPrefs.Save"));
        // リセット puts the defaults back and drops the saved bindings.
        Assert.Equal(KeyCode.Joystick1Button3, ((KeyCode[,])p.Static("Title_ButtonCtrl", "padconf"))[0, 0]);
        Assert.False(p.SavedPrefs().ContainsKey("1P_Pad_0"));
    }

    [Fact]
    public void Volume_WrapsWithinZeroToFifteenChangesTheMusicAtOnceAndSavesOnlyOnBack()
    {
        // Option → 音量調整; music down one, effects up six (10 → 15 → 0).
        string keys = "Return UpArrow Return DownArrow Return LeftArrow DownArrow RightArrow RightArrow RightArrow RightArrow RightArrow RightArrow";
        Play p = Play.Run(Keys(360, keys), "--frames", "485", "--dump", "485");
        p.NoErrors();
        // Music drops from 10 to 9; effects step 10 → 11 … 15, then wrap to 0.
        Assert.Equal(9, p.Static("Title_ButtonCtrl", "bgmvol"));
        Assert.Equal(0, p.Static("Title_ButtonCtrl", "sevol"));
        // A music level of 9 plays at 0.45, which is 9 × 0.05, already before any save.
        Assert.Equal(0.45f, BgmVolume(p), 3);
        Assert.Equal(new[] { "０９", "００" }, Menu(p, 485).Where(t => t.StartsWith("０")));
        // Each select sound plays at the new effect level × 0.075: 11 → 0.825 up to 15 → 1.125,
        // then 0 after the wrap.
        Assert.Equal(new[] { "0.825", "0.9", "0.975", "1.05", "1.125", "0" },
            p.Lines.Where(l => l.Contains("SE Sy_Select") && int.Parse(l.Split(' ')[0]) > 410).Select(l => l.Split(' ')[3]));
        Assert.False(p.Has("PlayerPrefs.Save"));
        Assert.False(p.SavedPrefs().ContainsKey("BGMVolume"));

        p = Play.Run(Keys(360, keys + " Escape"), "--frames", "500");
        // Escape lands at 490 (the 14th key from 360); the save comes at 491 and the cancel sound
        // at 492, at effect level 0.
        Assert.Equal(491, p.Frame("PlayerPrefs.Save"));
        Assert.Equal(492, p.Frame("SE Sy_Cancel 0"));
        Assert.Equal("9", p.SavedPrefs()["BGMVolume"]);
        Assert.Equal("0", p.SavedPrefs()["SEVolume"]);
    }

    [Fact]
    public void SoundTest_CountersPickWhatDecisionPlaysAndBackRestartsTheTitleTune()
    {
        // Option → サウンドテスト; music 2 (O_Title), 0 (stop), 14 (BGM_13); effect 66.
        string keys = "Return UpArrow Return UpArrow Return RightArrow RightArrow Return LeftArrow LeftArrow Return LeftArrow Return DownArrow LeftArrow Return";
        Play p = Play.Run(Keys(360, keys) + "520 Escape\n", "--frames", "530", "--dump", "515");
        p.NoErrors();
        Assert.Equal(new[] { 401, 461 }, Frames(p, "BGM stop O_Title"));
        Assert.Equal(new[] { 241, 431, 521 }, Frames(p, "BGM O_Title 0.5"));
        Assert.Equal(481, p.Frame("BGM BGM_13 0.5"));
        Assert.Equal(512, p.Frame("SE Spare_66 0.75"));
        // Counters use full-width digits: two for music and three for effects.
        Assert.Equal(new[] { "１４", "０６６" }, Menu(p, 515).Where(t => t.StartsWith("０") || t.StartsWith("１")));
        Assert.Equal(522, p.Frame("SE Sy_Cancel 0.75"));
    }

    [Theory]
    [InlineData(5, "Shiori", "Kiori")]
    [InlineData(6, "Kiori", "Shiori")]
    public void CharacterSwap_ExactlyFiveEscapesOnTheTitleSwapTheTwo(int escapes, string first, string second)
    {
        string input = "300 Space\n";
        // The escapes fall 2 frames apart from 350, so even the sixth (at 360) comes before the
        // Return at 370.
        for (int i = 0; i < escapes; i++) input += (350 + 2 * i) + " Escape\n";
        // These pick the menu, １人でプレイ and slot 1.
        input += "370 Return\n380 Return\n390 Return\n";
        Play p = Play.Run(input, "--frames", "517");
        p.NoErrors();
        Assert.Equal(517, p.Frame("scene game"));
        Array chara = (Array)p.Static("Game_WarpJudge", "plchara");
        Assert.Equal(first, chara.GetValue(0).ToString());
        Assert.Equal(second, chara.GetValue(1).ToString());
    }

    [Fact]
    public void Map_LapAndStageWrapAndStartLoadsTheGameWithLivesRefilled()
    {
        // Return on the lap row does nothing; Right → エクストラ, Down, Left → stage 24, Down, Return.
        Play p = Play.Run("5 Return\n10 RightArrow\n20 DownArrow\n30 LeftArrow\n40 DownArrow\n50 Return\n", "--scene", "debug",
            "--set", "debugSelect=Map", "--set", "stageSelect=true", "--set", "lZanki=0", "--set", "lLife=5", "--set", "continueCount=4",
            "--frames", "97", "--dump", "45");
        p.NoErrors();
        Assert.Equal(1, p.Frame("scene map"));
        // Left from stage 1 wraps to ステージ２４, stored as stage 23.
        Assert.Equal(new[] { "ステージ選択", "◀　　　　　▶", "エクストラ", "◀　　　　　▶", "ステージ２４", "スタート" }, Menu(p, 45).Skip(1));
        Assert.Equal(11, p.Frame("SE Sy_Select 0.75"));
        Assert.Equal(52, p.Frame("SE Sy_Decision_B 0.75"));
        // The Return at 5 on the lap row adds no decision sound.
        Assert.Single(p.Lines, l => l.Contains("Sy_Decision_B"));
        // Return at 50 to load at 97 is the same 47-frame gap seen for the back (10 → 57) and for
        // game over (10 → 57, 20 → 67).
        Assert.Equal(97, p.Frame("scene game"));
        Assert.Equal("Extra", p.Static("Game_WarpJudge", "lap").ToString());
        Assert.Equal(23, p.Static("Game_WarpJudge", "stage"));
        // Start refills the lives to 3 and the life to 720 despite lZanki=0 and lLife=5, and it
        // resets area and continue count.
        Assert.Equal(new[] { 3, 3 }, Ints(p, "plzanki"));
        Assert.Equal(new[] { 720, 720 }, Ints(p, "pllife"));
        Assert.Equal(-1, p.Static("Game_WarpJudge", "area"));
        Assert.Equal(0, p.Static("Game_WarpJudge", "contcnt"));

        Play back = Play.Run("10 Escape\n", "--scene", "debug", "--set", "debugSelect=Map", "--frames", "60");
        back.NoErrors();
        Assert.Equal(12, back.Frame("SE Sy_Cancel 0.75"));
        Assert.Equal(57, back.Frame("scene title"));
    }

    /// <summary>
    /// Pairs of continue count and lives: 0 → 3, 8 → 6, 20 → 11.
    /// </summary>
    [Theory]
    [InlineData(0, 3)]
    [InlineData(8, 6)]
    [InlineData(20, 11)]
    public void Over_ContinueLoadsTheSameStageWithLivesFromTheContinueCount(int contcnt, int lives)
    {
        Play p = Play.Run("10 Return\n", "--scene", "debug", "--set", "debugSelect=Over", "--set", "actionStage=6",
            "--set", "continueCount=" + contcnt, "--set", "lLife=100", "--frames", "57");
        p.NoErrors();
        Assert.Equal(1, p.Frame("scene over"));
        Assert.Equal(12, p.Frame("SE Sy_Decision_B 0.75"));
        Assert.Equal(57, p.Frame("scene game"));
        // actionStage=6 is 1-based; the static stage is 0-based, so it is 5.
        Assert.Equal(5, p.Static("Game_WarpJudge", "stage"));
        Assert.Equal(new[] { lives, lives }, Ints(p, "plzanki"));
        Assert.Equal(new[] { 720, 720 }, Ints(p, "pllife"));
        Assert.Equal(-1, p.Static("Game_WarpJudge", "area"));
        // Continuing leaves the continue count as it was set.
        Assert.Equal(contcnt, p.Static("Game_WarpJudge", "contcnt"));
    }

    [Fact]
    public void Over_QuitLoadsTheTitleAndBackIsNotAChoice()
    {
        // The Escape at 5 plays no cancel sound; DownArrow then Return picks 終わる.
        Play p = Play.Run("5 Escape\n10 DownArrow\n20 Return\n", "--scene", "debug", "--set", "debugSelect=Over", "--frames", "70", "--dump", "15");
        p.NoErrors();
        Assert.Equal(new[] { "↑↓：選ぶ　Ｅｎｔｅｒ：決定", "ゲームオーバー", "続ける", "終わる" }, Menu(p, 15));
        Assert.False(p.Has("Sy_Cancel"));
        Assert.Equal(22, p.Frame("SE Sy_Decision_A 0.75"));
        Assert.Equal(67, p.Frame("scene title"));
    }
}
