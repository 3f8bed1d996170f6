/// <summary>
/// Every enum the game uses, nested in one global holder so call sites write Enum.X.Y.
/// Values the code depends on are noted; the rest only need to be distinct.
/// System.Enum is still reachable as System.Enum.
/// </summary>
public static class Enum {

	//---------------- システム ----------------

	// keyconf/padconf slot order; the pad slots are the last four (Jump..Pause).
	public enum Buttons { Up = 0, Down = 1, Left = 2, Right = 3, Jump = 4, Punch = 5, Kick = 6, Pause = 7 }
	// None is the idle value MenuCtrl.GetAction returns when nothing was pressed.
	public enum MenuActions { None = 0, Decision = 1, Left = 2, Right = 3, Back = 4 }
	// Indexes coursorstack[20], so every value stays below 20.
	public enum TitleMenus {
		Title = 0, PlayerCount = 1, File = 2, FileDelete = 3, FileDeleteReally = 4, Option = 5,
		ConfigA = 6, ConfigB = 7, Configing = 8, Volume = 9, Sound = 10, Start = 11
	}
	// Save slots; the PlayerPrefs key uses value + 1 (F1..F4).
	public enum Files { File1 = 0, File2 = 1, File3 = 2, File4 = 3 }
	// (int)playercnt + 1 is the number of players.
	public enum Players { Single = 0, Double = 1 }
	// Index of the pl000/pl001 sprite sheets.
	public enum PlCharas { Kiori = 0, Shiori = 1 }
	// Saved as int; lap 0 is the first lap.
	public enum Laps { Normal = 0, Extra = 1 }
	// Indexes enddemoflag[6].
	public enum Demos { Boss_Kureha = 0, Defeat_Kureha = 1, Boss_KurehaEX = 2, Defeat_KurehaEX = 3, Meet_Fuki = 4, ExtraMessage = 5 }
	public enum DebugModes { Title = 0, Map = 1, Action = 2, Demo = 3, Over = 4, Staff = 5 }
	public enum GameFlags { Load = 0, Play = 1, Next = 2, Clear = 3, Miss = 4, Escape = 5 }
	// Indexes Game_HelpTalk.endtalkflag[44]; only the talks named in code are listed.
	public enum HelpTalks { Eb_DiWingLap1 = 16, Di_Gyro_D = 25 }
	public enum TalkVoices { Kureha = 0, Narumitsu = 1, Haruma = 2, Fuki = 3, Monka_Male = 4, Monka_Female = 5 }

	// Indexes SoundManager.bgmtrack; the sound test plays tracks 0..13 by number.
	// The other tracks are named only in the stage CSV files.
	public enum BGM { None = -1, O_TJ_ralvedor = 0, O_Title = 1, O_Ending = 2, O_Staff = 3, O_Stage = 4, O_Boss = 5 }
	// Indexes SoundManager.setrack (below 200); the sound test plays 0..66.
	public enum SE {
		None = -1,
		Sy_Decision_A = 0, Sy_Decision_B, Sy_Cancel, Sy_Select, Sy_DontSel, Sy_Pause, Sy_FileDelete,
		Pl_Walk, Pl_Dash, Pl_Jump, Pl_Sit, Pl_Stand, Pl_Jab, Pl_Straight, Pl_Hook,
		Pl_Charge_Low, Pl_Charge_Middle, Pl_Charge_High, Pl_Wave, Pl_Kick_Short, Pl_Kick_Long,
		Pl_Damage, Pl_Lost, Pl_Item, Pl_Key, Pl_KeyComplete, Pl_DoorOpen, Pl_DoorClose,
		En_Stand, En_Jump, En_Dash, En_Jab, En_Kick, En_FinalKick, En_Shot, En_Cannon,
		En_Charge, En_Wave, En_Spin, En_Chain, En_Crush, En_Laser_Low, En_Lightning,
		En_BlockCatch, En_BlockThrow, En_Cont, En_Guard, En_Lost,
		En_Damage_Jab, En_Damage_Straight, En_Damage_Hook, En_Damage_Kick,
		At_Bomb, At_Block, At_Fire, Bg_Shutter, Mo_Walk, Mo_GateOpen,
		// Spare slots so the sound test's 67 positions all have a value.
		Spare_58, Spare_59, Spare_60, Spare_61, Spare_62, Spare_63, Spare_64, Spare_65, Spare_66
	}

	// Index of Game_StageInit.bgChr.
	public enum BackGraphics { Entrance = 0, Out_Hor = 1, DarkGray_Hor = 2, DarkGray_BossA = 3, DarkGray_BossB = 4, LightBrown_Boss = 5, DarkBrown_BossB = 6 }
	// Tileset number passed to BGParent.ChangeScr.
	// Light has no branch of its own, so it takes the shared tile table (rails, conveyors).
	public enum FieldPalletes { Entrance = 0, Mech = 1, Out = 2, Light = 3 }
	// 0 is the default from a failed CSV parse.
	public enum ScrollTypeX { Free = 0, ManualRight = 1, ManualLeft = 2, AutoRight = 3, AutoLeft = 4 }
	public enum ScrollTypeY { Free = 0, ManualUp = 1, ManualDown = 2, AutoUp = 3, AutoDown = 4 }
	public enum FieldGoWaits { Wait = 0, Go = 1 }
	// Straight ("s") moves by vectors, Rail by the rail path.
	public enum FieldStraightRails { Straight = 0, Rail = 1 }
	// The default 0 means no solid tile.
	public enum BGHitTypes { None = 0, Horizon = 1 }
	// 0-based Game_WarpJudge.area.
	public enum Areas { One = 0, Two = 1, Three = 2, Four = 3, Five = 4, Six = 5 }
	public enum Stages { Boss = 23 }

	//---------------- プレイヤー ----------------

	// None must stay 0; attack n uses slot n - 1 of pfas, pfac and pfae.
	public enum MyAttackNums { None = 0, Jab = 1, Straight = 2, Hook = 3, WaveCharge = 4, Wave = 5, Step = 6, Tornado = 7, Sliding = 8, Drill = 9, Wheel = 10, Drop = 11 }
	public enum MyAttackHokos { Front = 0, Up = 1, Down = 2, Sit = 3, FrontUp = 4, FrontDown = 5 }
	// 0 means grounded; Vc is the landing value and equals Stand.
	public enum MyJumps { Stand = 0, Vc = 0, Jump = 1 }
	// Live must stay 0.
	public enum MyDies { Live = 0, Defeat = 1, Fall = 2, ScrollOut = 3 }
	// NotClear must stay 0.
	public enum MyClears { NotClear = 0, In = 1, Vanish = 2 }
	public enum MyHitPacks { Stand = 0, Sit = 1, Step = 2, Sliding = 3 }
	public enum MyRuns { None = 0 }
	// Signal values passed through cvx; Game_SpHitBG writes 100 to 500.
	public enum MyEnemyExchanges { Goal = 100, GoalSound = 200, GoalAvoid = 300, HitSound = 400, HitSoundAmbush = 500 }

	//---------------- 敵共通 ----------------

	// Enemy number = index of the En_NNN prefab and enNNN_k sprites, so every enemy is in 0..199.
	// __1P__/__2P__ give player id -(int)num - 1. 50..63 are the bosses, 90..113 the enemy shots,
	// and up to 73 count as regular enemies. 12, 15, 91, 105 and 150 lend their sprites.
	public enum EnemyNums {
		__2P__ = -2, __1P__ = -1,
		Shoumou = 0, Shousha = 1, Shouen = 2, Chouyakusenrin = 4, Yousenrin = 5, Maishakyuu = 6,
		SphereRoll = 8, Shinsharin = 9, Hiyou = 10, Buen = 11,
		SenkuusuiA = 12, SenkuusuiB = 13, SenshasuiA = 15, SenshasuiB = 16, Raisen = 17, RaijinhekiMini = 18,
		Hecchi = 19, Cont = 20,
		Di_Jab = 50, Di_Jet = 51, Di_Block = 52, Di_Beam = 53, Di_Chain = 54, Di_Wing = 55, Di_Gyro = 56,
		Di_Saw = 57, Di_SpinTackle = 58, Di_Blast = 59, Di_Drill = 60, RaijinhekiBig = 61, Raiunten = 62, Kureha = 63,
		Item = 74, Goal = 75, WarpPoint = 76, Ee_GoalLock = 77, KeyTrap = 78, LightningTrap = 79,
		Pe_Jab = 80, Pe_Straight = 81, Pe_Hook = 82, Pe_Wave = 83, Pe_Kick = 84, Pe_Camera = 85,
		Ee_Near = 90, Ee_ShotS = 91, Ee_ShotFP = 92, Ee_ShotB = 93, Ee_ShotFD = 94, Ee_ShotW = 95,
		Ee_LaserS = 96, Ee_LaserL = 97, Ee_BlockBig = 98, Ee_BlockPiece = 99, Ee_BlockMini = 100,
		Ee_Wave = 101, Ee_WingHor = 102, Ee_WingVer = 103, Ee_Gyro = 104,
		Ee_SawS = 105, Ee_SawFP = 106, Ee_SawB = 107, Ee_SawFD = 108, Ee_SawW = 109,
		Ee_Fire = 110, Ee_Drill = 111, Ee_Blaze = 112, Ee_Lightning = 113,
		Ee_RaijinhekiJaw = 114, Ee_RaijinhekiFang = 115,
		Ef_Clash = 147, Ef_Debris = 148, Ef_Hit = 149, Ef_ShineS = 150, Ef_ShineF = 151, Ef_ShineIC = 152, Ef_ShineOC = 153
	}
	public enum EnemyHits { None = 0, Enemy = 1, Lift = 2, Attack = 3 }
	public enum AttackHits { None = 0, Damage = 1, DamageKickOnly = 2, Guard = 3 }
	public enum EnemyJumpWeights { Light = 0, VLight = 1 }
	// Debris type: 0 white, 1 black.
	public enum EnemyBodyColors { White = 0, Black = 1, Yellow = 2 }
	// None must stay 0.
	public enum EnemyCliffs { None = 0, Drop = 1, VDrop = 2, Jump = 3, VJump = 4, Turn = 5, VTurn = 6, DiBeam = 7 }
	public enum EnemyEdges { None = 0, Field = 1, Screen = 2 }
	// conv is an int; its values are listed in Game_SpHitBG.
	public enum EnemyConvs { }
	// 0 and 1 are player indexes, so these stay above 1.
	public enum EnemyTargetUpdates { XNear = 2, YNear = 3, ANear = 4 }
	// Facing as the int hoko uses it.
	public static class Hokos {
		public const int Left = -1, Right = 1;
	}

	//---------------- 敵個別 ----------------

	// Key must stay 0; sprite = type * 2.
	public enum EnemyItemTypes { Key = 0, LifeS = 1, LifeL = 2, Dougi = 3, VanishKey = 4 }
	public enum EnemyGoalTypes { In = 0, Out = 1 }
	// InLock 0, Open 1 and Close 2 are tested as numbers.
	public enum EnemyGoalMoves { InLock = 0, Open = 1, Close = 2, Show = 3, OutLock = 4 }
	// Frames of the Goal sprite sheet.
	public enum EnemyGoalChrs { Door = 0, Open_1 = 1, Open_2 = 2, Open_3 = 3, Open_4 = 4, Open_5 = 5, Open_6 = 6, Open_7 = 7, Open_8 = 8, OpenLast_2 = 9, Smoke = 10 }
	public enum EnemyWarpPointTypes { Normal = 0, OutOnly = 1 }
	// Size = sprite group of the shot sheet.
	public enum EnemyEeShotSSizes { XSmall = 0, Small = 1, Medium = 2 }
	// Di_Beam passes size 0.
	public enum EnemyEeWaveSizes { Small = 0, Medium = 1, Large = 2 }
	public enum EnemySphereRollSizes { Medium = 0, Large = 1 }
	public enum EnemyEeGyroActs { Go = 0, Back = 1 }
	public enum EnemyHiyouHokos { Up = 0, Down = 1, Right = 2, Left = 3, TargetVer = 4, TargetHor = 5 }
	public enum EnemyMaishakyuuHokos { Up = 0, Down = 1, Right = 2, Left = 3 }
	public enum EnemySenkuusuiAHokos { Right = 0, UpRight = 1, Up = 2, UpLeft = 3, Left = 4, DownLeft = 5, Down = 6, DownRight = 7 }
	// Cycled with (act[1] + 1) % 4.
	public enum EnemySenkuusuiAActs { AStraight = 0, ATurn = 1, BStraight = 2, BTurn = 3 }
	public enum EnemyRaisenActs { Wait = 0, Shot = 1 }
	public enum EnemyRaiuntenActs { StartWait = 0, Shot = 1, BlastLeft = 2, BlastRight = 3 }
	public enum EnemyRaijinhekiBigActs { Wait = 0, WaitNoLaser = 1, SpreadShot = 2, AccelShot = 3, Laser = 4 }

	// Boss states, kept in act[1]; Di_Saw also picks one by adding to its number.
	public enum EnemyDiJabActs { Walk = 0, FastShot = 1, LowJumpToShot = 2, StrongShot = 3, FrontJump = 4, BackJump = 5, FrontJumpingShot = 6, BackJumpingShot = 7 }
	public enum EnemyDiJetActs { StartWait = 0, FastMove = 1, SlowMove = 2, TackleStart = 3, Tackle = 4, TackleEnd = 5, SpreadShot = 6, AllRangeShot = 7 }
	public enum EnemyDiBlockActs { StartWait = 0, HorJump = 1, UpJump = 2, DownJump = 3, BlockCall = 4, BlockCatch = 5, BlockThrow = 6, WaitToBoxShot = 7, BoxShot = 8 }
	public enum EnemyDiBeamActs { Walk = 0, WaitToWalk = 1, Shot = 2, Wave = 3 }
	public enum EnemyDiChainActs { Walk = 0, WaitToWalk = 1, Dash = 2, Shot = 3, Fly = 4 }
	public enum EnemyDiWingActs { Walk = 0, WaitToShot = 1, Shot = 2, WaitToFly = 3, FlyStart = 4, Fly = 5, FlyEnd = 6 }
	public enum EnemyDiGyroActs {
		StartWait = 0, VerMove = 1, HorMove = 2, WaitToVerMoveThrow = 3, VerMoveThrow = 4, WaitToStopThrow = 5,
		StopThrow = 6, SpinStart = 7, Spin = 8, TackleStart = 9, Tackle = 10, TackleEnd = 11
	}
	// Slots of act[] (float[10]) that Di_Gyro uses as state and timer.
	public enum EnemyDiGyroParameters { ActFlag = 1, ActTime = 2 }
	public enum EnemyDiSawActs { StartWait = 0, MoveToShot = 1, StraightSpreadShot = 2, StraightRapidShot = 3, ParabolaSpreadShot = 4, ParabolaRapidShot = 5, TackleStart = 6, Tackle = 7, TackleEnd = 8 }
	public enum EnemyDiSpinTackleActs { StartWait = 0, SpinStart = 1, Spin = 2, SpinPause = 3, SpinEnd = 4, Shot = 5, Walk = 6 }
	public enum EnemyDiBlastActs { StartWait = 0, Walk = 1, JumpToHide = 2, HideShow = 3, ShowDrop = 4, ShowFall = 5, ChargeToShowDrop = 6, ChargeToFire = 7, Fire = 8 }
	public enum EnemyDiDrillActs { StartWait = 0, Dash = 1, LowJump = 2, HighJump = 3, Crush = 4, RapidShot = 5, StrongShot = 6 }
	public enum EnemyKurehaActs {
		StartWait = 0, Straight = 1, Jab = 2, DashToJab = 3, AfterDashToJab = 4, BackStepToDash = 5,
		LowFowJumpingChop = 6, MediumVerJumpingChop = 7, WheelHeelKick = 8, ThunderDrop = 9,
		SlashUpperWave = 10, MediumVerJumpToSlashEarthPunch = 11, SlashEarthPunch = 12, BlazeSlide = 13,
		SuperDashToBlitzSpinKick = 14, FowStepToBlitzSpinKick = 15, BlitzSpinKick = 16
	}
	// Frames of Kureha's sheet (en063). Runs stay contiguous: code adds to StepForward1f,
	// ThunderDrop1f and BlazeSlide1f, and ThunderDrop2f..5f sit between 1f and 6f.
	public enum KurehaChrCytNum {
		StandWait = 0, Combat = 1, StepForward1f = 2, Jump = 4, Fall = 5, Handgun1f = 6, Handgun2f = 7,
		Chop = 8, ChopJump1f = 9, ChopJump2f = 10, ChopFall = 11,
		WheelHeelKick1f = 12, WheelHeelKickJump1f = 13, WheelHeelKickJump2f = 14, WheelHeelKickJump3f = 15,
		WheelHeelKickJump4f = 16, WheelHeelKickFall = 17,
		ThunderDrop1f = 18, ThunderDrop6f = 23, ThunderDrop7f = 24, ThunderDrop8f = 25,
		SlashUpperWaveStand = 26, SlashUpperWaveJump1f = 27, SlashUpperWaveJump2f = 28, SlashUpperWaveFall = 29,
		SlashEarthPunchStand = 30, BlazeSlide1f = 31,
		BlitzSpinKicnk = 33, BlitzSpinKickStand1f = 34, BlitzSpinKickStand2f = 35, BlitzSpinKickStand3f = 36,
		BlitzSpinKickStand4f = 37, BlitzSpinKickStand5f = 38, BlitzSpinKickJump1f = 39,
		ConfusionOrLostOrShortSliedReady = 40, Lost = 41
	}

	//---------------- キー表示 ----------------

	// Display name per UnityEngine.KeyCode value; "" where Unity has no key.
	public static readonly string[] KeyCodeStrings = MakeKeyCodeStrings();

	static string[] MakeKeyCodeStrings() {
		string[] s = new string[510];
		for(int i = 0; i < s.Length; i++) s[i] = "";
		s[8] = "Backspace"; s[9] = "Tab"; s[12] = "Clear"; s[13] = "Return"; s[19] = "Pause"; s[27] = "Escape"; s[32] = "Space";
		string[] punct = { "!", "\"", "#", "$", "%", "&", "'", "(", ")", "*", "+", ",", "-", ".", "/" };
		for(int i = 0; i < punct.Length; i++) s[33 + i] = punct[i];
		for(int i = 0; i < 10; i++) s[48 + i] = i.ToString();
		s[58] = ":"; s[59] = ";"; s[60] = "<"; s[61] = "="; s[62] = ">"; s[63] = "?"; s[64] = "@";
		s[91] = "["; s[92] = "\\"; s[93] = "]"; s[94] = "^"; s[95] = "_"; s[96] = "`";
		for(int i = 0; i < 26; i++) s[97 + i] = ((char)('A' + i)).ToString();
		s[123] = "{"; s[124] = "|"; s[125] = "}"; s[126] = "~"; s[127] = "Delete";
		for(int i = 0; i < 10; i++) s[256 + i] = "Num" + i;
		s[266] = "Num."; s[267] = "Num/"; s[268] = "Num*"; s[269] = "Num-"; s[270] = "Num+"; s[271] = "NumEnter"; s[272] = "Num=";
		s[273] = "Up"; s[274] = "Down"; s[275] = "Right"; s[276] = "Left";
		s[277] = "Insert"; s[278] = "Home"; s[279] = "End"; s[280] = "PageUp"; s[281] = "PageDown";
		for(int i = 0; i < 15; i++) s[282 + i] = "F" + (i + 1);
		s[300] = "NumLock"; s[301] = "CapsLock"; s[302] = "ScrollLock";
		s[303] = "RShift"; s[304] = "LShift"; s[305] = "RCtrl"; s[306] = "LCtrl"; s[307] = "RAlt"; s[308] = "LAlt";
		s[309] = "RCmd"; s[310] = "LCmd"; s[311] = "LWin"; s[312] = "RWin"; s[313] = "AltGr";
		s[315] = "Help"; s[316] = "Print"; s[317] = "SysReq"; s[318] = "Break"; s[319] = "Menu";
		for(int i = 0; i < 7; i++) s[323 + i] = "Mouse" + i;
		// 330..349 any joystick, then 20 buttons for each of joysticks 1..8.
		for(int i = 0; i < 20; i++) s[330 + i] = "Pad" + i;
		for(int j = 1; j <= 8; j++) {
			for(int i = 0; i < 20; i++) s[330 + j * 20 + i] = "Pad" + j + "-" + i;
		}
		return s;
	}
}
