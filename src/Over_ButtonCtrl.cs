/*
 * Runs the continue screen shown after a game over: it builds a two-button menu, waits for a
 * choice, then fades out and loads either the game or the title scene. Start creates the menu
 * through SetMenu_Root, and Update relies on that menu existing. pushbtnnum acts as the state: -1
 * while the menu is live, 0 after the first button, 1 after the second. The SoundManager object is
 * kept alive across the scene load so both branches reach the next scene with the same sound
 * player.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Over_ButtonCtrl : MonoBehaviour
{
    private GameObject b_Pre_MP;
    private int pushbtnnum;
    private int pushbtncnt;
    private GameObject[] guageGO;
    private MenuCtrl menuMC;
    private SoundManager soundM;

    // Start is called 1st frame
    private void Start()
    {
        soundM = GameObject.Find("SoundManager").GetComponent<SoundManager>();
        b_Pre_MP = Resources.Load("Prefabs/Menu_Parent") as GameObject;
        pushbtnnum = -1;
        // 46 frames of countdown: the first decrement after a choice reaches 45 and starts the
        // fade-out, and the scene loads 45 frames later when it reaches 0.
        pushbtncnt = 46;
        menuMC = null;
        SetMenu_Root();
        if (soundM.bgmCheck(0) == false) soundM.bgmPlay(0, Enum.BGM.O_Title, 0.05f * Title_ButtonCtrl.bgmvol);
        soundM.bgmStop(1);
        FadeChange.isFadeIn = true;
    }

    // Update is called once per frame
    private void Update()
    {
        /*     メニュー画面     */
        if (pushbtnnum == -1)
        {
            // Only the decision action on cursor 0 or 1 changes state; any other action or cursor
            // value leaves the menu waiting.
            if (menuMC.GetAction() == Enum.MenuActions.Decision)
            {
                switch (menuMC.GetCursor())
                {
                    case 0: soundM.sePlay(Enum.SE.Sy_Decision_B, 0.075f * Title_ButtonCtrl.sevol);
                            pushbtnnum = 0; return;
                    case 1: soundM.sePlay(Enum.SE.Sy_Decision_A, 0.075f * Title_ButtonCtrl.sevol);
                            pushbtnnum = 1; return;
                }
            }
        }
        /*     コンティニュー     */
        else if (pushbtnnum == 0)
        {
            pushbtncnt--;
            // The fade-out starts only on the exact frame the counter equals 45, so it fires once.
            if (pushbtncnt == 45) FadeChange.isFadeOut = true;
            else if (pushbtncnt <= 0)
            {
                DontDestroyOnLoad(GameObject.Find("SoundManager"));
                soundM.bgmStop(0);
                soundM.bgmStop(1);
                for (int i = 0; i < 2; i++)
                {
                    // Each player's lives are contcnt - 2 clamped to 3..11, so contcnt 5 gives 3,
                    // contcnt 10 gives 8, and contcnt 20 gives 11.
                    Game_WarpJudge.plzanki[i] = Mathf.Min(Mathf.Max(3, Game_WarpJudge.contcnt - 2), 11);
                    Game_WarpJudge.pllife[i]  = 720;
                }
                Game_WarpJudge.area = -1;
                SceneManager.LoadScene("game");
            }
        }
        /*     戻る     */
        else if (pushbtnnum == 1)
        {
            pushbtncnt--;
            if (pushbtncnt == 45) FadeChange.isFadeOut = true;
            else if (pushbtncnt <= 0)
            {
                DontDestroyOnLoad(GameObject.Find("SoundManager"));
                SceneManager.LoadScene("title");
            }
        }
    }

    private void SetMenu_Root()
    {
        GameObject ememu = null;
        if (menuMC != null) menuMC.Destroy();
        // Each row is 192x32 and each button's text area is 8 smaller, 184x24.
        const int wid = 192; int txs = wid - 8;
        const int hei = 32; int tys = hei - 8;
        int posx = 0, posy = 10;

        int scax = wid;
        // The panel is three rows tall (96), and tposy = 48 - 16 = 32 puts the header in the top
        // row; the buttons sit at 0 and -32.
        int scay = hei * 3; int tposy = scay / 2 - hei / 2;

        ememu = Instantiate(b_Pre_MP);
        menuMC = ememu.GetComponent<MenuCtrl>();
        menuMC.MCBorn();
        menuMC.SetPosSca(posx, posy, scax + 4, scay + 4);
        menuMC.AddAHeader(0, tposy, "ゲームオーバー");
        // The two link arrays hold each other's index in their first two slots: 1 for this button
        // and 0 for the next.
        menuMC.AddButtonText(0, tposy - hei, txs, tys, new int[] { 1, 1, -1, -1 }, "続ける");
        menuMC.AddButtonText(0, tposy - hei * 2, txs, tys, new int[] { 0, 0, -1, -1 }, "終わる");
        if (menuMC != null) menuMC.SetCursor(0);
    }

}
