using System.Globalization;
using System.Linq;
using Xunit;

// The game scene on stage 0 (a 60x15 room: floor with a pit, an enemy, a key carrier further right, a door needing one key)
// and stage 1 (the same room, no key needed, a block coming down on the start point).
public class GameTests
{
    static Play Act(string input, int frames, params string[] more)
    {
        string[] a = { "--scene", "debug", "--set", "debugSelect=Action", "--frames", frames.ToString() };
        return Play.Run(input, a.Concat(more).ToArray());
    }
    // x or y (world units) of an object in the dump of a frame.
    static float Pos(Play p, int frame, string path, int axis)
    {
        string h = frame + " dump " + path + " (", l = p.Lines.Single(x => x.StartsWith(h)).Substring(h.Length);
        string[] v = l.Substring(0, l.IndexOf(')')).Split(',');
        return float.Parse(v[axis], CultureInfo.InvariantCulture);
    }
    static bool Shown(Play p, int frame, string path) { return p.Lines.Any(x => x.StartsWith(frame + " dump " + path + " (")); }
    const string My = "ScrollParent/My_1P";

    // The fight that clears stage 0: four jabs for the enemy, walk on, four for the key carrier, pick up the key, Up at the door.
    static string Clear()
    {
        string s = string.Join("\n", Enumerable.Range(0, 10).Select(i => (40 + i * 10) + " X")) + "\n140-260 RightArrow\n";
        s += string.Join("\n", Enumerable.Range(0, 24).Select(i => (265 + i * 10) + " X"));
        return s + "\n500-635 RightArrow\n645 UpArrow\n";
    }

    [Fact]
    public void Enter_PlayerStandsOnTheFloorWithTheHudAndTheAreaTune()
    {
        Play p = Act(null, 60, Play.Dumps(2, 59));
        p.NoErrors();
        Assert.Equal(1, p.Frame("scene game"));
        Assert.Equal(2, p.Frame("BGM O_TJ_ralvedor 0.5"));
        Assert.Equal(-0.88f, Pos(p, 2, My, 1));
        Assert.Equal(-0.88f, Pos(p, 59, My, 1));
        Assert.Contains(p.Lines, l => l.StartsWith("59 dump UI_0/Life/L ") && l.EndsWith("sprite=mylife_0"));
        Assert.Contains(p.Lines, l => l.StartsWith("59 dump UI_1/Zanki ") && l.EndsWith("sprite=myzanki_0"));
        Assert.Contains(p.Lines, l => l.StartsWith("59 dump UI_4/Key_0 ") && l.EndsWith("sprite=key_0"));
        Assert.False(Shown(p, 59, "UI_2"));
        Assert.Equal(720, ((int[])p.Static("Game_WarpJudge", "pllife"))[0]);
        Assert.Equal(1, p.Static("Game_WarpJudge", "misskey"));
        Assert.Equal("Play", p.Static("Game_WarpJudge", "gameflag").ToString());
        // A new game from the title (1 player, file 1) comes to the same place.
        Play t = Play.Run("300 Space\n360 Return\n370 Return\n380 Return\n", "--frames", "560", "--dump", "560");
        t.NoErrors();
        Assert.Contains(t.Frame("scene game") + 1 + " BGM O_TJ_ralvedor 0.5", t.Lines);
        Assert.Equal(-0.88f, Pos(t, 560, My, 1));
    }

    [Fact]
    public void Move_WalkTurnCrouchRunAndJumpHigherWhileHeld()
    {
        Play p = Act("40 C\n70-75 LeftArrow\n80 X\n90-100 DownArrow\n110-112 RightArrow\n116-130 RightArrow\n", 132, Play.Dumps(50, 69, 76, 82, 131));
        p.NoErrors();
        Assert.Equal(41, p.Frame("SE Pl_Jump 0.75"));
        Assert.True(Pos(p, 76, My, 0) < Pos(p, 69, My, 0));
        // Facing follows: after walking left the jab comes out on the left.
        Assert.True(Pos(p, 82, "ScrollParent/EnemyParent/En_080(Clone)", 0) < Pos(p, 82, My, 0));
        Assert.Equal(91, p.Frame("SE Pl_Sit 0.75"));
        Assert.Equal(117, p.Frame("SE Pl_Dash 0.75"));
        Assert.True(Pos(p, 131, My, 0) > Pos(p, 82, My, 0));
        Play held = Act("40-70 C\n", 51, Play.Dumps(50));
        Assert.True(Pos(held, 50, My, 1) > Pos(p, 50, My, 1) + 0.2f);
    }

    [Fact]
    public void Attack_PunchesKicksAndWaveWithTheirHitboxes()
    {
        Play p = Act("40 X\n60 RightArrow X\n80-82 LeftArrow\n85-90 LeftArrow\n88 X\n135-165 X\n", 170, Play.Dumps(42, 92));
        p.NoErrors();
        Assert.Equal(new[] { 41, 61, 86, 89, 167 }, new[] { "Pl_Jab", "Pl_Straight", "Pl_Dash", "Pl_Hook", "Pl_Wave" }.Select(s => p.Frame("SE " + s + " 0.75")));
        Assert.True(Shown(p, 42, "ScrollParent/EnemyParent/En_080(Clone)"));   // Pe_Jab
        Assert.True(Shown(p, 92, "ScrollParent/EnemyParent/En_082(Clone)"));   // Pe_Hook
        Assert.Equal(41, Act("40 Z\n", 45).Frame("SE Pl_Kick_Short 0.75"));
        Assert.Equal(47, Act("40 C\n46 Z\n", 50).Frame("SE Pl_Kick_Long 0.75"));
    }

    // A kick, a straight and a charged wave (level 1) each hurt the walker with their own sound; stage 5: a kick breaks the
    // turret's shot (hurt by kicks only) and keeps the player whole, a jab does not.
    [Fact]
    public void Attack_KickStraightAndWaveHurtAndOnlyAKickBreaksAShot()
    {
        foreach (string[] a in new[] { new[] { "112 Z", "Kick" }, new[] { "100 RightArrow X", "Straight" }, new[] { "10-120 X", "Straight" } })
            Assert.True(Act(a[0] + "\n", 150).Has("SE En_Damage_" + a[1] + " 0.75"), a[0]);
        Play kick = Act("80 Z\n", 90, "--set", "actionStage=6"), jab = Act("80 X\n", 90, "--set", "actionStage=6");
        Assert.True(kick.Has("SE En_Damage_Kick 0.75") && !kick.Has("SE Pl_Damage"));
        Assert.True(!jab.Has("SE En_Damage_Jab") && jab.Has("SE Pl_Damage"));
    }

    [Fact]
    public void Enemies_SpawnAsTheViewReachesThemHurtDieAndComeBack()
    {
        string jab = string.Join("\n", Enumerable.Range(0, 10).Select(i => (40 + i * 10) + " X"));
        Play p = Act(jab + "\n140-380 RightArrow\n440-600 LeftArrow\n", 480, Play.Dumps(30, 200, 260, 430, 476));
        p.NoErrors();
        const string En = "ScrollParent/EnemyParent/En_000(Clone)";
        // The enemy in view is out at once; the key carrier further right waits until the view reaches it.
        Assert.Single(p.Lines, l => l.StartsWith("30 dump " + En + " ("));
        Assert.Equal(129, p.Frame("SE En_Lost 0.75"));
        Assert.Equal(4, p.Lines.Count(l => l.EndsWith("SE En_Damage_Jab 0.75")));
        Assert.False(Shown(p, 200, En));
        Assert.True(Shown(p, 260, En));
        // Both gone by 430 (the carrier walked off screen); the beaten one is back when the view returns to it after its wait.
        Assert.False(Shown(p, 430, En));
        Assert.InRange((Pos(p, 476, En, 0) - Pos(p, 476, "ScrollParent", 0)) * 100, 240, 270);
        // Contact hurts: life down once, then the invincible frames.
        Play hurt = Act(null, 200);
        Assert.Single(hurt.Lines, l => l.EndsWith("SE Pl_Damage 0.75"));
        Assert.Equal(600, ((int[])hurt.Static("Game_WarpJudge", "pllife"))[0]);
    }

    [Fact]
    public void KeyAndDoor_TheCarrierDropsTheKeyTheDoorOpensAndClearingSavesStage1()
    {
        Play p = Act(Clear(), 720);
        p.NoErrors();
        Assert.Equal(529, p.Frame("SE Pl_Key 0.75"));
        Assert.Equal(529, p.Frame("SE Pl_KeyComplete 0.75"));
        Assert.Equal(646, p.Frame("SE Pl_DoorOpen 0.75"));
        int scene = p.Lines.FindIndex(l => l.EndsWith(" scene game") && !l.StartsWith("1 "));
        Assert.True(scene > 0 && p.Lines[scene - 1].EndsWith("PlayerPrefs.Save"));
        Assert.Equal("BGM O_Title 0.5", p.Lines[scene + 1].Substring(p.Lines[scene + 1].IndexOf(' ') + 1));
        Assert.Equal(1, p.Static("Game_WarpJudge", "stage"));
        Assert.Equal("1", p.SavedPrefs()["F1_Stage"]);
        // Without the key the door stays shut: Up there does nothing.
        Play shut = Act("40-200 RightArrow\n400-420 RightArrow\n430 UpArrow\n", 500);
        Assert.False(shut.Has("Pl_DoorOpen"));
    }

    [Fact]
    public void Death_LifeZeroOrAFallCostsALifeAndTheLastOneLoadsOver()
    {
        Play p = Act(null, 300, "--set", "lLife=100", "--dump", "299");
        p.NoErrors();
        Assert.Equal(163, p.Frame("SE Pl_Damage 0.75"));
        Assert.Equal(198, p.Frame("SE Pl_Lost 0.75"));
        Assert.Equal(2, ((int[])p.Static("Game_WarpJudge", "plzanki"))[0]);
        Assert.Equal(720, ((int[])p.Static("Game_WarpJudge", "pllife"))[0]);
        Assert.Contains("299 dump " + My + " (0, 0, 0)", p.Lines);   // comeback flight from the screen centre
        Play fall = Act("40-44 RightArrow\n50-400 RightArrow\n", 330, Play.Dumps(300));
        Assert.True(Pos(fall, 300, My, 1) < -0.88f);
        Assert.Equal(301, fall.Frame("SE Pl_Lost 0.75"));
        Assert.Equal(2, ((int[])fall.Static("Game_WarpJudge", "plzanki"))[0]);
        // Stage 1 has a block coming down on the start point: crushed with full life.
        Play crush = Act(null, 190, "--set", "actionStage=2");
        Assert.Equal(new[] { 100, 135 }, new[] { "Pl_Damage", "Pl_Lost" }.Select(s => crush.Frame("SE " + s + " 0.75")));
        Assert.Equal(2, ((int[])crush.Static("Game_WarpJudge", "plzanki"))[0]);
        Play over = Act(null, 380, "--set", "lLife=100", "--set", "lZanki=1");
        Assert.Equal(163, over.Frame("BGM stop O_TJ_ralvedor"));
        Assert.Equal(372, over.Frame("scene over"));
    }

    [Fact]
    public void Pause_The1PKeyFreezesAndShowsThePauseSpriteFiveJumpsLeaveStageSelectPlay()
    {
        Play p = Act("60 Return\n70 KeypadEnter\n110 Return\n", 126, Play.Dumps(59, 61, 100, 111, 125));
        p.NoErrors();
        const string En = "ScrollParent/EnemyParent/En_000(Clone)";
        Assert.Equal(new[] { 61, 111 }, p.Lines.Where(l => l.EndsWith("SE Sy_Pause 0.75")).Select(l => int.Parse(l.Split(' ')[0])));
        Assert.Contains(p.Lines, l => l.StartsWith("61 dump Pause ") && l.EndsWith("sprite=pause"));
        Assert.Contains("59 dump Pause (0, 0, 0)", p.Lines);
        Assert.Contains("111 dump Pause (0, 0, 0)", p.Lines);
        Assert.Equal(Pos(p, 61, En, 0), Pos(p, 100, En, 0));
        Assert.NotEqual(Pos(p, 111, En, 0), Pos(p, 125, En, 0));
        string jumps = "60 Return\n70 C\n75 C\n80 C\n85 C\n90 C\n";
        Play esc = Act(jumps, 125, "--set", "stageSelect=true");
        Assert.Equal(91, esc.Frame("SE Sy_Cancel 0.75"));
        Assert.Equal(120, esc.Frame("scene map"));
        Assert.False(Act(jumps, 125).Has("scene map"));
    }

    [Fact]
    public void Pad_StickAndButtonsDriveThePlayer()
    {
        Play p = Act("40-60 axis X_1P 1\n70 Joystick1Button3\n100-110 axis Y_1P -1\n120 Joystick1Button2\n140 Joystick1Button8\n", 145, Play.Dumps(39, 61));
        p.NoErrors();
        Assert.True(Pos(p, 61, My, 0) > Pos(p, 39, My, 0));
        Assert.Equal(new[] { 71, 101, 121, 141 }, new[] { "Pl_Jump", "Pl_Sit", "Pl_Jab", "Sy_Pause" }.Select(s => p.Frame("SE " + s + " 0.75")));
    }

    [Fact]
    public void TwoPlayers_2PJoinsMovesOnItsOwnKeysAndADeadPlayerTakesAPartnersLife()
    {
        Play p = Act("60 Keypad3\n100-130 Keypad4\n", 132, Play.Dumps(59, 62, 100, 131));
        p.NoErrors();
        Assert.Equal("Double", p.Static("Game_WarpJudge", "playercnt").ToString());
        Assert.False(Shown(p, 59, "UI_2"));
        Assert.True(Shown(p, 62, "UI_2"));
        Assert.Contains("62 dump ScrollParent/My_2P (0, 0, 0)", p.Lines);
        Assert.True(Pos(p, 131, "ScrollParent/My_2P", 0) < Pos(p, 100, "ScrollParent/My_2P", 0));
        Assert.Equal(Pos(p, 100, My, 0), Pos(p, 131, My, 0));
        // 1P dies with no lives left while 2P has three: no miss, and a jump press brings 1P back with one of 2P's.
        Play r = Act("400 C\n", 410, "--set", "player=Double", "--set", "lZanki=1", "--set", "lLife=100", "--dump", "405");
        r.NoErrors();
        Assert.False(r.Has("BGM stop"));
        Assert.Contains("405 dump " + My + " (0, 0, 0)", r.Lines);
        Assert.Equal(new[] { 1, 2 }, (int[])r.Static("Game_WarpJudge", "plzanki"));
        Assert.True(((bool[])r.Static("Game_WarpJudge", "pllive"))[0]);
        // A partner down to its last life has none to give.
        Play none = Act("400 C\n", 410, "--set", "player=Double", "--set", "lZanki=1", "--set", "lLife=100", "--set", "rZanki=1");
        Assert.False(((bool[])none.Static("Game_WarpJudge", "pllive"))[0]);
        Assert.Equal(new[] { 0, 1 }, (int[])none.Static("Game_WarpJudge", "plzanki"));
    }

    [Fact]
    public void Field_ChipsOffScreenOrEmptyAreHiddenAndFollowTheView()
    {
        const string F = "ScrollParent/FieldParent/Field(Clone)/Chip_";
        Play p = Act("40-44 RightArrow\n50-180 RightArrow\n", 182, Play.Dumps(39, 181));
        p.NoErrors();
        Assert.True(Shown(p, 39, F + "1_1"));
        Assert.False(Shown(p, 39, F + "40_1"));   // off screen
        Assert.False(Shown(p, 39, F + "3_2"));    // empty cell
        Assert.True(Shown(p, 181, F + "40_1"));
        Assert.False(Shown(p, 181, F + "1_1"));
        Assert.Contains(p.Lines, l => l.StartsWith("181 dump " + F + "36_5 ") && l.EndsWith("sprite=chip0_2_9"));   // the door's top
    }
}
