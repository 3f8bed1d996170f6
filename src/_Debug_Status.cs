/*
 * Copies values set in the Unity inspector into static game settings held by other classes, resets
 * demo and talk progress flags, and then loads the scene chosen by debugSelect. All of this
 * happens in Start.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class _Debug_Status : MonoBehaviour {
	public static bool debugflag;

	public Enum.DebugModes debugSelect;

	[Space(24)]
	public Enum.Laps actionLap;

	[Range(1,24)]
	public int actionStage;

	[Space(24)]
	public Enum.Demos demoNum;

	[Space(24)]
	public Enum.Players player;

	[Range(0,24)]
	public int key;

	[Space(24)]
	public KeyCode[] lKey = new KeyCode[8];

	public KeyCode[] rKey = new KeyCode[8];

	public KeyCode[] lPad = new KeyCode[4];

	public KeyCode[] rPad = new KeyCode[4];

	[Space(24)]
	public Enum.PlCharas lChara;

	[Range(1,100)]
	public int lZanki;

	[Range(0,720)]
	public int lLife;

	[Space(24)]
	public Enum.PlCharas rChara;

	[Range(1,100)]
	public int rZanki;

	[Range(0,720)]
	public int rLife;

	[Space(24)]
	public bool stageSelect;

	[Space(24)]
	[Range(-1,20)]
	public int continueCount;

	[Space(24)]
	public Enum.Files File;

	[Range(0,15)]
	public int bgmVolume;

	[Range(0,15)]
	public int seVolume;

	void Start (){
		debugflag = true;

		Game_WarpJudge.lap = actionLap;

		// Inspector stages count from 1 and are stored counting from 0, so stage 1 becomes 0.
		Game_WarpJudge.stage = actionStage-1;

		Demo_ButtonCtrl.demonum = demoNum;

		Game_WarpJudge.playercnt = player;

		Game_WarpJudge.key = key;

		Game_WarpJudge.plchara[0] = lChara;

		Game_WarpJudge.plzanki[0] = lZanki;

		Game_WarpJudge.pllife[0] = lLife;

		Game_WarpJudge.plchara[1] = rChara;

		Game_WarpJudge.plzanki[1] = rZanki;

		Game_WarpJudge.pllife[1] = rLife;

		Game_WarpJudge.stageselflag = stageSelect;

		Game_WarpJudge.contcnt = continueCount;

		SaveDataCtrl.filenum = File;

		// lKey and rKey need at least 8 entries, and lPad and rPad at least 4, or these loops
		// throw.
		for(int i=0; i<8; i++){
			Title_ButtonCtrl.keyconf[0,i] = lKey[i];
		}

		for(int i=0; i<8; i++){
			Title_ButtonCtrl.keyconf[1,i] = rKey[i];
		}

		for(int i=0; i<4; i++){
			Title_ButtonCtrl.padconf[0,i] = lPad[i];
		}

		for(int i=0; i<4; i++){
			Title_ButtonCtrl.padconf[1,i] = rPad[i];
		}

		Title_ButtonCtrl.bgmvol = bgmVolume;

		Title_ButtonCtrl.sevol = seVolume;

		Game_WarpJudge.area = -1;

		// Fresh arrays of 6 demo flags and 44 talk flags all start false.
		Demo_ButtonCtrl.enddemoflag = new bool[6];
		for(int i=0; i<6; i++){
			Demo_ButtonCtrl.enddemoflag[i] = false;
		}
		
		Game_HelpTalk.endtalkflag = new bool[44];
		for(int i=0; i<44; i++){
			Game_HelpTalk.endtalkflag[i] = false;
		}

		// A mode outside these six cases loads no scene. The Demo case also resets talknum to 0
		// first.
		switch(debugSelect){
		case Enum.DebugModes.Action:
			SceneManager.LoadScene("game");
			break;

		case Enum.DebugModes.Map:
			SceneManager.LoadScene("map");
			break;

		case Enum.DebugModes.Over:
			SceneManager.LoadScene("over");
			break;

		case Enum.DebugModes.Demo:
			Demo_ButtonCtrl.talknum = 0;
			SceneManager.LoadScene("demo");
			break;

		case Enum.DebugModes.Staff:
			SceneManager.LoadScene("staff");
			break;

		case Enum.DebugModes.Title:
			SceneManager.LoadScene("intro");
			break;
		}
	}
}
