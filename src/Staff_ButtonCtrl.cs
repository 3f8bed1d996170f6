/*
 * Plays the staff roll: it steps through three parallel text tables indexed by num, with timing
 * per entry, while two character sprites animate. Update animates every frame, but the text only
 * advances after the fade-in has ended. Once num passes the last entry, it counts down, fades out
 * and loads the end photo scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Staff_ButtonCtrl : MonoBehaviour
{
    /// <summary>
    /// b_header, b_cheader and b_parag all hold 38 entries and must stay the same length, because
    /// num indexes all three and the roll ends at b_header.Length.
    /// </summary>
    private string[] b_header = new string[]{
        "","","","","","","","","","","","","","","","","","","","","","","","","","","","",
		"企画", "プログラム", "美術", "キャラクター", "ステージ", "デモシナリオ", "効果音", "音楽", "その他感謝", "製作・著作"
    };
    private string[] b_cheader = new string[]{
        "",
		"キャスト","" + "　　　　　床毛　　　　\n　　　　　　ショウモウ" + "",
        "" + "　　　　　床車　　　　\n　　　　　　ショウシャ" + "",
        "" + "　　　　　床炎　　　　\n　　　　　　ショウエン" + "",
        "" + "　　　　　蜘壁　　　　\n　　　　　　　　チヘキ" + "",
        "" + "　　　　　躍線輪　　　\n　　　　　ヤクセンリン" + "",
        "" + "　　　　　揺線輪　　　\n　　　　　ヨウセンリン" + "",
        "" + "　　　　　埋射球　　　\n　　　　マイシャキュウ" + "",
        "" + "　　　　　阻柱　　　　\n　　　　　　　ソチュウ" + "",
        "" + "　　　　　石球　　　　\n　　　　　　セッキュウ" + "",
        "" + "　　　　　針車輪　　　\n　　　　　シンシャリン" + "",
        "" + "　　　　　飛葉　　　　\n　　　　　　　　ヒヨウ" + "",
        "" + "　　　　　舞燕　　　　\n　　　　　　　　ブエン" + "",
        "" + "　　　　　扇空錘　　　\n　　　　　センクウスイ" + "",
        "" + "　　　　　扇爆錘　　　\n　　　　　センバクスイ" + "",
        "" + "　　　　　扇射錘　　　\n　　　　　センシャスイ" + "",
        "" + "　　　　　雷線　　　　\n　　　　　　　ライセン" + "",
        "" + "　　　　　雷神壁　　　\n　　　　　ライジンヘキ" + "",
        "" + "　　　　　雷雲天　　　\n　　　　　ライウンテン" + "",
        "" + "　　　　　　　門下生達" + "",
        "" + "　　　　　　　　クレハ" + "",
        "" + "　　　　　　　ナルミツ" + "",
        "" + "　　　　　　　　ハルマ" + "",
        "" + "　　　　　　　　　フキ" + "",
        "" + "　　　　　　　　シオリ" + "",
        "" + "　　　　　　　　キオリ" + "",
        "スタッフ",
        "","","","","","","","","",""
    };
    private string[] b_parag = new string[]{
        "","","","","","","","","","","","","","","","","","","","","","","","","","","","",
		"００１９５１", "００１９５１", "００１９５１", "００１９５１", "００１９５１", "００１９５１",
        "（Ｃ）　効果音ラボ　さん", "（Ｃ）　おとわび　さん\n（Ｃ）　ＴＡＭ　ＭＵＳＩＣ　ＦＡＣＴＯＲＹ　さん", "Ｅｘａｍｐｌｅ　Ａｒｔｉｓｔ　さん\nＳａｍｐｌｅ０１　さん", "ＴＪ－００１９５１"
    };
    private int pushbtnnum;
    private int pushbtncnt;
    private int num, cnt;
    public Sprite[] castChr;
    public Sprite[] myChr;
    private int[] anit = new int[2];
    private SpriteRenderer[] mySR = new SpriteRenderer[2];
    private SpriteRenderer castSR;
    private Text theaderTX;
    private Text tcheaderTX;
    private Text tparagTX;
    private SoundManager soundM;

    /*     Start is called 1st frame     */
    void Start()
    {
        mySR[0] = GameObject.Find("Kiori").GetComponent<SpriteRenderer>();
        mySR[1] = GameObject.Find("Shiori").GetComponent<SpriteRenderer>();
        castSR = GameObject.Find("Object").GetComponent<SpriteRenderer>();
        theaderTX = GameObject.Find("Talk_Name").GetComponent<Text>();
        tcheaderTX = GameObject.Find("Talk_CName").GetComponent<Text>();
        tparagTX = GameObject.Find("Talk_Lines").GetComponent<Text>();
        soundM = GameObject.Find("SoundManager").GetComponent<SoundManager>();
        soundM.bgmPlay(0, Enum.BGM.O_Staff, 0.05f * Title_ButtonCtrl.bgmvol);
        soundM.bgmStop(1);
        pushbtnnum = -1;
        pushbtncnt = 46;
        num = 0;
        cnt = -1;
        anit[0] = -1;
        // Starting at 27 puts the second character 28 frames ahead in the same 32-frame cycle, so
        // the two never show the same pose together.
        anit[1] = 27;//二人で逆の画像を設定
        FadeChange.isFadeIn = true;
    }

    /*     Update is called once per frame      */
    void Update()
    {
        for (int i = 0; i < 2; i++)
        {
            anit[i] = (anit[i] + 1) % 32;
            // Each pose lasts 8 frames; character 0 uses myChr[0..3] and character 1 uses
            // myChr[4..7].
            mySR[i].sprite = myChr[i * 4 + anit[i] / 8];
        }//上から配役が被らないように左右の順に4枚ずつを配置

        // The roll is frozen while isFadeIn is still true.
        if (FadeChange.isFadeIn == false)
        {
            // cnt counts frames from -1. A held key jumps it to the next multiple of 5 (-1 to 0, 7
            // to 10, 10 to 15), and every threshold used below is a multiple of 5, so skipping
            // still hits each exact check. Entry 0 advances at 10. Cast entries 2..26 clear at 180
            // and advance at 210. The last entry clears at 300 and advances at 360. All other
            // entries clear at 300 and advance at 330.
            if (pushbtnnum == -1)
            {

                /*      何かキーを押した場合、テキストスキップ      */
                if (Input.anyKey) cnt = (cnt + 5) / 5 * 5;//四捨五入5刻みに
                else cnt++;

                /*     テキスト変更     */
                if (cnt == 0)
                {
                    theaderTX.text = b_header[num];
                    tcheaderTX.text = b_cheader[num];
                    // Cast entries show castChr[num - 1], so castChr needs at least 26 sprites;
                    // index 0 is used as the blank sprite when a screen is cleared.
                    tparagTX.text = b_parag[num];
                    /*     キャスト証明     */
                    if (2 <= num && num < 27) castSR.sprite = castChr[num - 1];
                }

                /*     アクト切り替え     */
                if (num < 1) { if (cnt == 10) { num++; cnt = -1; } }
                else if ((b_header.Length - 1) <= num) { if (cnt == 300) { castSR.sprite = castChr[0]; theaderTX.text = ""; tcheaderTX.text = ""; tparagTX.text = ""; } if (cnt == 360) { num++; cnt = -1; } }//題名と製作は長めに
                else if (2 <= num && num < 27) { if (cnt == 180) { castSR.sprite = castChr[0]; theaderTX.text = ""; tcheaderTX.text = ""; tparagTX.text = ""; } if (cnt == 210) { num++; cnt = -1; } }//キャストは1人7秒
                else { if (cnt == 300) { castSR.sprite = castChr[0]; theaderTX.text = ""; tcheaderTX.text = ""; tparagTX.text = ""; } if (cnt == 330) { num++; cnt = -1; } }//それ以外は本編通りに

                /*     終了     */
                if (num == b_header.Length) pushbtnnum = 0;
            }
            else
            {
                // Same 46-frame exit as the other screens: fade-out starts on the first decrement
                // and the next scene loads 45 frames later.
                pushbtncnt--;
                if (pushbtncnt == 45) FadeChange.isFadeOut = true;
                else if (pushbtncnt <= 0)
                {
                    DontDestroyOnLoad(GameObject.Find("SoundManager"));
                    SceneManager.LoadScene("endphoto");
                }

            }
        }
    }

}
