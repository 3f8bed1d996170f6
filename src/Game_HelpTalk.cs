/*
 * Drives boss dialogue in the shared talk box "Talk_Parent". A caller picks a scene number through
 * StartTalk. Each Update then starts that scene's line, waits for the box to finish and for a key
 * press, and then either chains to the next scene or closes the box. While a talk is open,
 * Game_WarpJudge.talkflag is held true, and it is cleared on closing. scenen is -1 while idle, so
 * Update does nothing until StartTalk runs.
 */
using UnityEngine;

// ゲーム中のボス専用会話クラス
public class Game_HelpTalk : MonoBehaviour
{
    /// <summary>
    /// Holds one flag per scene number from 0 to 43, set in Update when that scene's line is
    /// started. Because the array is static, every instance shares the flags and they outlive this
    /// object.
    /// </summary>
    public static bool[] endtalkflag = new bool[44];

    /// <summary>
    /// Holds the current scene number, which selects the line in Update's switch; -1 means no talk
    /// is running.
    /// </summary>
    int scenen;
    /// <summary>
    /// Passed unchanged to CharaTalk.StartCT as its last argument for every scene except the
    /// default case. StartTalk overwrites it, and chained scenes reuse the same value.
    /// </summary>
    int scenetp;
    /// <summary>
    /// Frame counter for opening and closing: positive counts down to showing the box, zero means
    /// the talk is running, and negative counts down to closing.
    /// </summary>
    int startc;
    /// <summary>
    /// Records whether the current scene's line has already been started, so the switch runs only
    /// once per scene.
    /// </summary>
    bool talkf;
    
    CharaTalk storydCT;
    SoundManager soundM;
    
    void Start()
    {
        // The talk box is looked up by name once; it stays hidden until a talk begins.
        storydCT = GameObject.Find("Talk_Parent").GetComponent<CharaTalk>();
        storydCT.SetActive(false);
        soundM = GameObject.Find("SoundManager").GetComponent<SoundManager>();
        // Starting idle makes Update return at once until StartTalk is called.
        scenen = -1;
        scenetp = 400;
    }
    
    void Update()
    {
        if (scenen < 0)
        {
            return;
        }
        // A positive counter delays showing the box. It is decremented each frame, and on the
        // frame it reaches zero the box is reset and shown, which leaves the counter in the
        // running state.
        if (startc > 0)
        {
            startc--;
            if (startc <= 0)
            {
                Game_WarpJudge.talkflag = true;
                storydCT.ResetCT();
                storydCT.SetActive(true);
            }
        }
        else if (startc < 0)
        {
            startc--;
            // The key-press branch sets the counter to -1, so this decrement reaches -2 on the
            // very next frame. The talk therefore ends one frame after the key press, and
            // resetting scenen to -1 stops Update.
            if (startc <= -2)
            {
                Game_WarpJudge.talkflag = false; //どんな引数でも初期化
                scenen = -1;
                storydCT.SetActive(false);
            }
        }
        else
        {
            if (talkf)
            {
                // Waits until CharaTalk reports its own talkf as false, then waits for any key;
                // key presses while the box is still busy are ignored.
                if (!storydCT.talkf)
                {
                    if (Input.anyKeyDown)
                    {
                        // These scene numbers open a two-line exchange: a key press moves straight
                        // to scenen + 1 with the same scenetp, e.g. 0 then 1, or 19 then 20. The
                        // second line of each pair, and every scene not listed, closes the talk on
                        // the next key press; 6 and 9, for example, are single lines.
                        if (scenen == 0 || scenen == 2 || scenen == 4 || scenen == 7 || scenen == 10 || scenen == 13 ||
                            scenen == 16 || scenen == 19 || scenen == 21 || scenen == 23 || scenen == 25 || scenen == 32 ||
                            scenen == 35 || scenen == 38 || scenen == 40)
                        {
                            // StartTalk resets talkf and startc, so the following Update starts
                            // the next scene's line.
                            StartTalk(scenen + 1, scenetp);
                        }
                        else
                        {
                            // Begins the one-frame closing countdown handled in the negative
                            // branch above.
                            startc = -1;
                        }
                    }
                }
            }
            else
            {
                // Runs on the first running frame after StartTalk and picks the text and voice for
                // the scene; only scenes 35 to 37 use the male voice.
                switch (scenen)
                {
                    case 0:
                        string[] plnames = new string[3] { "キオリ", "シオリ", "キオリ、シオリ" }; //プレイヤ名表示
                        // Name index: it is 2, the joint name, when both pllive entries are true.
                        // When pllive[1] is false, the index comes from plchara[0]; when only
                        // pllive[1] is true, it comes from plchara[1], cast to an int. Example:
                        // pllive {false, true} uses plchara[1].
                        int plnamesN = Game_WarpJudge.pllive[1] ? (Game_WarpJudge.pllive[0] ? 2 : (int)Game_WarpJudge.plchara[1]) : (int)Game_WarpJudge.plchara[0];
                        string calltxt = "よく雷拳道場に来たな、" + plnames[plnamesN] + "。";
                        StartChara(calltxt, Enum.TalkVoices.Monka_Female, scenetp);
                        break;
                    case 1:
                        StartChara("早速、この私を倒してみろ！", Enum.TalkVoices.Monka_Female, scenetp);
                        break;
                    case 2:
                        string[] plls = new string[2] { "", "等" };
                        // Suffix index: 1 only when both pllive entries are true, so "等" is added
                        // for two players and nothing for one. Cases 7, 38, 42 and 43 repeat this
                        // test with their own suffix arrays.
                        int wiB = Game_WarpJudge.pllive[1] ? (Game_WarpJudge.pllive[0] ? 1 : 0) : 0;
                        string gowintxt = "貴様" + plls[wiB] + "の勝ちだ。";
                        StartChara(gowintxt, Enum.TalkVoices.Monka_Female, scenetp);
                        break;
                    case 3:
                        StartChara("この「カードキー」を持って上に行け…。", Enum.TalkVoices.Monka_Female, scenetp);
                        break;
                    case 4:
                        StartChara("風拳使いの分際で歯向かうとは…、許せないね。", Enum.TalkVoices.Monka_Female, scenetp);
                        break;
                    case 5:
                        StartChara("雷拳の力を思い知りな！", Enum.TalkVoices.Monka_Female, scenetp);
                        break;
                    case 6:
                        StartChara("やるね、けど仲間がだまっちゃいない！", Enum.TalkVoices.Monka_Female, scenetp);
                        break;
                    case 7:
                        string[] plp = new string[2] { "", "達" };
                        int plpB = Game_WarpJudge.pllive[1] ? (Game_WarpJudge.pllive[0] ? 1 : 0) : 0;
                        string plptxt = "アナタ" + plp[plpB] + "、ここでおしまいなのです。";
                        StartChara(plptxt, Enum.TalkVoices.Monka_Female, scenetp);
                        break;
                    case 8:
                        StartChara("ワタシの腕力を見せてあげるのです！", Enum.TalkVoices.Monka_Female, scenetp);
                        break;
                    case 9:
                        StartChara("しょせんワタシはただの力持ち…なのです…。", Enum.TalkVoices.Monka_Female, scenetp);
                        break;
                    case 10:
                        StartChara("やあ、ここまで来るのにケガしなかったかな？", Enum.TalkVoices.Monka_Female, scenetp);
                        break;
                    case 11:
                        StartChara("そうか…。　ならもっとケガさせてやるよ！", Enum.TalkVoices.Monka_Female, scenetp);
                        break;
                    case 12:
                        StartChara("痛いよ～、おねーちゃ～ん。", Enum.TalkVoices.Monka_Female, scenetp);
                        break;
                    case 13:
                        StartChara("ホイ！　フーケンッ、ツカイッ！！", Enum.TalkVoices.Monka_Female, scenetp);
                        break;
                    case 14:
                        StartChara("このチェーン、受け止めてくれるかい？", Enum.TalkVoices.Monka_Female, scenetp);
                        break;
                    case 15:
                        StartChara("すっ、すごいもんだねぇ。　ホイ…。", Enum.TalkVoices.Monka_Female, scenetp);
                        break;
                    case 16:
                        string[] onamea = new string[3] { "きおりー", "しおりー", "きおりー、しおりー" }; //プレイヤ名表示
                        // Uses the same index rule as case 0, applied to the lowercase, drawn-out
                        // name forms.
                        int onameaB = Game_WarpJudge.pllive[1] ? (Game_WarpJudge.pllive[0] ? 2 : (int)Game_WarpJudge.plchara[1]) : (int)Game_WarpJudge.plchara[0];
                        string onametxt = onamea[onameaB] + "、もーきちゃったのー。";
                        StartChara(onametxt, Enum.TalkVoices.Monka_Female, scenetp);
                        break;
                    case 17:
                        StartChara("ぶっとんでもらうよー、わるくおもわんでねー。", Enum.TalkVoices.Monka_Female, scenetp);
                        break;
                    case 18:
                        StartChara("うあー。　なっとくいかーん。", Enum.TalkVoices.Monka_Female, scenetp);
                        break;
                    case 19:
                        StartChara("久しぶりだな。　そう、１階であっさり負けた私だ。", Enum.TalkVoices.Monka_Female, scenetp);
                        break;
                    case 20:
                        StartChara("あの時はただの小手調べ…、次は負けんぞ！", Enum.TalkVoices.Monka_Female, scenetp);
                        break;
                    case 21:
                        StartChara("フッ、これで倒したと思ったか？", Enum.TalkVoices.Monka_Female, scenetp);
                        break;
                    case 22:
                        StartChara("残念だが…、私はまだ戦えるぞ！！", Enum.TalkVoices.Monka_Female, scenetp);
                        break;
                    case 23:
                        StartChara("また負けてしまったな。", Enum.TalkVoices.Monka_Female, scenetp);
                        break;
                    case 24:
                        StartChara("だがこの次こそは…、フフフフ…。", Enum.TalkVoices.Monka_Female, scenetp);
                        break;
                    case 25:
                        StartChara("あら、やっと来たわね。", Enum.TalkVoices.Monka_Female, scenetp);
                        break;
                    case 26:
                        StartChara("手早く終わらせるわよ、外は寒いから…。", Enum.TalkVoices.Monka_Female, scenetp);
                        break;
                    case 27:
                        StartChara("暖かい昼なら勝てたのに…。", Enum.TalkVoices.Monka_Female, scenetp);
                        break;
                    case 28:
                        StartChara("よぉ。", Enum.TalkVoices.Monka_Female, scenetp);
                        break;
                    case 29:
                        StartChara("チッ。", Enum.TalkVoices.Monka_Female, scenetp);
                        break;
                    case 30:
                        StartChara("ララララ～、このカレイなスピン～、ご覧あれ～。", Enum.TalkVoices.Monka_Female, scenetp);
                        break;
                    case 31:
                        StartChara("ラ…ララ…。", Enum.TalkVoices.Monka_Female, scenetp);
                        break;
                    case 32:
                        StartChara("ね、知ってた？　今１９階なの。", Enum.TalkVoices.Monka_Female, scenetp);
                        break;
                    case 33:
                        StartChara("ここまで来て負けたら、悔しいだろうね。", Enum.TalkVoices.Monka_Female, scenetp);
                        break;
                    case 34:
                        StartChara("ここまで勝たれるなんて…、クヤシー！！", Enum.TalkVoices.Monka_Female, scenetp);
                        break;
                    case 35:
                        StartChara("オレは今までの女どもとは違うぜ。", Enum.TalkVoices.Monka_Male, scenetp);
                        break;
                    case 36:
                        StartChara("男の怖さを教えてやる！", Enum.TalkVoices.Monka_Male, scenetp);
                        break;
                    case 37:
                        StartChara("男の子を傷つけるとかサイテー。", Enum.TalkVoices.Monka_Male, scenetp);
                        break;
                    case 38:
                        string[] plg = new string[2] { "", "等" };
                        int plgB = Game_WarpJudge.pllive[1] ? (Game_WarpJudge.pllive[0] ? 1 : 0) : 0;
                        string plgtxt = "貴様" + plg[plgB] + "、待っていたぞ！！";
                        StartChara(plgtxt, Enum.TalkVoices.Monka_Female, scenetp);
                        break;
                    case 39:
                        StartChara("私のとっておきを見せてやる。", Enum.TalkVoices.Monka_Female, scenetp);
                        break;
                    case 40:
                        string[] plt = new string[2] { "１", "２" };
                        // The same both-alive test picks "２" or "１" as the player side's count in
                        // the line.
                        int pltB = Game_WarpJudge.pllive[1] ? (Game_WarpJudge.pllive[0] ? 1 : 0) : 0;
                        string pltxt = "どうだ？　" + plt[pltB] + "対３では勝ち目はあるまい。";
                        StartChara(pltxt, Enum.TalkVoices.Monka_Female, scenetp);
                        break;
                    case 41:
                        StartChara("覚悟しろっ！！", Enum.TalkVoices.Monka_Female, scenetp);
                        break;
                    case 42:
                        string[] plrs = new string[2] { "", "等" };
                        int plrsB = Game_WarpJudge.pllive[1] ? (Game_WarpJudge.pllive[0] ? 1 : 0) : 0;
                        string plrstxt = "貴様" + plrs[plrsB] + "には完敗だ…。　さらば！";
                        StartChara(plrstxt, Enum.TalkVoices.Monka_Female, scenetp);
                        break;
                    case 43:
                        string[] plrf = new string[2] { "", "等" };
                        int plrfB = Game_WarpJudge.pllive[1] ? (Game_WarpJudge.pllive[0] ? 1 : 0) : 0;
                        string plrftxt = "師匠！　出番です！　奴" + plrf[plrfB] + "が来ましたよーっ！！";
                        StartChara(plrftxt, Enum.TalkVoices.Monka_Female, scenetp);
                        break;
                    default:
                        // An unlisted scene number gets a placeholder line and passes the fixed
                        // value 400 instead of scenetp.
                        StartChara("残念。　セリフが割り当てられてない。", Enum.TalkVoices.Monka_Female, 400);
                        break;
                }
                // Marks the scene as shown and sets talkf so the switch is not rerun; the
                // following frames wait for the key press handled above.
                endtalkflag[scenen] = true;
                talkf = true;
            }
        }
    }
    
    /// <summary>
    /// Public entry point that opens a talk, or continues one, at scene num. It shows the box and
    /// sets Game_WarpJudge.talkflag immediately, while the line itself is started by a later
    /// Update.
    /// </summary>
    public void StartTalk(int num, int tripos)
    {
        scenen = num;
        scenetp = tripos;
        // Clearing talkf makes the next running Update start this scene's line through the switch.
        talkf = false;
        // Zero puts Update straight into the running branch, skipping the positive countdown, and
        // also cancels any pending close.
        startc = 0;
        Game_WarpJudge.talkflag = true;
        storydCT.ResetCT();
        storydCT.SetActive(true);
    }
    /// <summary>
    /// Forwards a line to CharaTalk.StartCT with the second argument fixed to true; pit selects the
    /// talk voice.
    /// </summary>
    void StartChara(string lines, Enum.TalkVoices pit, int tripos)
    {
        storydCT.StartCT(lines, true, pit, tripos);
    }
}
