/*
 * Runs the stage-select menu. It builds a MenuCtrl from a prefab with a lap row, a stage row and a
 * start row. Left and right on the first two rows cycle the static Game_WarpJudge.lap and stage,
 * and Back returns to the title. Start waits a 46-frame fade and refills zanki and life if no
 * player has any left. It then sets area to -1, so the game scene reads the stage file fresh.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Map_ButtonCtrl : MonoBehaviour
{
	private GameObject b_Pre_MP;

	private readonly string[] b_lap = {"ノーマル", "エクストラ"};

	private int pushbtnnum;
	private int pushbtncnt;
	private GameObject[] guageGO;

	private MenuCtrl menuMC;

	private SoundManager soundM;

	// Start is called before the first frame update
	private void Start()
	{
		soundM = GameObject.Find("SoundManager").GetComponent<SoundManager>();
		b_Pre_MP	= Resources.Load("Prefabs/Menu_Parent")	as GameObject;

		pushbtnnum = -1;
		pushbtncnt = 46;

		menuMC = null;
		SetMenu_Root();

		if(!soundM.bgmCheck(0))
		{
			soundM.bgmPlay(0, Enum.BGM.O_Title, 0.05f*Title_ButtonCtrl.bgmvol);
		}
		soundM.bgmStop(1);

		FadeChange.isFadeIn = true;
	}

	// Update is called once per frame
	private void Update()
	{
		if(pushbtnnum == -1)
		{
			Enum.MenuActions action = menuMC.GetAction();
			switch(action)
			{
			case Enum.MenuActions.Decision:
			{
				if(menuMC.GetCursor() == 2)
				{
					soundM.sePlay(Enum.SE.Sy_Decision_B, 0.075f*Title_ButtonCtrl.sevol);
					pushbtnnum = 0;
				}
				break;
			}
			case Enum.MenuActions.Left:
			{
				switch(menuMC.GetCursor())
				{
				case 0:
				{
					// Adding 2-1 before the modulo steps back without going negative, so the index
					// wraps between 0 and 1 and stays valid for b_lap.
					Game_WarpJudge.lap = (Enum.Laps)(((int)Game_WarpJudge.lap+2-1)%2);
					guageGO[0].GetComponent<Text>().text = b_lap[(int)Game_WarpJudge.lap];
					break;
				}
				case 1:
				{
					// Adding 24 before subtracting keeps the index in 0..23, so stage 0 wraps to
					// 23.
					Game_WarpJudge.stage = (Game_WarpJudge.stage+24-1)%24;
					string str = "";
					for(int i=0; i<2; i++)
					{
						// Shows the stage one-based as two full-width digits, built from the ones
						// digit up. A zero tens digit becomes a full-width space: stage 4 shows as
						// space then 5, and stage 9 shows as 1 then 0.
						switch(Mathf.FloorToInt((Game_WarpJudge.stage+1)/Mathf.Pow(10,i)) % 10)
						{
						case 0:
							if(i==0 || Mathf.FloorToInt((Game_WarpJudge.stage+1)/Mathf.Pow(10,i+1))>0){str = "０"+str;}
							else										{str = "　"+str;}
							break;
						case 1:
							str = "１"+str;
							break;
						case 2:
							str = "２"+str;
							break;
						case 3:
							str = "３"+str;
							break;
						case 4:
							str = "４"+str;
							break;
						case 5:
							str = "５"+str;
							break;
						case 6:
							str = "６"+str;
							break;
						case 7:
							str = "７"+str;
							break;
						case 8:
							str = "８"+str;
							break;
						case 9:
							str = "９"+str;
							break;
						}
					}
					str = "ステージ"+str;
					guageGO[1].GetComponent<Text>().text = str;
					break;
				}
				}
				break;
			}
			case Enum.MenuActions.Right:
			{
				switch(menuMC.GetCursor())
				{
				case 0:
				{
					Game_WarpJudge.lap = (Enum.Laps)(((int)Game_WarpJudge.lap+1)%2);
					guageGO[0].GetComponent<Text>().text = b_lap[(int)Game_WarpJudge.lap];
					break;
				}
				case 1:
				{
					Game_WarpJudge.stage = (Game_WarpJudge.stage+1)%24;
					string str = "";
					for(int i=0; i<2; i++)
					{
						switch(Mathf.FloorToInt((Game_WarpJudge.stage+1)/Mathf.Pow(10,i)) % 10)
						{
						case 0:
							if(i==0 || Mathf.FloorToInt((Game_WarpJudge.stage+1)/Mathf.Pow(10,i+1))>0){str = "０"+str;}
							else										{str = "　"+str;}
							break;
						case 1:
							str = "１"+str;
							break;
						case 2:
							str = "２"+str;
							break;
						case 3:
							str = "３"+str;
							break;
						case 4:
							str = "４"+str;
							break;
						case 5:
							str = "５"+str;
							break;
						case 6:
							str = "６"+str;
							break;
						case 7:
							str = "７"+str;
							break;
						case 8:
							str = "８"+str;
							break;
						case 9:
							str = "９"+str;
							break;
						}
					}
					str = "ステージ"+str;
					guageGO[1].GetComponent<Text>().text = str;
					break;
				}
				}
				break;
			}
			case Enum.MenuActions.Back:
			{
				soundM.sePlay(Enum.SE.Sy_Cancel, 0.075f*Title_ButtonCtrl.sevol);
				pushbtnnum = 1;
				break;
			}
			}
		}
		else if(pushbtnnum == 0)
		{
			pushbtncnt--;
			// The first countdown frame starts the fade-out, and the scene loads once 45 more
			// frames have passed.
			if(pushbtncnt == 45)
			{
				FadeChange.isFadeOut = true;
			}
			else if(pushbtncnt <= 0)
			{
				DontDestroyOnLoad(GameObject.Find("SoundManager"));
				soundM.bgmStop(0);
				soundM.bgmStop(1);
				// Refills both slots to 3 zanki and 720 life only when player 0 has none and
				// either the game is single or player 1 also has none.
				if(Game_WarpJudge.plzanki[0] <= 0)
				{
					if(Game_WarpJudge.playercnt == Enum.Players.Single || Game_WarpJudge.plzanki[1] <= 0)
					{
						for(int i=0; i<2; i++)
						{
							Game_WarpJudge.plzanki[i] = 3;
							Game_WarpJudge.pllife[i] = 720;
						}
					}
				}
				// Area -1 makes the game scene's Start read the stage file and reset stage state.
				Game_WarpJudge.area  = -1;
				Game_WarpJudge.contcnt = 0;
				SceneManager.LoadScene("game");
			}
		}
		else if(pushbtnnum == 1)
		{
			pushbtncnt--;
			if(pushbtncnt == 45)
			{
				FadeChange.isFadeOut = true;
			}
			else if(pushbtncnt <= 0)
			{
				DontDestroyOnLoad(GameObject.Find("SoundManager"));
				SceneManager.LoadScene("title");
			}
		}
	}

	//メニューの作成
	//メニューの作成（上書き用）
	private void SetMenu_Root()
	{
		// Any previous menu is destroyed first, so the method can rebuild the menu over an
		// existing one.
		if(menuMC != null)
		{
			menuMC.Destroy();
		}
		guageGO = new GameObject[2];
		//リストの追加
		GameObject newMP = Instantiate(b_Pre_MP);
		menuMC = newMP.GetComponent<MenuCtrl>();
		menuMC.MCBorn();

		int mlenx;
		int mleny;
		int posx;
		int posy;
		int msx;
		int msy;
		// With rows 32 high and a menu 128 high, the row centres are the header at 48, lap at 16,
		// stage at -16 and start at -48.
		mlenx = 192;
		mleny =  32;
		posx  =   0;
		posy  =  10;
		msx   = mlenx;
		msy   = mleny*4;
		menuMC.SetPosSca(posx, posy, msx+4,  msy+4);
		menuMC.SetHowtoGuage(true);
		menuMC.SetBack(true);
		menuMC.AddAHeader(0, msy/2-mleny/2, "ステージ選択");
		// The int arrays name other rows by cursor index: lap lists 2 and 1, stage lists 0 and 2,
		// and start lists 1 and 0.
		menuMC.AddHorizon(0, msy/2-mleny/2-mleny,  new int[]{2,1,-1,-1});
		guageGO[0] = menuMC.AddBHeader(0, msy/2-mleny/2-mleny, "");
		guageGO[0].GetComponent<Text>().text = b_lap[(int)Game_WarpJudge.lap];
		menuMC.AddHorizon(0, msy/2-mleny/2-mleny*2,  new int[]{0,2,-1,-1});
		guageGO[1] = menuMC.AddBHeader(0, msy/2-mleny/2-mleny*2, "");
		string str = "";
		for(int i=0; i<2; i++)
		{
			switch(Mathf.FloorToInt((Game_WarpJudge.stage+1)/Mathf.Pow(10,i)) % 10)
			{
			case 0:
				if(i==0 || Mathf.FloorToInt((Game_WarpJudge.stage+1)/Mathf.Pow(10,i+1))>0){str = "０"+str;}
				else										{str = "　"+str;}
				break;
			case 1:
				str = "１"+str;
				break;
			case 2:
				str = "２"+str;
				break;
			case 3:
				str = "３"+str;
				break;
			case 4:
				str = "４"+str;
				break;
			case 5:
				str = "５"+str;
				break;
			case 6:
				str = "６"+str;
				break;
			case 7:
				str = "７"+str;
				break;
			case 8:
				str = "８"+str;
				break;
			case 9:
				str = "９"+str;
				break;
			}
		}
		str = "ステージ"+str;
		guageGO[1].GetComponent<Text>().text = str;
		menuMC.AddButtonText(0, msy/2-mleny/2-mleny*3, mlenx-8, mleny-8,  new int[]{1,0,-1,-1},  "スタート");

		if(menuMC != null)
		{
			// The cursor starts on the lap row.
			menuMC.SetCursor(0);
		}
	}
}
