using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Menu panel on the Menu_Parent prefab. The caller places it and adds rows (pixels, y up, rows
/// relative to the panel centre), then reads GetAction and GetCursor each frame. Selectable rows
/// (gauge and button rows) are numbered 0, 1, 2... in the order added; their links are
/// {up, down, left, right}, -1 for none.
/// </summary>
public class MenuCtrl : MonoBehaviour
{
    // The 400x240 screen is 2.4 units high, so 100 pixels make one unit.
    private const float ppu = 100f;
    // Height of a gauge row, the same as the gap the volume menu leaves for it.
    private const int horh = 24;

    // 0 button, 1 gauge row.
    public Sprite[] menuChr;

    private SpriteRenderer frameSR;
    private SpriteRenderer cursorSR;
    private Text howtoTX;
    private SoundManager soundM;

    private List<GameObject> rowGO;
    private List<int[]> rowlink;
    private List<bool> rowhor;
    private List<Vector2> rowsize;
    private int cursor;
    private int menuw;
    private int menuh;

    private bool backf;
    private bool howtof;
    private bool howtoguagef;
    private bool cursorsef;
    private bool guagesef;
    private bool configingf;
    private bool soundtestf;
    // The 1P stick held up, down, left, right on the last update: a push counts once, as a key does.
    private bool[] stickf = new bool[4];

    private Enum.MenuActions action;

    /// <summary>
    /// Called right after Instantiate: finds the prefab's parts and starts an empty panel.
    /// </summary>
    public void MCBorn()
    {
        frameSR = GetComponent<SpriteRenderer>();
        cursorSR = transform.Find("Cursor").GetComponent<SpriteRenderer>();
        howtoTX = transform.Find("Howto").GetComponent<Text>();
        GameObject sm = GameObject.Find("SoundManager");
        soundM = sm != null ? sm.GetComponent<SoundManager>() : null;

        rowGO = new List<GameObject>();
        rowlink = new List<int[]>();
        rowhor = new List<bool>();
        rowsize = new List<Vector2>();
        cursor = 0;
        action = Enum.MenuActions.None;

        backf = false;
        howtof = true;
        howtoguagef = false;
        cursorsef = true;
        guagesef = true;
        configingf = false;
        soundtestf = false;
        DrawCursor();
        DrawHowto();
    }

    /// <summary>
    /// Removes the panel at the end of the frame, after which the caller's reference is null.
    /// </summary>
    public void Destroy()
    {
        Object.Destroy(gameObject);
    }

    public void SetPosSca(int x, int y, int w, int h)
    {
        menuw = w;
        menuh = h;
        transform.localPosition = new Vector3(x / ppu, y / ppu, 0);
        frameSR.size = new Vector2(w / ppu, h / ppu);
        // The help line sits just under the panel.
        howtoTX.transform.localPosition = new Vector3(0, -(h / 2 + 12) / ppu, 0);
    }

    public void SetBack(bool f) { backf = f; DrawHowto(); }
    public void SetHowto(bool f) { howtof = f; DrawHowto(); }
    public void SetHowtoGuage(bool f) { howtoguagef = f; DrawHowto(); }
    public void SetCursorSE(bool f) { cursorsef = f; }
    public void SetGuageSE(bool f) { guagesef = f; }
    // While set, the panel takes no input: the caller reads the keys itself.
    public void SetConfiging(bool f) { configingf = f; }
    // While set, Decision also works on gauge rows (play the picked sound).
    public void SetSoundTest(bool f) { soundtestf = f; DrawHowto(); }

    // Title line.
    public void AddAHeader(int x, int y, string str)
    {
        AddRow("AHeader", x, y, str);
    }

    // Text line; the caller may rewrite its Text.
    public GameObject AddBHeader(int x, int y, string str)
    {
        return AddRow("BHeader", x, y, str);
    }

    // Gauge row: Left/Right on it are reported as actions.
    public void AddHorizon(int x, int y, int[] links)
    {
        GameObject go = AddRow("Horizon", x, y, "◀　　　　　▶");
        AddSelect(go, links, true, menuw - 8, horh, menuChr[1]);
    }

    public void AddButtonText(int x, int y, int w, int h, int[] links, string str)
    {
        GameObject go = AddRow("Button", x, y, str);
        AddSelect(go, links, false, w, h, menuChr[0]);
    }

    // Text box of several lines; the caller may rewrite its Text.
    public GameObject AddTalk(int x, int y, int w, int h, string str)
    {
        return AddRow("Talk", x, y, str);
    }

    // Writes value into the row's Text in full-width digits, zero-padded to digits.
    public void SetCounter(GameObject go, int value, int digits)
    {
        string str = "";
        for (int i = 0; i < digits; i++)
        {
            str = (char)('０' + value % 10) + str;
            value /= 10;
        }
        go.GetComponent<Text>().text = str;
    }

    // A row number that this panel does not have is ignored.
    public void SetCursor(int c)
    {
        if (c < 0 || c >= rowGO.Count) return;
        cursor = c;
        DrawCursor();
    }

    public int GetCursor() { return cursor; }

    // What the panel's latest update took from the input, None when nothing: each action is seen
    // until the next update only. A caller made before the panel updates before it, so it reads the
    // action on the frame after the key.
    public Enum.MenuActions GetAction() { return action; }

    void Update()
    {
        action = Enum.MenuActions.None;
        // The axes of the joystick that padconf[0, 0] names, as Game_GetButton picks them.
        string pn = (((int)Title_ButtonCtrl.padconf[0, 0] - 350) / 20 + 1).ToString() + "P";
        bool[] st = { Input.GetAxisRaw("Y_" + pn) > 0, Input.GetAxisRaw("Y_" + pn) < 0, Input.GetAxisRaw("X_" + pn) < 0, Input.GetAxisRaw("X_" + pn) > 0 };
        bool[] push = new bool[4];
        for (int i = 0; i < 4; i++) { push[i] = st[i] && !stickf[i]; stickf[i] = st[i]; }
        if (configingf || rowGO.Count == 0) return;

        // A click on a row moves the cursor there and decides it; on a gauge row's ends (a row height from each edge) it sends Left or Right.
        if (Input.GetMouseButtonDown(0))
        {
            int hit = RowAt(Input.mousePosition);
            if (hit >= 0)
            {
                MoveCursor(hit);
                float dx = Camera.main.ScreenToWorldPoint(Input.mousePosition).x - rowGO[cursor].transform.position.x;
                if (rowhor[cursor] && Mathf.Abs(dx) >= (rowsize[cursor].x - horh) / ppu / 2) { Side(dx < 0 ? 2 : 3, dx < 0 ? Enum.MenuActions.Left : Enum.MenuActions.Right); return; }
                if (!rowhor[cursor] || soundtestf) action = Enum.MenuActions.Decision;
                return;
            }
        }

        if (Pressed(KeyCode.Return, Title_ButtonCtrl.keyconf[0, 4], Title_ButtonCtrl.padconf[0, 0]))
        {
            if (!rowhor[cursor] || soundtestf) action = Enum.MenuActions.Decision;
        }
        else if (backf && Pressed(KeyCode.Escape, Title_ButtonCtrl.keyconf[0, 5], Title_ButtonCtrl.padconf[0, 1]))
        {
            action = Enum.MenuActions.Back;
        }
        else if (Pressed(KeyCode.UpArrow, Title_ButtonCtrl.keyconf[0, 0], KeyCode.None) || push[0])
        {
            MoveCursor(rowlink[cursor][0]);
        }
        else if (Pressed(KeyCode.DownArrow, Title_ButtonCtrl.keyconf[0, 1], KeyCode.None) || push[1])
        {
            MoveCursor(rowlink[cursor][1]);
        }
        else if (Pressed(KeyCode.LeftArrow, Title_ButtonCtrl.keyconf[0, 2], KeyCode.None) || push[2])
        {
            Side(2, Enum.MenuActions.Left);
        }
        else if (Pressed(KeyCode.RightArrow, Title_ButtonCtrl.keyconf[0, 3], KeyCode.None) || push[3])
        {
            Side(3, Enum.MenuActions.Right);
        }
    }

    static bool Pressed(KeyCode a, KeyCode b, KeyCode c)
    {
        return Input.GetKeyDown(a) || (b != KeyCode.None && Input.GetKeyDown(b)) || (c != KeyCode.None && Input.GetKeyDown(c));
    }

    // Left/Right change a gauge row, and move along the link on any other row.
    void Side(int dir, Enum.MenuActions act)
    {
        if (rowhor[cursor])
        {
            action = act;
            if (guagesef) PlaySE();
        }
        else
        {
            MoveCursor(rowlink[cursor][dir]);
        }
    }

    void MoveCursor(int c)
    {
        if (c < 0 || c >= rowGO.Count || c == cursor) return;
        cursor = c;
        DrawCursor();
        if (cursorsef) PlaySE();
    }

    void PlaySE()
    {
        if (soundM != null) soundM.sePlay(Enum.SE.Sy_Select, 0.075f * Title_ButtonCtrl.sevol);
    }

    // The selectable row under a screen point, -1 for none.
    int RowAt(Vector3 screen)
    {
        Camera cam = Camera.main;
        if (cam == null) return -1;
        Vector3 p = cam.ScreenToWorldPoint(screen);
        for (int i = 0; i < rowGO.Count; i++)
        {
            Vector3 c = rowGO[i].transform.position;
            if (Mathf.Abs(p.x - c.x) <= rowsize[i].x / ppu / 2 && Mathf.Abs(p.y - c.y) <= rowsize[i].y / ppu / 2) return i;
        }
        return -1;
    }

    GameObject AddRow(string name, int x, int y, string str)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(transform, false);
        go.transform.localPosition = new Vector3(x / ppu, y / ppu, 0);
        go.AddComponent<Text>().text = str;
        return go;
    }

    void AddSelect(GameObject go, int[] links, bool hor, int w, int h, Sprite spr)
    {
        SpriteRenderer sr = go.AddComponent<SpriteRenderer>();
        sr.sprite = spr;
        sr.drawMode = SpriteDrawMode.Sliced;
        sr.size = new Vector2(w / ppu, h / ppu);
        rowGO.Add(go);
        rowlink.Add((int[])links.Clone());
        rowhor.Add(hor);
        rowsize.Add(new Vector2(w, h));
        DrawCursor();
    }

    // The cursor frames the chosen row, and is hidden on a panel with nothing to choose.
    void DrawCursor()
    {
        cursorSR.gameObject.SetActive(rowGO.Count > 0);
        if (rowGO.Count == 0) return;
        cursorSR.transform.localPosition = rowGO[cursor].transform.localPosition;
        cursorSR.size = new Vector2((rowsize[cursor].x + 4) / ppu, (rowsize[cursor].y + 4) / ppu);
    }

    void DrawHowto()
    {
        howtoTX.gameObject.SetActive(howtof);
        string str = howtoguagef ? "↑↓：選ぶ　←→：変える" : "↑↓：選ぶ　Ｅｎｔｅｒ：決定";
        if (howtoguagef && soundtestf) str += "　Ｅｎｔｅｒ：再生";
        if (backf) str += "　Ｅｓｃ：戻る";
        howtoTX.text = str;
    }
}
