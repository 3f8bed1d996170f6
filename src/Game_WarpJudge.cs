/*
 * Runs the game scene as a per-frame state machine over gameflag (Load, Play, Next, Clear, Miss,
 * Escape), keeping all run state in static fields that survive scene loads and that the map menu
 * also writes. Start looks up the HUD sprites and sibling components. When area is -1 it reads the
 * stage file for warp points and the key target, then builds the area through AreaStart. Each
 * non-Play state waits for the FadeChange flags to settle before acting, so scene loads and area
 * rebuilds happen only behind a finished fade. The Draw methods size HUD sprites from pllife,
 * plzanki and the key counts.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Game_WarpJudge : MonoBehaviour
{
	/// <summary>
	/// One reader serves both the stage file in Start and the area file in Next, so csvDatas holds
	/// whichever file was read last.
	/// </summary>
	private CSVReader csvCB = new CSVReader();

	private SaveDataCtrl SDC = new SaveDataCtrl();

	public static Enum.GameFlags gameflag;

	public static bool pauseflag;

	public static bool talkflag;

	/// <summary>
	/// Layout: [0] is a row index into the area file, or -1 for none; [1] is the area to enter; [2]
	/// to [5] are passed to MapInit.
	/// </summary>
	public static int[] warppoint = new int[6];

	/// <summary>
	/// Like plchara, plzanki and pllife, this is indexed by player slot 0 or 1.
	/// </summary>
	public static bool[] pllive = new bool[2];

	public static Enum.PlCharas[] plchara = new Enum.PlCharas[2];

	public static int[] plzanki = new int[2];

	public static int[] pllife = new int[2];

	public static Enum.Laps lap;

	public static int stage;

	public static int area;

	public static bool missflag;

	public static int misscnt;

	public static int clearwaitcnt;

	public static int clearcnt;

	public static Enum.Players playercnt;

	public static int key;

	/// <summary>
	/// DrawKey compares key against this target and draws both counts as rows of up to 12 icons.
	/// </summary>
	public static int misskey;

	public static bool stageselflag;

	/// <summary>
	/// Set to -1 on clear, increased on miss, and set to 0 on escape and when the map menu starts a
	/// stage.
	/// </summary>
	public static int contcnt;

	private int escapebtncnt;

	private GameObject[] uipGO = new GameObject[5];

	/// <summary>
	/// Per side, index side*3+2 is the Life renderer, and +0 and +1 are its L and N children, which
	/// DrawGuage scales.
	/// </summary>
	private SpriteRenderer[] mylifeSR = new SpriteRenderer[6];

	private SpriteRenderer[] myzankiSR = new SpriteRenderer[2];

	private SpriteRenderer[] keySR = new SpriteRenderer[2];

	private SpriteRenderer[] keybSR = new SpriteRenderer[2];

	public Sprite[] keyChr;

	public Sprite[] mylifeChr;

	public Sprite[] myzankiChr;

	private Game_FieldBorn flpFB;

	private Game_EnemyBorn enpEB;

	private Game_MyCtrl[] myMC = new Game_MyCtrl[2];

	private Game_HelpTalk bgHT;

	private SoundManager soundM;

	// Start is called before the first frame update
	private void Start()
	{
		// UI_0 and UI_2 hold the 1P and 2P life gauges, UI_1 and UI_3 their zanki, and UI_4 the
		// keys, as the lookups below show.
		for(int i=0; i<5; i++)
		{
			uipGO[i] = GameObject.Find("UI_"+i);
		}
		for(int i=0; i<2; i++)
		{
			mylifeSR[i*3+2] = uipGO[i*2].transform.Find("Life").GetComponent<SpriteRenderer>();
			mylifeSR[i*3+0] = mylifeSR[i*3+2].transform.Find("L").GetComponent<SpriteRenderer>();
			mylifeSR[i*3+1] = mylifeSR[i*3+2].transform.Find("N").GetComponent<SpriteRenderer>();
			myzankiSR[i] = uipGO[i*2+1].transform.Find("Zanki").GetComponent<SpriteRenderer>();
		}
		for(int i=0; i<2; i++)
		{
			keySR[i]  = uipGO[4].transform.Find("Key_"+i ).GetComponent<SpriteRenderer>();
			keybSR[i] = uipGO[4].transform.Find("KeyB_"+i).GetComponent<SpriteRenderer>();
		}
		// Every panel is hidden and only the key panel is shown again. ChangeMyChr, called from
		// AreaStart, turns on the player panels that apply.
		for(int i=0; i<5; i++)
		{
			uipGO[i].SetActive(false);
		}
		uipGO[4].SetActive(true);

		flpFB = GameObject.Find("ScrollParent").transform.Find("FieldParent").GetComponent<Game_FieldBorn>();
		myMC[0] = GameObject.Find("ScrollParent").transform.Find("My_1P").GetComponent<Game_MyCtrl>();
		myMC[0].SetID(0);
		myMC[1] = GameObject.Find("ScrollParent").transform.Find("My_2P").GetComponent<Game_MyCtrl>();
		myMC[1].SetID(1);
		enpEB = GameObject.Find("ScrollParent").transform.Find("EnemyParent").GetComponent<Game_EnemyBorn>();
		bgHT = GameObject.Find("ScrollParent").GetComponent<Game_HelpTalk>();

		soundM = GameObject.Find("SoundManager").GetComponent<SoundManager>();

		gameflag = Enum.GameFlags.Load;
		pauseflag = false;
		talkflag = false;
		escapebtncnt = 0;
		// Area -1 marks a fresh stage entry. Row 0 of the stage file gives five warp values for
		// warppoint[1..5], and row 1, indexed by lap, gives misskey.
		if(area == -1)
		{
			csvCB.CSVRead("Stages/s"+stage.ToString());
			warppoint[0] = -1;
			for(int i=0; i<5; i++)
			{
				warppoint[i+1] = int.Parse(csvCB.csvDatas[0][i]);
			}

			StateReset();
			misskey = int.Parse(csvCB.csvDatas[1][(int)lap]);
			DrawKey(1);
		}
		// When area was not -1, warppoint still holds the values from the last area change,
		// because the array is static.
		area = warppoint[1];
		AreaStart();
		FadeChange.isFadeIn = true;
	}

	// Update is called once per frame
	private void Update()
	{
		switch(gameflag)
		{
		case Enum.GameFlags.Load:
		{
			if(!FadeChange.isFadeIn)
			{
				gameflag = Enum.GameFlags.Play;
				// Starts talk 43 only once, on the Normal lap outside stage select, when stage 23
				// first reaches play in area 0.
				if(lap == Enum.Laps.Normal && !stageselflag && stage == 23 && area == 0 && !Game_HelpTalk.endtalkflag[43])
				{
					bgHT.StartTalk(43, 250);
				}
			}
			break;
		}
		case Enum.GameFlags.Play:
		{
			if(Game_GetButton.btn[0,1,7])
			{
				soundM.sePlay(Enum.SE.Sy_Pause, 0.075f*Title_ButtonCtrl.sevol);
				pauseflag = !pauseflag;
			}
			// Continue: a dead slot i can rejoin while its partner is alive, in the Live state,
			// nobody has cleared, and the partner has more than one zanki. For example, zanki 0
			// and 3 become 1 and 2, and slot i respawns with full life 720 at scroll plus (200,
			// 120).
			if(!pauseflag && !talkflag && !missflag)
			{
				//显示继续图示
				for(int i=0; i<(int)playercnt+1; i++)
				{
					if(pllive[(i+1)%2] && !pllive[i]
						&& myMC[(i+1)%2].GetDie() == Enum.MyDies.Live
						&& myMC[0].GetClear() == Enum.MyClears.NotClear
						&& myMC[1].GetClear() == Enum.MyClears.NotClear
						&& plzanki[(i+1)%2] > 1
						)
					{
						if(Game_GetButton.btn[i,1,4] || Game_GetButton.btn[i,1,5] || Game_GetButton.btn[i,1,6])
						{
							plzanki[i] += 1;
							DrawZanki(i);
							plzanki[(i+1)%2] -= 1;
							DrawZanki((i+1)%2);
							pllife[i] = 720;
							pllive[i] = true;
							myMC[i].ResetStatus(false, true, flpFB.GetRoot().gameObject, Game_FieldScrl.scrollx+200, Game_FieldScrl.scrolly+120, 1);
						}
					}
				}
				// A second player can join at any time in single mode by pressing one of slot 1's
				// buttons 4 to 6.
				if(playercnt == Enum.Players.Single)
				{
					if(Game_GetButton.btn[1,1,4] || Game_GetButton.btn[1,1,5] || Game_GetButton.btn[1,1,6])
					{
						playercnt = Enum.Players.Double;
						pllive[1] = true;
						myMC[1].ResetStatus(false, true, flpFB.GetRoot().gameObject, Game_FieldScrl.scrollx+200, Game_FieldScrl.scrolly+120, 1);
					}
				}
			}
			// Escape works only in stage select while paused with no miss pending. Each frame that
			// button 4 reads true adds one to the count, and reaching 5 fades out to the map. Any
			// other state resets the count.
			if(stageselflag)
			{
				if(pauseflag && !missflag)
				{
					if(Game_GetButton.btn[0,1,4])
					{
						escapebtncnt += 1;
						if(escapebtncnt >= 5)
						{
							soundM.bgmStop(1);
							soundM.sePlay(Enum.SE.Sy_Cancel, 0.075f*Title_ButtonCtrl.sevol);
							gameflag = Enum.GameFlags.Escape;
							FadeChange.isFadeOut = true;
						}
					}
				}else
				{
					escapebtncnt = 0;
				}
			}else
			{
				escapebtncnt = 0;
			}
			if(missflag)
			{
				// misscnt is a frame delay that runs only while missflag is set; when it reaches 0
				// a fade-out starts and control moves to Miss.
				misscnt--;
				if(misscnt <= 0)
				{
					FadeChange.isFadeOut = true;
					gameflag = Enum.GameFlags.Miss;
				}
			}
			break;
		}
		case Enum.GameFlags.Next:
		{
			// After the fade, a warppoint[0] other than -1 selects a row of the area file. For
			// stage 5 and area 2 the file is "Stages/o5_2", and columns 1, 2, 3 and 8 of that row
			// fill warppoint[2..5].
			if(!FadeChange.isFadeOut)
			{
				area = warppoint[1];
				if(warppoint[0] != -1)
				{
					csvCB.CSVRead("Stages/o"+stage.ToString()+"_"+area.ToString());
					warppoint[2] = int.Parse(csvCB.csvDatas[warppoint[0]][1]);
					warppoint[3] = int.Parse(csvCB.csvDatas[warppoint[0]][2]);
					warppoint[4] = int.Parse(csvCB.csvDatas[warppoint[0]][3]);
					warppoint[5] = int.Parse(csvCB.csvDatas[warppoint[0]][8]);
				}
				if(stageselflag)
				{
					AreaStart();
					gameflag = Enum.GameFlags.Load;
					FadeChange.isFadeIn = true;
				}else
				{
					if(lap == Enum.Laps.Normal && stage == 23 && area == 1)
					{
						Demo_ButtonCtrl.demonum = Enum.Demos.Meet_Fuki;
						if(lap == Enum.Laps.Normal)
						{
							Demo_ButtonCtrl.demonum = Enum.Demos.Boss_Kureha;
						}
						else
						{
							Demo_ButtonCtrl.demonum = Enum.Demos.Boss_KurehaEX;
						}
						if(Demo_ButtonCtrl.demonum != Enum.Demos.Meet_Fuki)
						{
							warppoint[0] = -1;
						}
						// Loads the demo scene only when the chosen demo has not ended, keeping
						// SoundManager across the load; otherwise the area starts as usual.
						if(Demo_ButtonCtrl.demonum != Enum.Demos.Meet_Fuki && !Demo_ButtonCtrl.enddemoflag[(int)Demo_ButtonCtrl.demonum])
						{
							DontDestroyOnLoad(GameObject.Find("SoundManager"));
							soundM.bgmStop(0);
							soundM.bgmStop(1);
							Demo_ButtonCtrl.talknum = 0;
							SceneManager.LoadScene("demo");
						}else
						{
							AreaStart();
							gameflag = Enum.GameFlags.Load;
							FadeChange.isFadeIn = true;
						}
					}
					else
					{
						AreaStart();
						gameflag = Enum.GameFlags.Load;
						FadeChange.isFadeIn = true;
					}
				}
			}
			break;
		}
		case Enum.GameFlags.Clear:
		{
			// clearcnt counts frames down to a fade-out. The scene change waits until that fade
			// has ended.
			if(clearcnt > 0)
			{
				clearcnt--;
				if(clearcnt <= 0)
				{
					FadeChange.isFadeOut = true;
				}
			}
			if(clearcnt <= 0 && !FadeChange.isFadeOut)
			{
				area   = -1;
				contcnt = -1;
				for(int i=0; i<2; i++)
				{
					// A clear restores 240 life, capped at 720: 600 becomes 720 and 300 becomes
					// 540.
					pllife[i] = Mathf.Min(pllife[i] + 240, 720);
				}
				DontDestroyOnLoad(GameObject.Find("SoundManager"));
				soundM.bgmStop(0);
				soundM.bgmStop(1);
				if(stageselflag)
				{
					SceneManager.LoadScene("map");
				}else
				{
					// Stage 23 ends a lap. On Normal it switches to Extra and plays a demo; on
					// Extra it returns to Normal, turns on stage select and shows the staff scene.
					// Other stages reload the game at stage+1. Each path saves first.
					if(stage == 23)
					{
						if(lap == Enum.Laps.Normal)
						{
							Demo_ButtonCtrl.demonum = Enum.Demos.Defeat_Kureha;
							Demo_ButtonCtrl.talknum = 0;
							lap = Enum.Laps.Extra;
							stage = 0;
							SDC.FileSave();
							SceneManager.LoadScene("demo");
						}
						else
						{
							lap = Enum.Laps.Normal;
							stageselflag = true;
							stage = 0;
							SDC.FileSave();
							SceneManager.LoadScene("staff");
						}
					}else
					{
						stage++;
						SDC.FileSave();
						SceneManager.LoadScene("game");
					}
				}
			}
			break;
		}
		case Enum.GameFlags.Miss:
		{
			if(!FadeChange.isFadeOut)
			{
				area = -1;
				// Counts the failed attempt before returning to the map, or to the over scene
				// outside stage select.
				contcnt++;
				DontDestroyOnLoad(GameObject.Find("SoundManager"));
				soundM.bgmStop(0);
				soundM.bgmStop(1);
				if(stageselflag)
				{
					SceneManager.LoadScene("map");
				}else
				{
					SceneManager.LoadScene("over");
				}
			}
			break;
		}
		case Enum.GameFlags.Escape:
		{
			if(!FadeChange.isFadeOut)
			{
				area = -1;
				contcnt = 0;
				DontDestroyOnLoad(GameObject.Find("SoundManager"));
				soundM.bgmStop(0);
				soundM.bgmStop(1);
				SceneManager.LoadScene("map");
			}
			break;
		}
		}
	}

	/// <summary>
	/// Slots below (int)playercnt+1 start alive and the others start dead. Zanki and life get
	/// floors of 1 and 20, so a run that ended at 0 can still start.
	/// </summary>
	private void StateReset()
	{
		//区域ステータス
		missflag = false;
		misscnt = 0;
		key = 0;
		//プレイヤーステータス
		for(int i=0; i<(int)playercnt+1; i++)
		{
			pllive[i] = true;
		}
		for(int i=(int)playercnt+1; i<2; i++)
		{
			pllive[i] = false;
		}
		for(int i=0; i<2; i++)
		{
			plzanki[i] = Mathf.Max(plzanki[i], 1);
			pllife[i] = Mathf.Max(pllife[i], 20);
		}
		Game_StageInit.obgm = Enum.BGM.None;
	}

	/// <summary>
	/// Refreshes both players' HUD and both key rows before building the area from stage, area and
	/// warppoint[2..5].
	/// </summary>
	private void AreaStart()
	{
		for(int i=0; i<2; i++)
		{
			ChangeMyChr(i);
		}
		DrawKey(0);
		DrawKey(1);
		GameObject.Find("ScrollParent").GetComponent<Game_StageInit>().MapInit(stage, area, warppoint[2], warppoint[3], warppoint[4], warppoint[5]);
	}

	//入れ替わり
	public void ChangeMyChr(int side)
	{
		// Side 1's panels stay hidden in single mode, but its sprites are still updated below.
		if(side == 1 && playercnt == Enum.Players.Single)
		{
			uipGO[side*2+0].SetActive(false);
			uipGO[side*2+1].SetActive(false);
		}else
		{
			uipGO[side*2+0].SetActive(true);
			uipGO[side*2+1].SetActive(true);
		}
		mylifeSR[side*3+0].sprite = mylifeChr[(int)plchara[side]*3+0];
		mylifeSR[side*3+1].sprite = mylifeChr[(int)plchara[side]*3+1];
		mylifeSR[side*3+2].sprite = mylifeChr[(int)plchara[side]*3+2];
		DrawGuage(side);
		// The zanki sprite index is side*2 plus the character, so side 1 with character 1 uses
		// myzankiChr[3].
		myzankiSR[side].sprite = myzankiChr[side*2+(int)plchara[side]];
		DrawZanki(side);
	}

	//描画
	public void DrawGuage(int num)
	{
		// Life is clamped to 0..720 and mapped to a width of 0..48, with N taking the rest. For
		// example, 360 gives L 24 and N 24.
		if(0 <= num && num <= 1)
		{
			mylifeSR[num*3+0].transform.localScale = new Vector3(Mathf.Min(Mathf.Max(0, pllife[num]), 720)/720f*48f, 1,1);
			mylifeSR[num*3+1].transform.localScale = new Vector3(48-Mathf.Min(Mathf.Max(0, pllife[num]), 720)/720f*48f, 1,1);
		}
	}

	public void DrawZanki(int num)
	{
		// Shows plzanki-1 icons, clamped to 0..10, each 8 units wide: 3 zanki gives a width of 16.
		myzankiSR[num].size = new Vector2(Mathf.Min(Mathf.Max(0, plzanki[num]-1), 10)*8, 8);
	}

	public void DrawKey(int num)
	{
		switch(num)
		{
		case 0:
		{
			// Row i shows keys beyond i*12, up to 12 per row. For example, key 15 gives widths of
			// 96 and 24. All icons switch to keyChr[1] once key reaches misskey.
			for(int i=0; i<2; i++)
			{
				if(key < misskey)
				{
					keySR[i].sprite = keyChr[0];
				}else
				{
					keySR[i].sprite = keyChr[1];
				}
				keySR[i].size = new Vector2(Mathf.Min(Mathf.Max(0, key-i*12), 12)*8, 8);
			}
			break;
		}
		case 1:
		{
			for(int i=0; i<2; i++)
			{
				// Draws the misskey target as background rows, using the same 12-per-row split as
				// the key count.
				keybSR[i].size = new Vector2(Mathf.Min(Mathf.Max(0, misskey-i*12), 12)*8, 8);
			}
			break;
		}
		}
	}
}
