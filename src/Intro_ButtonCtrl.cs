/*
 * Shows a four-page intro, with sprite and text faded in, held and faded out on a 301-frame cycle
 * per page. It then fades out and loads the title. Any key press, or the end of page four, sets
 * pushbtnnum. That starts a 46-frame exit countdown: the fade starts at 45, and the title loads at
 * 0 with SoundManager kept across the load.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Intro_ButtonCtrl : MonoBehaviour {
	private string[] b_text = {"風拳道場に起きた事件。",
								"道場主の一人息子が、　　　　　\n雷拳道場のヤツらにさらわれた。",
								"２人の弟子は、師匠の息子を助けるため\n雷拳道場に立ち向かう事を決意した。　",
								"弟子の名は、「キオリ」と「シオリ」。\nさあ、道場破りの始まりだ。　　　　　"
								};
	
	private SaveDataCtrl SDC = new SaveDataCtrl();

	private int pushbtnnum;
	private int pushbtncnt;

	private int storygraphicnum;
	private int storygraphiccnt;
	public Sprite[] Chr;

	private SpriteRenderer storySR;
	private Text storyTX;

	private SoundManager soundM;

	// Use this for initialization
	void Start() {
		storySR = GameObject.Find("Story").GetComponent<SpriteRenderer>();
		storyTX = GameObject.Find("Talk_Lines").GetComponent<Text>();

		soundM = GameObject.Find("SoundManager").GetComponent<SoundManager>();

		SDC.KeyPadLoad();
		SDC.VolumeLoad();

		soundM.bgmPlay(0, Enum.BGM.O_Title, 0.05f*Title_ButtonCtrl.bgmvol);
		soundM.bgmStop(1);

		storygraphicnum = 0;
		// The counter falls from 301. Frames 300 to 291 fade in (alpha 0 to 0.9), 290 to 10 hold
		// at full alpha, and 9 to 1 fade out. At 0 the next page starts.
		storygraphiccnt = 301;

		pushbtnnum = -1;
		pushbtncnt = 46;
		FadeChange.isFadeIn = true;
	}
	
	// Update is called once per frame
	void Update() {
		if(pushbtnnum == -1)
		{
			if(!FadeChange.isFadeIn)
			{
				storygraphiccnt--;
				// The skip check runs only after the first fade-in, so the countdown and the key
				// check start together.
				if(Input.anyKeyDown)
				{
					pushbtnnum = 0;
				}
				if(storygraphiccnt > 290)
				{
					storySR.sprite = Chr[storygraphicnum];
					storySR.color = new Color(1,1,1, 1-(storygraphiccnt-290)*0.1f);
					storyTX.text = b_text[storygraphicnum];
					storyTX.color = new Color(1,1,1, 1-(storygraphiccnt-290)*0.1f);
				}
				else if(storygraphiccnt > 9)
				{
					storySR.color = new Color(1,1,1,1);
					storyTX.color = new Color(1,1,1,1);
				}
				else if(storygraphiccnt > 0)
				{
					storySR.color = new Color(1,1,1, storygraphiccnt*0.1f);
					storyTX.color = new Color(1,1,1, storygraphiccnt*0.1f);
				}
				else
				{
					storygraphicnum++;
					storygraphiccnt = 301;
					storySR.color = new Color(1,1,1,0);
					storyTX.color = new Color(1,1,1,0);
					if(storygraphicnum >= 4)
					{
						pushbtnnum = 0;
					}
				}
			}
		}else
		{
			pushbtncnt--;
			if(pushbtncnt == 45)
			{
				FadeChange.isFadeOut = true;
			}else if(pushbtncnt <= 0)
			{
				DontDestroyOnLoad(GameObject.Find("SoundManager"));
				SceneManager.LoadScene("title");
			}
		}
	}
}
