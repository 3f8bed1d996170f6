/*
 * Runs the short story scenes shown between stages. Start sets up to 32 sprite slots, a backdrop
 * and a tile background according to the static demonum and the player setup. Update then steps
 * through talks by index: for each talknum it first runs a scripted action (walks, or chains of
 * sprites falling or rising), and once that action clears talkf[0] it shows the matching line and
 * waits for a key press before moving talknum on. Animation state lives in the objectAct counters,
 * where -1 means idle; Update, WalkObject and JumpObject all read and write them. When a line
 * index runs past the script, a fade-out is requested. Once the fade flag clears, Update picks the
 * next scene, and it chains some demos by rewriting the static demonum before reloading.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// デモシーンで使用される各種動作を処理する
/// </summary>
public class Demo_ButtonCtrl : MonoBehaviour
{
	/// <summary>
	/// どのデモシーンかのフラグ
	/// </summary>
	public static Enum.Demos demonum;
	/// <summary>
	/// 現在のトークパートを示す
	/// </summary>
	public static int talknum;
	/// <summary>
	/// トークシーケンスが起動したかのフラグ
	/// </summary>
	private bool[] talkf = new bool[2];
	/// <summary>
	/// フェードアウトが完了した場合はシーンをロードする
	/// </summary>
	private bool sceneloadflag;
	/// <summary>
	/// 背景アニメーションの各オブジェクト情報
	/// </summary>
	private List<int[]> bgAct = new List<int[]>(2);
	/// <summary>
	/// オブジェクトのアニメーションに使用される各情報配列。argment[0][*]はデフォルトで使用、残りの配列は任意
	/// </summary>
	private List<int[]> objectAct = new List<int[]>(32);
	/// <summary>
	/// オブジェクトの画像情報の配列
	/// </summary>
	private List<Sprite[]> objectChr = new List<Sprite[]>(32);
	/// <summary>
	/// 背景画像のアニメーション情報
	/// </summary>
	private int[] distAct;
	/// <summary>
	/// 背景画像
	/// </summary>
	private Sprite[] distChr;
	/// <summary>
	/// レイアウトCSVの情報を参照するための変数
	/// </summary>
	private CSVReader csvCB = new CSVReader();
	/// <summary>
	/// 背面の背景に使用するスクリプト
	/// </summary>
	private BGParent[] bgBGP = new BGParent[2];
	/// <summary>
	/// オブジェクトを格納した親オブジェクト
	/// </summary>
	private UnityEngine.Transform[] objectTR = new UnityEngine.Transform[32];
	/// <summary>
	/// オブジェクトを格納した親オブジェクトのスプライトレンダラー
	/// </summary>
	private SpriteRenderer[] objectSR = new SpriteRenderer[32];
	/// <summary>
	/// 背景画像の親オブジェクト
	/// </summary>
	private Transform distTR;
	/// <summary>
	/// 背景画像の親オブジェクトのスプライトレンダラー
	/// </summary>
	private SpriteRenderer distSR;
	/// <summary>
	/// ストーリートークのコンポーネント
	/// </summary>
	private CharaTalk storydCT;
	/// <summary>
	/// サウンド管理用スクリプト
	/// </summary>
	private SoundManager soundM;
	
	/// <summary>
	/// それぞれのデモに応じた初期設定を行う
	/// </summary>
	void Start()
	{
		// Every scene object is found by name once, here. GameObject.Find returns null for a
		// missing name, so DistG, BG_0, BG_1, Object_0 to Object_31, Talk_Parent and SoundManager
		// must all exist, or the member access that follows throws.
		distTR = GameObject.Find("DistG").transform;
		distSR = GameObject.Find("DistG").GetComponent<SpriteRenderer>();
		for(int b = 0; b < 2; b++)
		{
			bgBGP[b] = GameObject.Find("BG_" + b).GetComponent<BGParent>();
		}
		// Slot o is bound to the object named "Object_" + o, so slot numbers 0 to 31 map one to
		// one onto scene objects. SetPos, SetChr and the flip and colour helpers index these two
		// arrays directly by slot.
		for(int o = 0; o < 32; o++)
		{
			objectTR[o] = GameObject.Find("Object_" + o).transform;
			objectSR[o] = objectTR[o].gameObject.GetComponent<SpriteRenderer>();
		}
		storydCT = GameObject.Find("Talk_Parent").GetComponent<CharaTalk>();
		// The talk window starts hidden. Update turns it on only when it shows a line, and each
		// scripted action hides it again on its first frame.
		storydCT.SetActive(false);
		soundM = GameObject.Find("SoundManager").GetComponent<SoundManager>();
		//テストプレイ用に存在する不都合なBGMを停止する処理
		if(soundM.bgmCheck(0) == false)
		{
			// This branch runs only when the check on channel 0 returns false. The four boss demos
			// stop both channels, while Meet_Fuki and ExtraMessage start O_Ending on channel 0 at
			// 0.05 times the global BGM volume and stop channel 1.
			switch(demonum)
			{
				case Enum.Demos.Boss_Kureha:
				case Enum.Demos.Defeat_Kureha:
				case Enum.Demos.Boss_KurehaEX:
				case Enum.Demos.Defeat_KurehaEX:
					soundM.bgmStop(0);
					soundM.bgmStop(1);
					break;
				case Enum.Demos.Meet_Fuki:
				case Enum.Demos.ExtraMessage:
					soundM.bgmPlay(0, Enum.BGM.O_Ending, 0.05f*Title_ButtonCtrl.bgmvol);
					soundM.bgmStop(1);
					break;
			}
		}
		//最低限度の配列を作成
		distAct = new int[]{-1,-1};
		// The single null entry is what the backdrop shows for any demonum not handled in the
		// switch below.
		distChr = new Sprite[1];
		// Every slot gets a counter pair of -1 (idle) and a one-element sprite table holding null.
		// Update and SetChr can then read any slot, even one the demo below never fills, and
		// SetChr on such a slot accepts only index 0.
		for(int b = 0; b < 2; b++)
		{
			bgAct.Add(new int[]{-1,-1});
		}
		for(int o = 0; o < 32; o++)
		{
			objectAct.Add(new int[]{-1,-1});
			objectChr.Add(new Sprite[1]);
		}
		//シーンごとに異なる情報の補填
		switch(demonum)
		{
			case Enum.Demos.Boss_Kureha:
			case Enum.Demos.Defeat_Kureha:
			case Enum.Demos.Boss_KurehaEX:
			case Enum.Demos.Defeat_KurehaEX:
				// DarkGray_BossB has no case of its own in ChangeFilter, so the boss demos get its
				// default tint: black at 0.6 alpha over this backdrop.
				distChr = new Sprite[1]{Resources.Load<Sprite>("Images/gdistg/distg_23")}; ChangeFilter(Enum.BackGraphics.DarkGray_BossB); break;
			case Enum.Demos.Meet_Fuki:
				distChr = new Sprite[1]{Resources.Load<Sprite>("Images/other/badend_distg")}; ChangeFilter(Enum.BackGraphics.Entrance); break;
			case Enum.Demos.ExtraMessage:
				// ExtraMessage leaves DistG with no sprite and sets the DistF filter to opaque
				// black.
				distChr = new Sprite[1]{null}; ChangeFilter(Enum.BackGraphics.LightBrown_Boss); break;
		}
		distSR.sprite = distChr[0];
		#region 背景テクスチャ情報
		// Both background layers get the same offset before any layout is built; only the boss
		// demos then fill layer 0 with chips.
		bgBGP[0].OfsBG(new Vector3(-2.0f,-1.2f,0.0f));
		bgBGP[1].OfsBG(new Vector3(-2.0f,-1.2f,0.0f));
		switch(demonum)
		{
			case Enum.Demos.Boss_Kureha:
			case Enum.Demos.Defeat_Kureha:
			case Enum.Demos.Boss_KurehaEX:
			case Enum.Demos.Defeat_KurehaEX:
				int dbdsizex = 25, dbdsizey = 2;
				// Sets up a 25 by 2 chip grid; the third argument 9 is passed through unchanged.
				// Row 0 then gets chip 63 in every column, and row 1 first gets 83 everywhere.
				bgBGP[0].folder = 0; bgBGP[0].ChangeScr(dbdsizex, dbdsizey, 9);
				//上
				for(int x=0; x<dbdsizex; x++)
				{
					bgBGP[0].SetChip(x, 1, 83, 1.0f,1.0f,1.0f);
					bgBGP[0].SetChip(x, 0, 63, 1.0f,1.0f,1.0f);
				}
				//中
				for(int x=0; x<dbdsizex; x+=5)
				{
					// This pass overwrites row 1 at columns 0, 5, 10, 15 and 20 with 82 and at 4,
					// 9, 14, 19 and 24 with 84, so the row repeats 82, 83, 83, 83, 84 every five
					// columns.
					bgBGP[0].SetChip(x+0, 1, 82, 1.0f,1.0f,1.0f);
					bgBGP[0].SetChip(x+4, 1, 84, 1.0f,1.0f,1.0f);
				}
				break;
		}
		#endregion
		switch(demonum)
		{
			case Enum.Demos.Boss_Kureha:
			case Enum.Demos.Defeat_Kureha:
			case Enum.Demos.Boss_KurehaEX:
			case Enum.Demos.Defeat_KurehaEX:
				{
					// Each sheet is loaded once and sprites are picked from it by name with
					// Array.Find, which yields null when no name matches. A missing sprite
					// therefore leaves an empty frame instead of failing here.
					Sprite[] tempspr = Resources.LoadAll<Sprite>("Images/other/demochara");
					Sprite[] pl000 = Resources.LoadAll<Sprite>("Images/gchara/pl000");
					Sprite[] pl001 = Resources.LoadAll<Sprite>("Images/gchara/pl001");
					Sprite[] en063 = Resources.LoadAll<Sprite>("Images/gchara/en063");
					Sprite[] en113 = Resources.LoadAll<Sprite>("Images/gchara/en113");
					// playercnt 0 is solo play and anything else is two players; plchara[0] == 0
					// puts the pl000 sheet in slot 0 and otherwise pl001. Slot 0's table has
					// indices 0 to 91 from the player sheet and 92 to 95 from four demochara
					// sprites, starting at demochara_0 for pl000 and demochara_4 for pl001.
					// SetChr(…,6), the walk offsets 8 and 93, and SetChr(0,92) all index into this
					// layout.
					if(Game_WarpJudge.playercnt == 0)
					{
						//キオリ戦
						if(Game_WarpJudge.plchara[0] == 0)
						{
							objectChr[0] = new Sprite[96];
							for(int i=0; i<92; i++)
							{
								objectChr[0][i] = System.Array.Find(pl000, sprite => sprite.name.Equals("pl000_" + i.ToString()));
							}
							for(int i=0; i<4; i++)
							{
								objectChr[0][i+92] = System.Array.Find(tempspr, sprite => sprite.name.Equals("demochara_" + i.ToString()));
							}
						}
						//シオリ戦
						else
						{
							objectChr[0] = new Sprite[96];
							for(int i=0; i<92; i++)
							{
								objectChr[0][i] = System.Array.Find(pl001, sprite => sprite.name.Equals("pl001_" + i.ToString()));
							}
							for(int i=0; i<4; i++)
							{
								objectChr[0][i+92] = System.Array.Find(tempspr, sprite => sprite.name.Equals("demochara_" + (i+4).ToString()));
							}
						}
					}
					//二人対戦
					else
					{
						//キオリ画像
						if(Game_WarpJudge.plchara[0] == 0)
						{
							// In two-player mode slot 1 gets the other sheet in the same 96-entry
							// layout, so slots 0 and 1 always hold different characters.
							objectChr[0] = new Sprite[96];
							for(int i=0; i<92; i++)
							{
								objectChr[0][i] = System.Array.Find(pl000, sprite => sprite.name.Equals("pl000_" + i.ToString()));
							}
							for(int i=0; i<4; i++)
							{
								objectChr[0][i+92] = System.Array.Find(tempspr, sprite => sprite.name.Equals("demochara_" + i.ToString()));
							}
							objectChr[1] = new Sprite[96];
							for(int i=0; i<92; i++)
							{
								objectChr[1][i] = System.Array.Find(pl001, sprite => sprite.name.Equals("pl001_" + i.ToString()));
							}
							for(int i=0; i<4; i++)
							{
								objectChr[1][i+92] = System.Array.Find(tempspr, sprite => sprite.name.Equals("demochara_" + (i+4).ToString()));
							}
						}
						//シオリ画像
						else
						{
							objectChr[0] = new Sprite[96];
							for(int i=0; i<92; i++)
							{
								objectChr[0][i] = System.Array.Find(pl001, sprite => sprite.name.Equals("pl001_" + i.ToString()));
							}
							for(int i=0; i<4; i++)
							{
								objectChr[0][i+92] = System.Array.Find(tempspr, sprite => sprite.name.Equals("demochara_" + (i+4).ToString()));
							}
							objectChr[1] = new Sprite[96];
							for(int i=0; i<92; i++)
							{
								objectChr[1][i] = System.Array.Find(pl000, sprite => sprite.name.Equals("pl000_" + i.ToString()));
							}
							for(int i=0; i<4; i++)
							{
								objectChr[1][i+92] = System.Array.Find(tempspr, sprite => sprite.name.Equals("demochara_" + i.ToString()));
							}
						}
					}
					//クレハがキオリ、シオリを寝かせている画像
					objectChr[2] = new Sprite[43];
					// Slot 2's table has 43 entries: 0 to 39 from en063, and 40 and 41 from
					// demochara_22 and demochara_23. Index 42 is never filled, so SetChr(2,42)
					// leaves slot 2 with no sprite.
					for(int i=0; i<40; i++)
					{
						objectChr[2][i] = System.Array.Find(en063, sprite => sprite.name.Equals("en063_" + i.ToString()));
					}
					for(int i=0; i<2; i++)
					{
						objectChr[2][i+40] = System.Array.Find(tempspr, sprite => sprite.name.Equals("demochara_" + (i+22).ToString()));
					}
					//ハルマを担いでいる画像
					if(demonum == Enum.Demos.Boss_Kureha || demonum == Enum.Demos.Defeat_Kureha)
					{
						// Only indices 0 and 1 are filled, so index 2 stays null and SetChr(3,2)
						// shows nothing for slot 3.
						objectChr[3] = new Sprite[3];
						objectChr[3][0] = System.Array.Find(tempspr, sprite => sprite.name.Equals("demochara_24"));
						objectChr[3][1] = System.Array.Find(tempspr, sprite => sprite.name.Equals("demochara_25"));
					}
					// Slot 4 holds en113_0 to en113_6 at indices 0 to 6. Index 7 stays null, and
					// that is the index the landing code in Update shows after a chain slot has
					// landed.
					objectChr[4] = new Sprite[8];
					for(int i=0; i<7; i++)
					{
						objectChr[4][i] = System.Array.Find(en113, sprite => sprite.name.Equals("en113_" + i.ToString()));
					}
					// Slots 5 to 11 receive the same array reference as slot 4, not copies. SetChr
					// only reads from it, so eight slots animate independently from one shared
					// table.
					for(int o=5; o<12; o++)
					{
						objectChr[o] = objectChr[4];
					}
					// The second chain of eight, slots 12 to 19, shares the table only in the two
					// non-EX demos, which are the only ones that move it.
					if(demonum == Enum.Demos.Boss_Kureha || demonum == Enum.Demos.Defeat_Kureha)
					{
						for(int o=12; o<20; o++)
						{
							objectChr[o] = objectChr[4];
						}
					}
					if(demonum == Enum.Demos.Defeat_Kureha)
					{
						// Only Defeat_Kureha fills slot 20, with demochara_26 to demochara_29;
						// Update's cases 6 and 9 walk it.
						objectChr[20] = new Sprite[4];
						for(int i=0; i<4; i++)
						{
							objectChr[20][i] = System.Array.Find(tempspr, sprite => sprite.name.Equals("demochara_" + (i+26).ToString()));
						}
					}
					// The boss demos stand the players at x -2.40 (and -2.72 for slot 1) so that
					// case 0 can walk them in. The defeat demos place them directly at -0.56 and
					// -0.88. Every player shows index 6 of its table.
					switch(demonum)
					{
						case Enum.Demos.Boss_Kureha:
						case Enum.Demos.Boss_KurehaEX:
							if(Game_WarpJudge.playercnt == 0)
							{
								SetPos(0, -2.40f,-0.72f); SetChr(0, 6);
							}
							else
							{
								SetPos(0, -2.40f,-0.72f); SetChr(0, 6);
								SetPos(1, -2.72f,-0.72f); SetChr(1, 6);
							}
							break;
						case Enum.Demos.Defeat_Kureha:
						case Enum.Demos.Defeat_KurehaEX:
							if(Game_WarpJudge.playercnt == 0)
							{
								SetPos(0, -0.56f,-0.72f); SetChr(0, 6);
							}
							else
							{
								SetPos(0, -0.56f,-0.72f); SetChr(0, 6);
								SetPos(1, -0.88f,-0.72f); SetChr(1, 6);
							}
							break;
					}
					switch(demonum)
					{
						case Enum.Demos.Boss_Kureha:
							// Boss_Kureha starts slot 2 on the unfilled index 42, so it shows
							// nothing until case 10 of Update switches it to 41 and then to 40.
							SetPos(2,  0.56f,-0.72f); SetChr(2 ,42); SetFlipX(2, true);
							break;
						case Enum.Demos.Defeat_Kureha:
						case Enum.Demos.Boss_KurehaEX:
						case Enum.Demos.Defeat_KurehaEX:
							SetPos(2,  0.56f,-0.72f); SetChr(2 ,40); SetFlipX(2, true);
							break;
					}
					switch(demonum)
					{
						case Enum.Demos.Boss_Kureha:
							SetPos(3,  0.88f,-0.72f); SetChr(3 , 0); SetFlipX(3, true);
							break;
						case Enum.Demos.Defeat_Kureha:
							// Defeat_Kureha starts slot 3 on its unfilled index 2. Case 2 of
							// Update later switches it to 1 and then to 0.
							SetPos(3,  0.88f,-0.72f); SetChr(3 , 2); SetFlipX(3, true);
							break;
					}
					switch(demonum)
					{
						case Enum.Demos.Boss_Kureha:
							//クレハストーリー
							for(int o=4; o<12; o++)
							{
								// In Boss_Kureha chain 4 to 11 waits at y 1.47, mirrored on both
								// axes, and case 10 drops it to about -0.84. In the defeat demos
								// the chain starts at -0.85, unmirrored, and a later case lifts
								// it.
								SetPos(o,  0.56f, 1.47f); SetFlipX(o,true); SetFlipY(o,true);
							}
							break;
						case Enum.Demos.Defeat_Kureha:
						case Enum.Demos.Defeat_KurehaEX:
							//クレハストーリー
							for(int o=4; o<12; o++)
							{
								SetPos(o,  0.56f,-0.85f);
							}
							break;
					}
					switch(demonum)
					{
						case Enum.Demos.Boss_Kureha:
							//アルバイトストーリー
							for(int o=12; o<20; o++)
							{
								// Chain 12 to 19 mirrors chain 4 to 11 in the opposite role. In
								// Boss_Kureha it starts low and rises in case 15. In Defeat_Kureha
								// it starts high and mirrored, falls in case 2 and rises again in
								// case 5.
								SetPos(o,  0.88f,-0.85f);
							}
							break;
						case Enum.Demos.Defeat_Kureha:
							//アルバイトオブジェクト
							for(int o=12; o<20; o++)
							{
								SetPos(o,  0.88f, 1.47f); SetFlipX(o,true); SetFlipY(o,true);
							}
							break;
					}
					if(demonum == Enum.Demos.Defeat_Kureha)
					{
						// Slot 20 starts at x 2.40, the point from which case 6 walks it left to
						// 0.56.
						SetPos(20,  2.40f,-0.72f);
					}
					break;
				}
			case Enum.Demos.Meet_Fuki:
				{
					// Meet_Fuki uses four-entry demochara tables for every slot. Index 0 is the
					// standing frame, and a walk with chrofs 1 over 32 counts cycles indices 1, 2,
					// 3, 2.
					Sprite[] tempspr = Resources.LoadAll<Sprite>("Images/other/demochara");
					Sprite[] pl000 = Resources.LoadAll<Sprite>("Images/gchara/pl000");
					Sprite[] pl001 = Resources.LoadAll<Sprite>("Images/gchara/pl001");
					//一人プレイの画像
					if(Game_WarpJudge.playercnt == 0)
					{
						//１人目がキオリ
						if(Game_WarpJudge.plchara[0] == 0)
						{
							//キオリ
							objectChr[0] = new Sprite[4];
							for(int i=0; i<4; i++)
							{
								objectChr[0][i] = System.Array.Find(tempspr, sprite => sprite.name.Equals("demochara_" + i.ToString()));
							}
						}
						//１人目がシオリ
						else
						{
							//シオリ
							objectChr[0] = new Sprite[4];
							for(int i=0; i<4; i++)
							{
								objectChr[0][i] = System.Array.Find(tempspr, sprite => sprite.name.Equals("demochara_" + (i+4).ToString()));
							}
						}
					}
					else
					{
						//１人目がキオリ
						if(Game_WarpJudge.plchara[0] == 0)
						{
							//キオリ
							objectChr[0] = new Sprite[4];
							for(int i=0; i<4; i++)
							{
								objectChr[0][i] = System.Array.Find(tempspr, sprite => sprite.name.Equals("demochara_" + (i+0).ToString()));
							}
							//シオリ
							objectChr[1] = new Sprite[4];
							for(int i=0; i<4; i++)
							{
								objectChr[1][i] = System.Array.Find(tempspr, sprite => sprite.name.Equals("demochara_" + (i+4).ToString()));
							}
						}
						//１人目がシオリ
						else
						{
							//シオリ
							objectChr[0] = new Sprite[4];
							for(int i=0; i<4; i++)
							{
								objectChr[0][i] = System.Array.Find(tempspr, sprite => sprite.name.Equals("demochara_" + (i+4).ToString()));
							}
							//キオリ
							objectChr[1] = new Sprite[4];
							for(int i=0; i<4; i++)
							{
								objectChr[1][i] = System.Array.Find(tempspr, sprite => sprite.name.Equals("demochara_" + (i+0).ToString()));
							}
						}
					}
					//フキ
					objectChr[2] = new Sprite[4];
					// Slot 2 gets demochara_26 to demochara_29 and slot 3 gets demochara_30 to
					// demochara_33, regardless of the player setup.
					for(int i=0; i<4; i++)
					{
						objectChr[2][i] = System.Array.Find(tempspr, sprite => sprite.name.Equals("demochara_" + (i+26).ToString()));
					}
					//タヌ
					objectChr[3] = new Sprite[4];
					for(int i=0; i<4; i++)
					{
						objectChr[3][i] = System.Array.Find(tempspr, sprite => sprite.name.Equals("demochara_" + (i+30).ToString()));
					}
					//一人プレイの場合
					if(Game_WarpJudge.playercnt == 0)
					{
						//１人目キオリ
						if(Game_WarpJudge.plchara[0] == 0)
						{
							//シオリ
							objectChr[4] = new Sprite[4];
							// In solo play slot 4 holds whichever character was not chosen, so
							// both characters still appear. In two-player mode that character is
							// already in slot 1, and slot 4 keeps its default table.
							for(int i=0; i<4; i++)
							{
								objectChr[4][i] = System.Array.Find(tempspr, sprite => sprite.name.Equals("demochara_" + (i+4).ToString()));
							}
						}
						//１人目シオリ
						else
						{
							//キオリ
							objectChr[4] = new Sprite[4];
							for(int i=0; i<4; i++)
							{
								objectChr[4][i] = System.Array.Find(tempspr, sprite => sprite.name.Equals("demochara_" + (i+0).ToString()));
							}
						}
					}
					//配置
					if(Game_WarpJudge.playercnt == 0)
					{
						// The walkers start at x 2.40, 2.72 and 3.04, facing left, 0.32 apart.
						// Case 0 of Update moves each of them 1.84 left, to 0.56, 0.88 and 1.20,
						// so the spacing is kept.
						SetPos(0,  2.40f,-0.72f); SetChr(0 , 0); SetFlipX(0, true);
						SetPos(2,  2.72f,-0.72f); SetChr(2 , 0); SetFlipX(2, true);
					}
					else
					{
						SetPos(0,  2.40f,-0.72f); SetChr(0 , 0); SetFlipX(0, true);
						SetPos(1,  2.72f,-0.72f); SetChr(1 , 0); SetFlipX(1, true);
						SetPos(2,  3.04f,-0.72f); SetChr(2 , 0); SetFlipX(2, true);
					}
					// Slot 3, and slot 4 in solo play only, stand on the left at -0.56 and -0.88
					// without a flip, so they face the arriving walkers.
					SetPos(3, -0.56f,-0.72f); SetChr(3 , 0);
					if(Game_WarpJudge.playercnt == 0)
					{
						SetPos(4, -0.88f,-0.72f); SetChr(4 , 0);
					}
					break;
				}
			case Enum.Demos.ExtraMessage:
				{
					// Slots 0 to 10 each get one or two demochara sprites in the range 8 to 21.
					// The two-entry slots 1, 6 and 7 are the ones Update swaps between frames.
					Sprite[] tempspr = Resources.LoadAll<Sprite>("Images/other/demochara");
					//モンカ①
					objectChr[0] = new Sprite[1];
					objectChr[0][0] = System.Array.Find(tempspr, sprite => sprite.name.Equals("demochara_8"));
					//キオリ、シオリ
					objectChr[1] = new Sprite[2];
					for(int i=0; i<2; i++)
					{
						objectChr[1][i] = System.Array.Find(tempspr, sprite => sprite.name.Equals("demochara_" + (i+9).ToString()));
					}
					//モンカ②
					objectChr[2] = new Sprite[1];
					objectChr[2][0] = System.Array.Find(tempspr, sprite => sprite.name.Equals("demochara_11"));
					//ランカ
					objectChr[3] = new Sprite[1];
					objectChr[3][0] = System.Array.Find(tempspr, sprite => sprite.name.Equals("demochara_12"));
					//フキ
					objectChr[4] = new Sprite[1];
					objectChr[4][0] = System.Array.Find(tempspr, sprite => sprite.name.Equals("demochara_13"));
					//ユリ
					objectChr[5] = new Sprite[1];
					objectChr[5][0] = System.Array.Find(tempspr, sprite => sprite.name.Equals("demochara_14"));
					//クレハ、ハルマ
					objectChr[6] = new Sprite[2];
					for(int i=0; i<2; i++)
					{
						objectChr[6][i] = System.Array.Find(tempspr, sprite => sprite.name.Equals("demochara_" + (i+15).ToString()));
					}
					//ナルミツ、アヤ
					objectChr[7] = new Sprite[2];
					for(int i=0; i<2; i++)
					{
						objectChr[7][i] = System.Array.Find(tempspr, sprite => sprite.name.Equals("demochara_" + (i+17).ToString()));
					}
					//テン
					objectChr[8] = new Sprite[1];
					objectChr[8][0] = System.Array.Find(tempspr, sprite => sprite.name.Equals("demochara_19"));
					//タヌ
					objectChr[9] = new Sprite[1];
					objectChr[9][0] = System.Array.Find(tempspr, sprite => sprite.name.Equals("demochara_20"));
					//ハク
					objectChr[10] = new Sprite[1];
					objectChr[10][0] = System.Array.Find(tempspr, sprite => sprite.name.Equals("demochara_21"));
					//それぞれに適した配置を行う
					SetPos(0,  0.00f,-0.72f); SetChr(0 , 0); SetFlipX(0, true);
					SetPos(1, -0.24f,-0.70f); SetChr(1 , 0);
					SetPos(2,  0.24f,-0.72f); SetChr(2 , 0); SetFlipX(2, true);
					SetPos(3, -0.48f,-0.72f); SetChr(3 , 0);
					SetPos(4,  0.48f,-0.72f); SetChr(4 , 0); SetFlipX(4, true);
					SetPos(5, -0.72f,-0.72f); SetChr(5 , 0);
					SetPos(6,  0.72f,-0.70f); SetChr(6 , 0); SetFlipX(6, true);
					SetPos(7, -0.96f,-0.70f); SetChr(7 , 0);
					SetPos(8,  0.96f,-0.72f); SetChr(8 , 0); SetFlipX(8, true);
					SetPos(9, -1.20f,-0.72f); SetChr(9 , 0);
					SetPos(10, 1.20f,-0.72f); SetChr(10, 0); SetFlipX(10, true);
					break;
				}
		}
		// With talkf[0] true, the first frame after the fade-in runs the action for the current
		// talknum before any line appears. talkf[1] false means no line is waiting for input yet.
		talkf[0] = true;
		talkf[1] = false;
		sceneloadflag = false;
		// Marks this demo as played in the static array. The cast requires every Demos value used
		// here to be below 6, the array's length.
		enddemoflag[(int)demonum] = true;
		// Update runs no script until isFadeIn reads false again.
		FadeChange.isFadeIn = true;
	}

	/// <summary>
	/// 特殊操作を行う
	/// </summary>
	void Update()
	{
		// Update has two modes. While sceneloadflag is false the scene plays its script; once it
		// is true, Update only waits for the fade-out flag to clear and then loads the next scene.
		if(!sceneloadflag)
		{
			if(FadeChange.isFadeIn == false)
			{
				//二枚組の画像を交互に切り替える
				if(demonum == Enum.Demos.ExtraMessage)
				{
					// Each counter runs 0 to 7, and counter / 4 gives 0 for four frames and then 1
					// for four, so slots 1, 6 and 7 swap sprites every 4 frames. Starting from -1,
					// the first frame gives index 0. This runs on every frame after the fade-in,
					// while lines are showing too.
					objectAct[1][0] = (objectAct[1][0]+1) % 8;
					SetChr(1, objectAct[1][0]/4);
					objectAct[6][0] = (objectAct[6][0]+1) % 8;
					SetChr(6, objectAct[6][0]/4);
					objectAct[7][0] = (objectAct[7][0]+1) % 8;
					SetChr(7, objectAct[7][0]/4);
				}
				// This is the action phase. A talknum case runs once per frame until it clears
				// talkf[0] or requests the scene change. A talknum without a case falls to default
				// and clears the flag at once, so its line starts in the same frame.
				if(talkf[0] == true)
				{
					switch(demonum)
					{
						case Enum.Demos.Boss_Kureha:
							switch(talknum)
							{
								//クレハ開始地点まで移動
								case 0:
									if(Game_WarpJudge.playercnt == 0)
									{
										// The counter is -1 only on the walk's first frame,
										// because WalkObject then sets it to 0, so the talk window
										// is hidden once.
										if(objectAct[0][0] == -1)
										{
											storydCT.SetActive(false);
										}
										// Slot 0 walks right from -2.40 to -0.56 at 0.0225 per
										// frame, which takes 82 frames with the final snap. With
										// looplimit 16, loopdivide 4 and offset 8, counts 0 to 7
										// show 8 then 9, and counts 8 to 15 show 10 then 9. The
										// step sound plays on count 8.
										if(WalkObject(0, 0, 16, 4, 8, Enum.SE.Pl_Walk, new int[]{8}, 0.0225f, -0.56f))
										{
											SetChr(0, 6);
											talkf[0] = false;
										}
									}
									else
									{
										if(objectAct[1][0] == -1)
										{
											// Moving slot 1's counter from -1 to 29 shifts its
											// step cycle away from slot 0's. Its first step gives
											// 30 % 16 = 14 while slot 0 shows 0, so the two
											// walkers are out of step.
											objectAct[1][0] += 30;
											storydCT.SetActive(false);
										}
										// The single & evaluates both WalkObject calls every
										// frame, so both slots keep moving; && would hold slot 1
										// still until slot 0 had arrived. A slot that has arrived
										// keeps returning true without moving, so the branch fires
										// once both have arrived.
										if(WalkObject(0, 0, 16, 4, 8, Enum.SE.Pl_Walk, new int[]{8}, 0.0225f, -0.56f) &
										WalkObject(1, 0, 16, 4, 8, Enum.SE.Pl_Walk, new int[]{8}, 0.0225f, -0.88f))
										{
											SetChr(0, 6); SetChr(1, 6);
											talkf[0] = false;
										}
									}
									break;
								//ハルマを開放
								case 10:
									// Slot 2's counter is the clock for this sequence. Its first
									// increment, from -1 to 0, plays the sound and hides the
									// window.
									objectAct[2][0] ++;
									if(objectAct[2][0] == 0)
									{
										soundM.sePlay(Enum.SE.En_Lightning,0.075f*Title_ButtonCtrl.sevol);
										storydCT.SetActive(false);
									}
									// Slot 4+i starts counting once the clock reaches i, so the
									// eight chain slots start one frame apart: slot 4 on clock 0
									// and slot 11 on clock 7.
									for(int i=0; i<8; i++)
									{
										if(objectAct[2][0] >= i)
										{
											objectAct[i+4][0] += 1;
										}
									}
									for(int i=0; i<8; i++)
									{
										//持ち上げたハルマを動かす
										if(objectAct[i+4][0] >= 1 && objectTR[i+4].position.y > -0.84f)
										{
											// Each started slot drops 0.08 per frame from y 1.47
											// while it is above -0.84. That takes 29 frames,
											// because 2.31 / 0.08 ≈ 28.9.
											PlusPosY(i+4, -0.08f);
										}
									}
									for(int i=0; i<8; i++)
									{
										//ハルマを持ち上げる動作
										if(objectAct[i+4][0] == 0)
										{
											// Count 0 is the frame on which a slot starts, and it
											// shows sprite 4.
											SetChr(i+4, 4);
										}
									}
									if(objectAct[4][0] == 1)
									{
										// Slot 4 holds sprite 5 for the whole fall, because the
										// cycling loop below skips it.
										SetChr(4, 5);
									}
									//ハルマを逃がす動作
									for(int i=1; i<7; i++)
									{
										if(objectAct[i+4][0] >= 1)
										{
											// Slots 5 to 10 cycle sprites 0 to 3 through (count -
											// 1) % 4. Slot 11 is in neither this loop nor the one
											// above, so it keeps sprite 4 while it falls.
											SetChr(i+4, (objectAct[i+4][0]-1)%4);
										}
									}
									for(int i=0; i<8; i++)
									{
										//持ち上げたハルマが地面に触れた場合の挙動
										if(objectTR[i+4].position.y <= -0.84f)
										{
											// On the ground, a count from -1001 to -2 means the
											// slot has already landed, and it shows index 7, the
											// empty entry in the shared table. Any other count
											// means this is the landing frame: the slot shows
											// sprite 6 and its count jumps to -1002, which the
											// next frame's increment turns into -1001.
											if(objectAct[i+4][0] >= -1001 && objectAct[i+4][0] < -1)
											{
												SetChr(i+4, 7);
											}
											else
											{
												SetChr(i+4, 6);
												objectAct[i+4][0] = -1002;
											}
										}
									}
									for(int i=0; i<7; i++)//ハルマ
									{
										// Count 1 is the first frame of a slot's fall, when the
										// mirroring set in Start is cleared. Slot 11 is excluded
										// here and is unmirrored only when it lands, below.
										if(objectAct[i+4][0] == 1)
										{
											SetFlipX(i+4, false);
											SetFlipY(i+4, false);
										}
									}
									if(objectAct[11][0] == -1002)//アルバイト
									{
										SetFlipX(11, false);
										SetFlipY(11, false);
									}
									// Slot 11 starts last and ends the sequence. On its landing
									// frame (-1002) slot 2 shows 41; one frame later (-1001) slot
									// 2 shows 40 and the line for this index starts.
									if(objectAct[11][0] == -1002)
									{
										SetChr(2, 41);
									}
									else if(objectAct[11][0] == -1001)
									{
										SetChr(2, 40);
										talkf[0] = false;
									}
									break;
								//ハルマを担ぐ挙動
								case 15:
									// Slot 3's counter clocks the rise of chain 12 to 19. Clock 0
									// plays the sound, shows sprite 1 and hides the window; clock
									// 1 switches slot 3 to its unfilled index 2.
									objectAct[3][0] ++;
									if(objectAct[3][0] == 0)
									{
										soundM.sePlay(Enum.SE.En_Lightning,0.075f*Title_ButtonCtrl.sevol);
										SetChr(3, 1);
										storydCT.SetActive(false);
									}
									else if(objectAct[3][0] == 1)
									{
										SetChr(3, 2);
									}
									for(int i=0; i<8; i++)
									{
										// Slot 12+i starts at clock i+1, one frame later than in
										// the falling sequences.
										if(objectAct[3][0] >= i+1)
										{
											objectAct[i+12][0] += 1;
										}
									}
									for(int i=0; i<8; i++)
									{
										//持ち上げたハルマを動かす
										if(objectAct[i+12][0] >= 1)
										{
											// A rising slot has no height limit. It climbs 0.08
											// per frame until the clock ends the sequence, so slot
											// 12 climbs for 40 frames, 3.2 units in all.
											PlusPosY(i+12, 0.08f);
										}
									}
									for(int i=0; i<8; i++)
									{
										//ハルマを持ち上げる動作
										if(objectAct[i+12][0] == 0)
										{
											SetChr(i+12, 4);
										}
									}
									if(objectAct[12][0] == 1)
									{
										SetChr(12, 5);
									}
									for(int i=1; i<7; i++)
									{
										//ハルマを逃がす動作
										if(objectAct[i+12][0] >= 1)
										{
											SetChr(i+12, (objectAct[i+12][0]-1)%4);
										}
									}
									for(int i=0; i<7; i++)
									{
										if(objectAct[i+12][0] == 1)//ハルマ
										{
											// At count 1, each of slots 12 to 18 is mirrored on
											// both axes as it starts to rise; slot 19 is outside
											// this loop.
											SetFlipX(i+12, true);
											SetFlipY(i+12, true);
										}
									}
									// The sequence ends by time, at clock 41, and not by position.
									if(objectAct[3][0] >= 41)
									{
										talkf[0] = false;
									}
									break;
								default:
									talkf[0] = false;
									break;
							}
							break;
						case Enum.Demos.Defeat_Kureha:
							switch(talknum)
							{
								//アルバイトを棒立ちの画にする
								case 2:
									// This is the same falling pattern as Boss_Kureha's case 10,
									// run on chain 12 to 19 and clocked by slot 3 instead of slot
									// 2.
									objectAct[3][0] ++;
									if(objectAct[3][0] == 0)
									{
										soundM.sePlay(Enum.SE.En_Lightning,0.075f*Title_ButtonCtrl.sevol);
										storydCT.SetActive(false);
									}
									for(int i=0; i<8; i++)
									{
										if(objectAct[3][0] >= i)
										{
											objectAct[i+12][0] += 1;
										}
									}
									for(int i=0; i<8; i++)
									{
										//持ち上げたハルマを動かす
										if(objectAct[i+12][0] >= 1 && objectTR[i+12].position.y > -0.84f)
										{
											PlusPosY(i+12, -0.08f);
										}
									}
									for(int i=0; i<8; i++)
									{
										//ハルマを持ち上げる動作
										if(objectAct[i+12][0] == 0)
										{
											SetChr(i+12, 4);
										}
									}
									if(objectAct[12][0] == 1)
									{
										SetChr(12, 5);
									}
									//ハルマを逃がす動作
									for(int i=1; i<7; i++)
									{
										if(objectAct[i+12][0] >= 1)
										{
											SetChr(i+12, (objectAct[i+12][0]-1)%4);
										}
									}
									for(int i=0; i<8; i++)
									{
										//持ち上げたハルマが地面に触れた場合の挙動
										if(objectTR[i+12].position.y <= -0.84f)
										{
											if(objectAct[i+12][0] >= -1001 && objectAct[i+12][0] < -1)
											{
												SetChr(i+12, 7);
											}
											else
											{
												SetChr(i+12, 6);
												objectAct[i+12][0] = -1002;
											}
										}
									}
									for(int i=0; i<7; i++)//ハルマ
									{
										if(objectAct[i+12][0] == 1)
										{
											SetFlipX(i+12, false);
											SetFlipY(i+12, false);
										}
									}
									if(objectAct[19][0] == -1002)//アルバイト
									{
										SetFlipX(19, false);
										SetFlipY(19, false);
									}
									if(objectAct[19][0] == -1002)
									{
										// Slot 19 landing (-1002) switches slot 3 to sprite 1; the
										// next frame (-1001) finishes the sequence.
										SetChr(3, 1);
									}
									else if(objectAct[19][0] == -1001)
									{
										SetChr(3, 0);
										// The clock and all eight chain counters go back to -1 so
										// that case 5 can run the rising sequence on the same
										// slots from a fresh start.
										objectAct[3][0] = -1;
										for(int i=0; i<8; i++)
										{
											objectAct[i+12][0] = -1;
										}
										talkf[0] = false;
									}
									break;
								//ハルマのトークが始まるタイミングでアルバイトがハルマを拾う挙動
								case 5:
									// This is the rising sequence of Boss_Kureha's case 15, run
									// again on chain 12 to 19 from where it landed in case 2.
									objectAct[3][0] ++;
									if(objectAct[3][0] == 0)
									{
										soundM.sePlay(Enum.SE.En_Lightning,0.075f*Title_ButtonCtrl.sevol);
										SetChr(3, 1);
										storydCT.SetActive(false);
									}
									else if(objectAct[3][0] == 1)
									{
										SetChr(3, 2);
									}
									for(int i=0; i<8; i++)
									{
										if(objectAct[3][0] >= i+1)
										{
											objectAct[i+12][0] += 1;
										}
									}
									for(int i=0; i<8; i++)
									{
										//持ち上げたハルマを動かす
										if(objectAct[i+12][0] >= 1)
										{
											PlusPosY(i+12, 0.08f);
										}
									}
									for(int i=0; i<8; i++)
									{
										//ハルマを持ち上げる動作
										if(objectAct[i+12][0] == 0)
										{
											SetChr(i+12, 4);
										}
									}
									if(objectAct[12][0] == 1)
									{
										SetChr(12, 5);
									}
									for(int i=1; i<7; i++)
									{
										//ハルマを逃がす動作
										if(objectAct[i+12][0] >= 1)
										{
											SetChr(i+12, (objectAct[i+12][0]-1)%4);
										}
									}
									for(int i=0; i<7; i++)
									{
										if(objectAct[i+12][0] == 1)//ハルマ
										{
											SetFlipX(i+12, true);
											SetFlipY(i+12, true);
										}
									}
									if(objectAct[3][0] >= 41)
									{
										talkf[0] = false;
									}
									break;
								//クレハの顔を正面に戻す
								case 6:
									// A count of -2 on slot 2 marks the rise as finished and
									// switches this case to its walking phase. -1 could not serve
									// as the marker, because the guard would let it in and the
									// increment would restart the rise at 0.
									if(objectAct[2][0] > -2)
									{
										objectAct[2][0] ++;
										if(objectAct[2][0] == 0)
										{
											soundM.sePlay(Enum.SE.En_Lightning,0.075f*Title_ButtonCtrl.sevol);
											SetChr(2, 41);
											storydCT.SetActive(false);
										}
										else if(objectAct[2][0] == 1)
										{
											SetChr(2, 42);
										}
										// Here chain 4 to 11, placed at -0.85 in Start, rises with
										// slot 4+i starting at clock i+1.
										for(int i=0; i<8; i++)
										{
											if(objectAct[2][0] >= i+1)
											{
												objectAct[i+4][0] += 1;
											}
										}
										for(int i=0; i<8; i++)
										{
											//持ち上げたハルマを動かす
											if(objectAct[i+4][0] >= 1)
											{
												PlusPosY(i+4, 0.08f);
											}
										}
										for(int i=0; i<8; i++)
										{
											//ハルマを持ち上げる動作
											if(objectAct[i+4][0] == 0)
											{
												SetChr(i+4, 4);
											}
										}
										if(objectAct[4][0] == 1)
										{
											SetChr(4, 5);
										}
										for(int i=1; i<7; i++)
										{
											//ハルマを逃がす動作
											if(objectAct[i+4][0] >= 1)
											{
												SetChr(i+4, (objectAct[i+4][0]-1)%4);
											}
										}
										for(int i=0; i<7; i++)
										{
											if(objectAct[i+4][0] == 1)//ハルマ
											{
												SetFlipX(i+4, true);
												SetFlipY(i+4, true);
											}
										}
										// At clock 41 the players switch to index 92, the first
										// demochara sprite in their table, and the clock is parked
										// at -2.
										if(objectAct[2][0] >= 41)
										{
											if(Game_WarpJudge.playercnt == 0)
											{
												SetChr(0, 92);
											}
											else
											{
												SetChr(0, 92); SetChr(1, 92);
											}
											objectAct[2][0] = -2;
										}
									}
									else
									{
										//フキが移動
										if(WalkObject(20, 0, 32, 8, 1, Enum.SE.Mo_Walk, new int[]{8,24}, -0.0225f, 0.56f))
										{
											// Slot 20 has walked left from 2.40 to 0.56 in 82
											// frames, cycling indices 1, 2, 3, 2. On arrival
											// O_Ending starts on channel 0 and slot 20 shows its
											// standing frame 0.
											soundM.bgmPlay(0, Enum.BGM.O_Ending, 0.05f*Title_ButtonCtrl.bgmvol);
											SetChr(20, 0);
											talkf[0] = false;
										}
									}
									break;
								//フキのセリフ時
								case 9:
									// Everyone walks left together. The players go from -0.56 to
									// -3.76, cycling 93, 94, 95, 94, in about 143 frames, and slot
									// 20 goes from 0.56 to -2.40 in about 132. Slot 20's counter
									// starts at 27 to put its step out of phase.
									if(Game_WarpJudge.playercnt == 0)
									{
										if(objectAct[0][0] == -1)
										{
											SetFlipX(0, true);
											storydCT.SetActive(false);
										}
										if(objectAct[20][0] == -1)
										{
											objectAct[20][0] += 28;
											SetFlipX(20, true);
										}
										if(WalkObject(0, 0, 32, 8, 93, Enum.SE.Pl_Walk, new int[]{8,24}, -0.0225f, -3.76f) &
										WalkObject(20, 0, 32, 8, 1, Enum.SE.Mo_Walk, new int[]{8,24}, -0.0225f, -2.40f))
										{
											// The scene ends straight from this action:
											// sceneloadflag switches Update to its loading mode,
											// so no line is shown for this index.
											FadeChange.isFadeOut = true;
											sceneloadflag = true;
										}
									}
									else
									{
										if(objectAct[0][0] == -1)
										{
											SetFlipX(0, true);
											storydCT.SetActive(false);
										}
										if(objectAct[1][0] == -1)
										{
											objectAct[1][0] += 30;
											SetFlipX(1, true);
										}
										if(objectAct[20][0] == -1)
										{
											objectAct[20][0] += 28;
											SetFlipX(20, true);
										}
										if(WalkObject(0, 0, 32, 8, 93, Enum.SE.Pl_Walk, new int[]{8,24}, -0.0225f, -3.76f) &
										WalkObject(1, 0, 32, 8, 93, Enum.SE.Pl_Walk, new int[]{8,24}, -0.0225f, -3.44f) &
										WalkObject(20, 0, 32, 8, 1, Enum.SE.Mo_Walk, new int[]{8,24}, -0.0225f, -2.40f))
										{
											FadeChange.isFadeOut = true;
											sceneloadflag = true;
										}
									}
									break;
								default:
									talkf[0] = false;
									break;
							}
							break;
						case Enum.Demos.Meet_Fuki:
							switch(talknum)
							{
								//キオリ、シオリが移動
								case 0:
									if(Game_WarpJudge.playercnt == 0)
									{
										if(objectAct[2][0] == -1)
										{
											objectAct[2][0] += 28;
											storydCT.SetActive(false);
										}
										// The single & again keeps every walker moving each frame.
										// Each walker covers 1.84 at 0.0225 per frame, 82 frames,
										// so they arrive together.
										if(WalkObject(0, 0, 32, 8, 1, Enum.SE.Pl_Walk, new int[]{8,24}, -0.0225f, 0.56f) &
										WalkObject(2, 0, 32, 8, 1, Enum.SE.Mo_Walk, new int[]{8,24}, -0.0225f, 0.88f))
										{
											SetChr(0, 0); SetChr(2, 0);
											talkf[0] = false;
										}
									}
									else
									{
										if(objectAct[1][0] == -1)
										{
											objectAct[1][0] += 30;
											storydCT.SetActive(false);
										}
										if(objectAct[2][0] == -1)
										{
											// Slot 2's counter starts at 27 (28 after the first
											// step) so that its steps are out of phase with the
											// players'.
											objectAct[2][0] += 28;
										}
										if(WalkObject(0, 0, 32, 8, 1, Enum.SE.Pl_Walk, new int[]{8,24}, -0.0225f, 0.56f) &
										WalkObject(1, 0, 32, 8, 1, Enum.SE.Pl_Walk, new int[]{8,24}, -0.0225f, 0.88f) &
										WalkObject(2, 0, 32, 8, 1, Enum.SE.Mo_Walk, new int[]{8,24}, -0.0225f, 1.20f))
										{
											SetChr(0, 0); SetChr(1, 0); SetChr(2, 0);
											talkf[0] = false;
										}
									}
									break;
								default:
									talkf[0] = false;
									break;
							}
							break;
						case Enum.Demos.ExtraMessage:
							//結局全部ここで自動動作してるので、ここでは何もはいらない
							talkf[0] = false;
							break;
						case Enum.Demos.Boss_KurehaEX:
							switch(talknum)
							{
								//クレハ開始地点まで移動
								case 0:
									if(Game_WarpJudge.playercnt == 0)
									{
										if(objectAct[0][0] == -1)
										{
											storydCT.SetActive(false);
										}
										// The same walk-in as Boss_Kureha's case 0, with the same
										// positions and frame cycle.
										if(WalkObject(0, 0, 16, 4, 8, Enum.SE.Pl_Walk, new int[]{8}, 0.0225f, -0.56f))
										{
											SetChr(0, 6);
											talkf[0] = false;
										}
									}
									else
									{
										if(objectAct[1][0] == -1)
										{
											objectAct[1][0] += 30;
											storydCT.SetActive(false);
										}
										if(WalkObject(0, 0, 16, 4, 8, Enum.SE.Pl_Walk, new int[]{8}, 0.0225f, -0.56f) &
										WalkObject(1, 0, 16, 4, 8, Enum.SE.Pl_Walk, new int[]{8}, 0.0225f, -0.88f))
										{
											SetChr(0, 6); SetChr(1, 6);
											talkf[0] = false;
										}
									}
									break;
								default:
									talkf[0] = false;
									break;
							}
							break;
						case Enum.Demos.Defeat_KurehaEX:
							switch(talknum)
							{
								//クレハの顔を正面に戻す
								case 5:
									// The rise of chain 4 to 11, as in Defeat_Kureha's case 6.
									objectAct[2][0] ++;
									if(objectAct[2][0] == 0)
									{
										soundM.sePlay(Enum.SE.En_Lightning,0.075f*Title_ButtonCtrl.sevol);
										SetChr(2, 41);
										storydCT.SetActive(false);
									}
									else if(objectAct[2][0] == 1)
									{
										SetChr(2, 42);
									}
									for(int i=0; i<8; i++)
									{
										if(objectAct[2][0] >= i+1)
										{
											objectAct[i+4][0] += 1;
										}
									}
									for(int i=0; i<8; i++)
									{
										//持ち上げたハルマを動かす
										if(objectAct[i+4][0] >= 1)
										{
											PlusPosY(i+4, 0.08f);
										}
									}
									for(int i=0; i<8; i++)
									{
										//ハルマを持ち上げる動作
										if(objectAct[i+4][0] == 0)
										{
											SetChr(i+4, 4);
										}
									}
									if(objectAct[4][0] == 1)
									{
										SetChr(4, 5);
									}
									for(int i=1; i<7; i++)
									{
										//ハルマを逃がす動作
										if(objectAct[i+4][0] >= 1)
										{
											SetChr(i+4, (objectAct[i+4][0]-1)%4);
										}
									}
									for(int i=0; i<7; i++)
									{
										if(objectAct[i+4][0] == 1)//ハルマ
										{
											SetFlipX(i+4, true);
											SetFlipY(i+4, true);
										}
									}
									if(objectAct[2][0] >= 41)
									{
										// At clock 41 this action requests the fade-out directly
										// instead of clearing talkf[0], so this demo ends without
										// showing a line for index 5.
										FadeChange.isFadeOut = true;
										sceneloadflag = true;
									}
									break;
								default:
									talkf[0] = false;
									break;
							}
							break;
					}
				}
				// This is the talk phase, entered once per talknum after its action ends. It shows
				// the window and starts the line for talknum. An index past the script requests
				// the fade-out and sets sceneloadflag, and from then on Update's other branch
				// runs. Setting talkf[1] keeps the same line from restarting on the next frame.
				if(talkf[0] == false && talkf[1] == false)
				{
					storydCT.SetActive(true);
					switch(demonum)
					{
						case Enum.Demos.Boss_Kureha:
							switch(talknum)
							{
								//クレハ開始地点
								case 0: storydCT.StartCT("雷拳道場の最上階にようこそ。", true, Enum.TalkVoices.Narumitsu, 88); break;
								case 1: storydCT.StartCT("ボクはここの主、ナルミツさ。", true, Enum.TalkVoices.Narumitsu, 88); break;
								case 2: storydCT.StartCT("各階を突破してここまでたどり着くとは…。", true, Enum.TalkVoices.Narumitsu, 88); break;
								// The suffix array is indexed by playercnt, so playercnt must be 0
								// or 1 here: solo play gets the empty suffix and two players get
								// the plural one.
								case 3: storydCT.StartCT("アンタ" + new string[]{"","達"}[(int)Game_WarpJudge.playercnt] + "、若いのにたくましいねぇ。", true, Enum.TalkVoices.Narumitsu, 88); break;
								case 4: storydCT.StartCT("…。", true, Enum.TalkVoices.Narumitsu, 88); break;
								case 5: storydCT.StartCT("まあまあ、そう怒らないでくれ。", true, Enum.TalkVoices.Narumitsu, 88); break;
								case 6: storydCT.StartCT("ハルマ君にはキズ１つ付けていないよ。", true, Enum.TalkVoices.Narumitsu, 88); break;
								case 7: storydCT.StartCT("彼をさらったのも、風拳道場をもらおうとしたのも、", true, Enum.TalkVoices.Narumitsu, 88); break;
								case 8: storydCT.StartCT("アンタ" + new string[]{"","達"}[(int)Game_WarpJudge.playercnt] + "をここ…、雷拳道場におびき寄せるためさ。", true, Enum.TalkVoices.Narumitsu, 88); break;
								case 9: storydCT.StartCT("何しろ、アンタ" + new string[]{"","達"}[(int)Game_WarpJudge.playercnt] + "と手を合わせたい人がいるからね。", true, Enum.TalkVoices.Narumitsu, 88); break;
								case 10:
									// In solo play the name comes from plchara[0], which must be 0
									// or 1. Any other player count uses entry 2, which names both
									// characters.
									string hitoridokyo = new string[]{"キオリさん…","シオリさん…","キオリさん…、シオリさん…"}[Game_WarpJudge.playercnt == 0?(int)Game_WarpJudge.plchara[0]:2] + "。";
									storydCT.StartCT(hitoridokyo, true, Enum.TalkVoices.Kureha, 56);
									break;
								case 11: storydCT.StartCT("紹介しよう。\u3000ボクの一人娘だ。", true, Enum.TalkVoices.Narumitsu, 88); break;
								case 12: storydCT.StartCT("はじめまして。\u3000わたし、クレハといいます。", true, Enum.TalkVoices.Kureha, 56); break;
								case 13: storydCT.StartCT("あなた" + new string[]{"","達"}[(int)Game_WarpJudge.playercnt] + "の強さは、監視カメラで見せていただきました。", true, Enum.TalkVoices.Kureha, 56); break;
								// The count text is chosen by playercnt, in the same way as the
								// suffix arrays above.
								case 14: storydCT.StartCT("じゃ、" + new string[]{"２","３"}[(int)Game_WarpJudge.playercnt] + "人ともしっかりね！", true, Enum.TalkVoices.Narumitsu, 88); break;
								case 15: storydCT.StartCT("いざ勝負！", true, Enum.TalkVoices.Kureha, 56); break;
								default: FadeChange.isFadeOut = true; sceneloadflag = true; break;
							}
							break;
						case Enum.Demos.Defeat_Kureha:
							switch(talknum)
							{
								//クレハ敗北
								case 0: storydCT.StartCT("強い…。\u3000これが風拳なの…。", true, Enum.TalkVoices.Kureha, 56); break;
								case 1: storydCT.StartCT("フゥッ…。", true, Enum.TalkVoices.Kureha, 56); break;
								case 2: storydCT.StartCT("ありがとう、クレハの相手をしてくれて。", true, Enum.TalkVoices.Narumitsu, 88); break;
								case 3: storydCT.StartCT("目的を果たしたし、ボクらはこれで。", true, Enum.TalkVoices.Narumitsu, 88); break;
								case 4: storydCT.StartCT("そうそう、ハルマ君も解放しておくよ。\u3000じゃあね。", true, Enum.TalkVoices.Narumitsu, 88); break;
								case 5: storydCT.StartCT("あなた" + new string[]{"","達"}[(int)Game_WarpJudge.playercnt] + "と戦えて良かったです。\u3000さようなら。", true, Enum.TalkVoices.Kureha, 56); break;
								case 6:
									string tmpchara = new string[]{"キオリ","シオリ","キオリ、シオリ"}[Game_WarpJudge.playercnt == 0?(int)Game_WarpJudge.plchara[0]:2] + "、来てくれてありがとう。";
									storydCT.StartCT(tmpchara, true, Enum.TalkVoices.Haruma, 56);
									break;
								case 7: storydCT.StartCT("全くケガはないし、ちっとも怖くなかったよ。", true, Enum.TalkVoices.Haruma, 56); break;
								case 8: storydCT.StartCT("さ、道場に帰って、朝ご飯にしよう！", true, Enum.TalkVoices.Haruma, 56); break;
								default: FadeChange.isFadeOut = true; sceneloadflag = true; break;
							}
							break;
						case Enum.Demos.Meet_Fuki:
							switch(talknum)
							{
								//ここから先タヌフキ
								case 0:
									storydCT.StartCT("みんな、おかえり。", true, Enum.TalkVoices.Fuki, -56);
									break;
								default: FadeChange.isFadeOut = true; sceneloadflag = true; break;
							}
							break;
						case Enum.Demos.ExtraMessage:
							switch(talknum)
							{
								//エクストラメッセージ
								case 0: storydCT.StartCT("クリアおめでとう。\u3000だが、これで終わりではない。", true, Enum.TalkVoices.Monka_Female, 0); break;
								case 1: storydCT.StartCT("ここからは、より手強いエクストラステージだ。", true, Enum.TalkVoices.Monka_Female, 0); break;
								case 2: storydCT.StartCT("私達も本気を出させてもらうぞ！", true, Enum.TalkVoices.Monka_Female, 0); break;
								default: FadeChange.isFadeOut = true; sceneloadflag = true; break;
							}
							break;
						case Enum.Demos.Boss_KurehaEX:
							switch(talknum)
							{
								//エクストラステージ・クレハ戦
								case 0: storydCT.StartCT("…待っていました。", true, Enum.TalkVoices.Kureha, 56); break;
								case 1: storydCT.StartCT("わたしはあなた" + new string[]{"","達"}[(int)Game_WarpJudge.playercnt] + "ともう一度戦うために、", true, Enum.TalkVoices.Kureha, 56); break;
								case 2: storydCT.StartCT("心身共に鍛えたのです。", true, Enum.TalkVoices.Kureha, 56); break;
								case 3: storydCT.StartCT("…。", true, Enum.TalkVoices.Kureha, 56); break;
								case 4: storydCT.StartCT("では、始めましょう！", true, Enum.TalkVoices.Kureha, 56); break;
								default: FadeChange.isFadeOut = true; sceneloadflag = true; break;
							}
							break;
						case Enum.Demos.Defeat_KurehaEX:
							switch(talknum)
							{
								//エクストラステージ・クレハ敗北
								case 0: storydCT.StartCT("やはり強い…。", true, Enum.TalkVoices.Kureha, 56); break;
								case 1: storydCT.StartCT("ハァ…。", true, Enum.TalkVoices.Kureha, 56); break;
								case 2: storydCT.StartCT("…。", true, Enum.TalkVoices.Kureha, 56); break;
								case 3:
									string tmp_chara = new string[]{"キオリさん…","シオリさん…","キオリさん…、シオリさん…"}
									[Game_WarpJudge.playercnt == 0?(int)Game_WarpJudge.plchara[0]:2] + "。";
									storydCT.StartCT(tmp_chara, true, Enum.TalkVoices.Kureha, 56);
									break;
								case 4: storydCT.StartCT("またいつの日か、手を合わせさせてください。", true, Enum.TalkVoices.Kureha, 56); break;
								default: FadeChange.isFadeOut = true; sceneloadflag = true; break;
							}
							break;
					}
					talkf[1] = true;
				}
				else if(talkf[0] == false && talkf[1] == true)
				{
					// A line advances only when the talk component reports talkf false and a key
					// went down in this frame. Then talknum moves on, and talkf[0] is set so the
					// next index's action runs from the next frame.
					if(storydCT.talkf == false)
					{
						if(Input.anyKeyDown)
						{
							talknum ++;
							talkf[1] = false;
						}
					}
					if(talkf[1] == false)
					{
						talkf[0] = true;
						if(sceneloadflag)
						{
							FadeChange.isFadeOut = true;
						}
					}
				}
			}
		}
		else
		{
			// Loading waits until FadeChange.isFadeOut reads false again.
			if(FadeChange.isFadeOut == false)
			{
				// Keeps the SoundManager object alive through the coming load. The two branches
				// that go to other scenes stop both channels first.
				DontDestroyOnLoad(GameObject.Find("SoundManager"));
				//エクストラステージへ進む
				if(demonum == Enum.Demos.Defeat_Kureha)
				{
					// demonum and talknum are static, so rewriting them and reloading "demo" makes
					// the next Start build the following demo. The chain is Defeat_Kureha, then
					// Meet_Fuki, then ExtraMessage.
					demonum = Enum.Demos.Meet_Fuki;
					talknum = 0;
					SceneManager.LoadScene("demo");
				}
				else if(demonum == Enum.Demos.Meet_Fuki)
				{
					demonum = Enum.Demos.ExtraMessage;
					talknum = 0;
					SceneManager.LoadScene("demo");
				}
				else if(demonum == Enum.Demos.Defeat_KurehaEX)
				{
					soundM.bgmStop(0);
					soundM.bgmStop(1);
					// Defeat_KurehaEX is the only demo that leads to the "staff" scene.
					SceneManager.LoadScene("staff");
				}
				//ゲームシーンへ進む
				else
				{
					soundM.bgmStop(0);
					soundM.bgmStop(1);
					// Every other demo, the boss intros and ExtraMessage included, goes on to
					// "game" with talknum left as it is.
					SceneManager.LoadScene("game");
				}
			}
		}
	}

	/// <summary>
	/// フィルターの色を変更する
	/// </summary>
	/// <param name="bbg">色変更を行う背景の種類</param>
	private void ChangeFilter(Enum.BackGraphics bbg)
	{
		// DistF is found by name on every call. Entrance makes it fully transparent white,
		// LightBrown_Boss makes it opaque black, and any other value, DarkGray_BossB included,
		// makes it black at 0.6 alpha.
		switch(bbg)
		{
			case Enum.BackGraphics.Entrance: GameObject.Find("DistF").GetComponent<SpriteRenderer>().color = new Color(1,1,1,0); break;
			case Enum.BackGraphics.LightBrown_Boss: GameObject.Find("DistF").GetComponent<SpriteRenderer>().color = new Color(0,0,0,1); break;
			default: GameObject.Find("DistF").GetComponent<SpriteRenderer>().color = new Color(0,0,0,0.6f); break;
		}
	}

	/// <summary>
	/// オブジェクトの座標を指定する(xy型)
	/// </summary>
	/// <param name="obid">オブジェクト番号</param>
	/// <param name="x">x座標</param>
	/// <param name="y">y座標</param>
	private void SetPos(int obid, float x, float y)
	{
		// Sets the world position with z forced to 0. Every position helper here does the same, so
		// any z depth on the slot objects is replaced.
		objectTR[obid].position = new Vector3(x, y, 0);
	}
	
	/// <summary>
	/// オブジェクトの座標を指定する(x型)
	/// </summary>
	/// <param name="obid">オブジェクト番号</param>
	/// <param name="x">x座標</param>
	private void SetPosX(int obid, float x)
	{
		// Replaces only x and keeps the current y; WalkObject uses it to snap onto its stop point.
		objectTR[obid].position = new Vector3(x, objectTR[obid].position.y, 0);
	}
	
	/// <summary>
	/// オブジェクトの座標を指定する(y型)
	/// </summary>
	/// <param name="obid">オブジェクト番号</param>
	/// <param name="y">y座標</param>
	private void SetPosY(int obid, float y)
	{
		// Replaces only y and keeps the current x; used for the final snap in WalkVerObject and
		// JumpObject.
		objectTR[obid].position = new Vector3(objectTR[obid].position.x, y, 0);
	}
	
	/// <summary>
	/// オブジェクトの座標を指定する(xy+型)
	/// </summary>
	/// <param name="obid">オブジェクト番号</param>
	/// <param name="x">x座標</param>
	/// <param name="y">y座標</param>
	private void PlusPos(int obid, float x, float y)
	{
		// Adds both offsets to the current position; PlusPosX and PlusPosY below each move along
		// one axis only.
		objectTR[obid].position = new Vector3(objectTR[obid].position.x+x, objectTR[obid].position.y+y, 0);
	}
	
	/// <summary>
	/// オブジェクトの座標を指定する(x+型)
	/// </summary>
	/// <param name="obid">オブジェクト番号</param>
	/// <param name="x">x座標</param>
	private void PlusPosX(int obid, float x)
	{
		objectTR[obid].position = new Vector3(objectTR[obid].position.x+x, objectTR[obid].position.y, 0);
	}
	
	/// <summary>
	/// オブジェクトの座標を指定する(y+型)
	/// </summary>
	/// <param name="obid">オブジェクト番号</param>
	/// <param name="y">y座標</param>
	private void PlusPosY(int obid, float y)
	{
		// Adding ±0.08 through this helper on every frame is how the falling and rising chains in
		// Update move.
		objectTR[obid].position = new Vector3(objectTR[obid].position.x, objectTR[obid].position.y+y, 0);
	}

	/// <summary>
	/// 指定オブジェクトのテクスチャを変更する
	/// </summary>
	/// <param name="obid">オブジェクト番号</param>
	/// <param name="anchr">配列番号</param>
	private void SetChr(int obid, int anchr)
	{
		// Indexes the slot's own sprite table. An index at or beyond its length throws, and a null
		// entry leaves the renderer with no sprite.
		objectSR[obid].sprite = objectChr[obid][anchr];
	}

	/// <summary>
	/// 指定オブジェクトのx軸の反転情報を設定する
	/// </summary>
	/// <param name="obid">オブジェクト番号</param>
	/// <param name="fx">反転情報</param>
	private void SetFlipX(int obid, bool fx)
	{
		// WalkObject overwrites flipX on every step from its direction, so a flip set before a
		// walk lasts only until the first step.
		objectSR[obid].flipX = fx;
	}

	/// <summary>
	/// 指定オブジェクトのy軸の反転情報を設定する
	/// </summary>
	/// <param name="obid">オブジェクト番号</param>
	/// <param name="fy">反転情報</param>
	private void SetFlipY(int obid, bool fy)
	{
		objectSR[obid].flipY = fy;
	}

	/// <summary>
	/// 指定オブジェクトのカラーを指定する
	/// </summary>
	/// <param name="obid">オブジェクト番号</param>
	/// <param name="r">赤(0.0f～1.0f)</param>
	/// <param name="g">緑(0.0f～1.0f)</param>
	/// <param name="b">青(0.0f～1.0f)</param>
	/// <param name="a">不透明度(0.0f～1.0f)</param>
	private void SetColor(int obid, float r, float g, float b, float a)
	{
		objectSR[obid].color = new Color(r,g,b,a);
	}

	/// <summary>
	/// 指定オブジェクトのカラーを指定する
	/// </summary>
	/// <param name="obid">オブジェクト番号</param>
	/// <param name="r">赤(0.0f～1.0f)</param>
	/// <param name="g">緑(0.0f～1.0f)</param>
	/// <param name="b">青(0.0f～1.0f)</param>
	private void SetColor(int obid, float r, float g, float b)
	{
		// Changes the colour but keeps the current alpha.
		objectSR[obid].color = new Color(r,g,b,objectSR[obid].color.a);
	}

	/// <summary>
	/// 指定オブジェクトのカラーを指定する
	/// </summary>
	/// <param name="obid">オブジェクト番号</param>
	/// <param name="a">不透明度(0.0f～1.0f)</param>
	private void SetColor(int obid, float a)
	{
		// Changes only the alpha and keeps the current colour.
		objectSR[obid].color = new Color(objectSR[obid].color.r,objectSR[obid].color.g,objectSR[obid].color.b,a);
	}

	/// <summary>
	/// 指定オブジェクトの表示順を指定する
	/// </summary>
	/// <param name="obid">オブジェクト番号</param>
	/// <param name="od">0:最も奥に配置される、大きければもっと手前に表示される</param>
	private void SetOrder(int obid, int od)
	{
		// The order is offset by 350, so od 0 gives sorting order 350 and a larger od draws in
		// front.
		objectSR[obid].sortingOrder = od + 350;
	}

	/// <summary>
	/// 指定オブジェクトを歩行させる(x)
	/// <para>戻り値：true ……… 歩行動作完了</para>
	/// <para>　　　　false …… まだ移動が必要</para>
	/// </summary>
	/// <param name="obid">オブジェクト番号</param>
	/// <param name="actpt">使用を開始する配列に対する添字</param>
	/// <param name="looplimit">移動に必要とする画像数</param>
	/// <param name="loopdivide">何フレーム毎に次の画像に変更するか</param>
	/// <param name="chrofs">使用する配列の添字の開始位置</param>
	/// <param name="se">歩行音</param>
	/// <param name="setime">歩行音をならすタイミング(actptに対する添字)</param>
	/// <param name="vx">x方向の移動速度、負の値はx方向に進む場合は反転させる、逆も同じ</param>
	/// <param name="stopx">移動をx座標で停止する</param>
	/// <returns>true＝移動が完了した</returns>
	private bool WalkObject(int obid, int actpt, int looplimit, int loopdivide, int chrofs, Enum.SE se, int[] setime, float vx, float stopx)
	{
		// If the slot is already at or past stopx in the direction of vx, the counter resets to -1
		// and the call reports done without moving. Repeated calls after arrival therefore leave
		// the slot in place and keep returning true. A vx of 0 passes one of the two tests, so it
		// returns true at once.
		if(vx >= 0 && objectTR[obid].position.x >= stopx || vx <= 0 && objectTR[obid].position.x <= stopx)
		{
			objectAct[obid][actpt] = -1; return true;//移動完了
		}
		else
		{
			// The counter cycles from 0 to looplimit - 1; coming from the idle -1, the first step
			// is 0.
			objectAct[obid][actpt] = (objectAct[obid][actpt]+1) % looplimit;
			// The first half of the cycle climbs through the frames and the second half comes back
			// down. For looplimit 16, loopdivide 4 and chrofs 8: counts 0 to 7 give 8 and 9,
			// counts 8 to 11 give 10, and counts 12 to 15 give 9, so the cycle is 8, 9, 10, 9. For
			// 32, 8 and 1 it is 1, 2, 3, 2.
			if(objectAct[obid][actpt] < looplimit/2)
			{
				SetChr(obid, objectAct[obid][actpt]/loopdivide + chrofs);
			}
			else
			{
				SetChr(obid, (looplimit-1 - objectAct[obid][actpt])/loopdivide + 1 + chrofs);
			}
			// The step sound plays only while x is in [-1.88, 1.88) and the counter equals an
			// entry of setime. With setime {8,24} and looplimit 32, that is twice per cycle.
			if(-1.88f <= objectTR[obid].position.x && objectTR[obid].position.x < 1.88f)
			{
				for(int i=0; i<setime.Length; i++)
				{
					if(objectAct[obid][actpt] == setime[i])
					{
						soundM.sePlay(se, 0.075f * Title_ButtonCtrl.sevol);
					}
				}
			}
			// The slot faces left when vx is negative and right otherwise, on every step.
			SetFlipX(obid, vx < 0);
			PlusPosX(obid, vx);
			// Once a step reaches or crosses stopx, the slot snaps to it exactly, so the end
			// position does not depend on vx dividing the distance. For example, 82 steps of
			// 0.0225 cover 1.845 against a 1.84 gap.
			if(vx >= 0 && objectTR[obid].position.x >= stopx || vx <= 0 && objectTR[obid].position.x <= stopx)
			{
				SetPosX(obid, stopx); objectAct[obid][actpt] = -1;
				return true;//移動完了
			}
			else
			{
				return false;//移動未完
			}
		}
	}

	/// <summary>
	/// 指定オブジェクトを歩行させる(y)
	/// <para>戻り値：true ……… 歩行動作完了</para>
	/// <para>　　　　false …… まだ移動が必要</para>
	/// </summary>
	/// <param name="obid">オブジェクト番号</param>
	/// <param name="actpt">使用を開始する配列に対する添字</param>
	/// <param name="looplimit">移動に必要とする画像数</param>
	/// <param name="loopdivide">何フレーム毎に次の画像に変更するか</param>
	/// <param name="chrofs">使用する配列の添字の開始位置</param>
	/// <param name="se">歩行音</param>
	/// <param name="setime">歩行音をならすタイミング(actptに対する添字)</param>
	/// <param name="vy">y方向の移動速度、負の値はy方向に進む場合は反転させる、逆も同じ</param>
	/// <param name="stopy">移動をy座標で停止する</param>
	/// <returns>true＝移動が完了した</returns>
	private bool WalkVerObject(int obid, int actpt, int looplimit, int loopdivide, int chrofs, Enum.SE se, int[] setime, float vy, float stopy)
	{
		// This is the vertical counterpart of WalkObject, with the same arrival rule and the same
		// counter reset.
		if(vy >= 0 && objectTR[obid].position.y >= stopy || vy <= 0 && objectTR[obid].position.y <= stopy)
		{
			objectAct[obid][actpt] = -1; return true;//移動完了
		}
		else
		{
			objectAct[obid][actpt] = (objectAct[obid][actpt]+1) % looplimit;
			// Both halves of the cycle use the same frames. The first half is unmirrored and the
			// second half mirrored on x. For looplimit 16, loopdivide 4 and chrofs 0: counts 0 to
			// 7 give 0, 0, 0, 0, 1, 1, 1, 1, and counts 8 to 15 repeat that mirrored.
			if(objectAct[obid][actpt] < looplimit/2)
			{
				SetChr(obid, objectAct[obid][actpt]/loopdivide + chrofs);
				SetFlipX(obid, false);
			}
			else
			{
				SetChr(obid, (objectAct[obid][actpt]-looplimit/2)/loopdivide + chrofs);
				SetFlipX(obid, true);
			}
			// The step sound is limited to y in [-1.08, 1.08), with the same setime matching as
			// the horizontal walk.
			if(-1.08f <= objectTR[obid].position.y && objectTR[obid].position.y < 1.08f)
			{
				for(int i=0; i<setime.Length; i++)
				{
					if(objectAct[obid][actpt] == setime[i])
					{
						soundM.sePlay(se, 0.075f * Title_ButtonCtrl.sevol);
					}
				}
			}
			// Unlike WalkObject, the flip here comes from the cycle half and not from the sign of
			// vy.
			PlusPosY(obid, vy);
			if(vy >= 0 && objectTR[obid].position.y >= stopy || vy <= 0 && objectTR[obid].position.y <= stopy)
			{
				SetPosY(obid, stopy); objectAct[obid][actpt] = -1;
				return true;//移動完了
			}
			else
			{
				return false;//移動未完
			}
		}
	}

	/// <summary>
	/// このオブジェクトをジャンプさせる
	/// </summary>
	/// <param name="obid">オブジェクト番号</param>
	/// <param name="actpt">使用を開始する配列に対する添字</param>
	/// <param name="chr_u">ジャンプ上昇時に、画像を読み飛ばすフレーム</param>
	/// <param name="chr_d">ジャンプ下降時に、画像を読み飛ばすフレーム</param>
	/// <param name="chr_s">着地時について変更する画像について</param>
	/// <param name="fx">ジャンプ中にx軸を反転した画像を表示するかどうか</param>
	/// <param name="se_jump">ジャンプ時の音</param>
	/// <param name="se_stand">着地時の音</param>
	/// <param name="jumpheight">ジャンプの高さ</param>
	/// <param name="falldash">ジャンプ時の(現在のフレーム/最初のフレーム)の比に対するジャンプの高さ比</param>
	/// <param name="standy">ジャンプ終了時のy座標</param>
	/// <returns>戻り値：true＝ジャンプ動作は完了した</returns>
	private bool JumpObject(int obid, int actpt,
		/*ar*/int[] chr_u, /*ar*/int[] chr_d,/*nm*/int chr_s, /*nm*/bool fx,
		/*nm*/Enum.SE se_jump, /*nm*/Enum.SE se_stand,/*nm*/float jumpheight,/*nm*/float falldash, /*nm*/float standy)
	{
		//初めのフレームだけ
		if(objectAct[obid][actpt] == -1 && se_jump != Enum.SE.None)
		{
			// The jump sound plays only when the counter is -1, which is the first call since the
			// last landing or reset, and only if a sound other than None is given.
			soundM.sePlay(se_jump, 0.075f * Title_ButtonCtrl.sevol);
		}
		objectAct[obid][actpt] ++;
		// With c counting frames from 0, each frame moves the slot by (jumpheight - c) × falldash.
		// The step shrinks linearly, so the path is an arc. For jumpheight 10 and falldash 0.01
		// the steps are +0.10, +0.09, … 0 at c = 10, then -0.01, -0.02, so the fall mirrors the
		// rise.
		PlusPosY(obid, (jumpheight - objectAct[obid][actpt])*falldash);
		// Ascent lasts while jumpheight - c is not negative. chr_u[0] is used for c < 4, [1] for c
		// < 8, [2] for c < 12 and [3] for c < 16, each only if the array has an entry beyond it;
		// after that the last entry is used.
		if(jumpheight - objectAct[obid][actpt] >= 0)
		{
			if(chr_u.Length > 1 && jumpheight - objectAct[obid][actpt] > jumpheight - 4)
			{
				//u.1
				SetChr(obid, chr_u[0]%100);
				// Sprite codes pack three things. code % 100 is the table index, (code / 100) % 2
				// is the x mirror bit, which is then XORed with fx, and (code / 200) % 2 is the y
				// mirror. For example, 305 gives index 5 with both bits set, 105 gives index 5
				// with the x bit only, and 205 gives index 5 with the y bit only.
				SetFlipX(obid, (chr_u[0]/100%2==1) ^ fx);
				SetFlipY(obid, chr_u[0]/200%2==1);
			}
			else if(chr_u.Length > 2 && jumpheight - objectAct[obid][actpt] > jumpheight - 8)
			{
				//u.2
				SetChr(obid, chr_u[1]%100);
				SetFlipX(obid, (chr_u[1]/100%2==1) ^ fx);
				SetFlipY(obid, chr_u[1]/200%2==1);
			}
			else if(chr_u.Length > 3 && jumpheight - objectAct[obid][actpt] > jumpheight - 12)
			{
				//u.3
				SetChr(obid, chr_u[2]%100);
				SetFlipX(obid, (chr_u[2]/100%2==1) ^ fx);
				SetFlipY(obid, chr_u[2]/200%2==1);
			}
			else if(chr_u.Length > 4 && jumpheight - objectAct[obid][actpt] > jumpheight - 16)
			{
				//u.4
				SetChr(obid, chr_u[3]%100);
				SetFlipX(obid, (chr_u[3]/100%2==1) ^ fx);
				SetFlipY(obid, chr_u[3]/200%2==1);
			}
			else
			{
				//u.最後
				SetChr(obid, chr_u[chr_u.Length - 1]%100);
				SetFlipX(obid, (chr_u[chr_u.Length - 1]/100%2==1) ^ fx);
				SetFlipY(obid, chr_u[chr_u.Length - 1]/200%2==1);
			}
		}
		else if(chr_d.Length > 2 && jumpheight - objectAct[obid][actpt] >= -4)
		{
			//d.1
			SetChr(obid, chr_d[0]%100);
			SetFlipX(obid, (chr_d[0]/100%2==1) ^ fx);
			SetFlipY(obid, chr_d[0]/200%2==1);
		}
		else if(chr_d.Length > 3 && jumpheight - objectAct[obid][actpt] >= -8)
		{
			//d.2
			SetChr(obid, chr_d[1]%100);
			SetFlipX(obid, (chr_d[1]/100%2==1) ^ fx);
			SetFlipY(obid, chr_d[1]/200%2==1);
		}
		else if(chr_d.Length > 4 && jumpheight - objectAct[obid][actpt] >= -12)
		{
			//d.3
			SetChr(obid, chr_d[2]%100);
			SetFlipX(obid, (chr_d[2]/100%2==1) ^ fx);
			SetFlipY(obid, chr_d[2]/200%2==1);
		}
		else if(chr_d.Length > 5 && jumpheight - objectAct[obid][actpt] >= -16)
		{
			//d.4
			SetChr(obid, chr_d[3]%100);
			SetFlipX(obid, (chr_d[3]/100%2==1) ^ fx);
			SetFlipY(obid, chr_d[3]/200%2==1);
		}
		else
		{
			// Beyond those bands, -(d + 1) % 8 switches between the last two entries every 4
			// frames. d = -17 gives 16 % 8 = 0, which picks the second to last; d = -21 gives 20 %
			// 8 = 4, which picks the last. chr_d needs at least two entries for this step.
			float f_tempfloat = -(jumpheight - objectAct[obid][actpt] + 1) % 8;
			if(f_tempfloat < 4)
			{
				//d.最後n1
				SetChr(obid, chr_d[chr_d.Length - 2]%100);
				SetFlipX(obid, (chr_d[chr_d.Length - 2]/100%2==1) ^ fx);
				SetFlipY(obid, chr_d[chr_d.Length - 2]/200%2==1);
			}
			else
			{
				//d.最後n2
				SetChr(obid, chr_d[chr_d.Length - 1]%100);
				SetFlipX(obid, (chr_d[chr_d.Length - 1]/100%2==1) ^ fx);
				SetFlipY(obid, chr_d[chr_d.Length - 1]/200%2==1);
			}
		}
		// Landing is checked only from the apex onward, once y has reached standy. The slot snaps
		// to standy and shows chr_s under the same code rules. The counter goes back to -1, so the
		// next call starts a new jump with its sound.
		if(jumpheight - objectAct[obid][actpt] <= 0)
		{
			if(objectTR[obid].position.y <= standy)
			{
				if(se_stand != Enum.SE.None)
				{
					soundM.sePlay(se_stand, 0.075f * Title_ButtonCtrl.sevol);
				}
				SetPosY(obid, standy);
				SetChr(obid, chr_s%100);
				SetFlipX(obid, (chr_s/100%2==1) ^ fx);
				SetFlipY(obid, chr_s/200%2==1);
				objectAct[obid][actpt] = -1;
				return true;//ジャンプ動作完了
			}
		}
		return false;//ジャンプ動作未完
	}

	/// <summary>
	/// 再生済みのデモのフラグ
	/// </summary>
	public static bool[] enddemoflag = new bool[6];
}
