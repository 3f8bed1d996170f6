/*
 * Runs the title scene as a state machine that advances once per frame. Start sets up the prompt
 * text, music and resource preloads. Update reads the current menu's action and cursor and moves
 * between states through SetMenu_Root, which saves the old MenuCtrl's cursor, destroys that menu
 * and builds the next one, mostly through SetVerMenu. The active menu is held in menunum0, its
 * arguments in menunum1 and menunum2, and volumes and key bindings in static tables shared with
 * the save code. Once a save file is picked, menu input stops and a frame countdown animates the
 * gate, fades out and loads the map or game scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Title_ButtonCtrl : MonoBehaviour
{
    //セーブデータ管理
    SaveDataCtrl SDC = new SaveDataCtrl();

    /// <summary>
    /// Menu prefab, loaded once in Start and instantiated by every menu builder, so Start must have
    /// run before any menu is built.
    /// </summary>
    private GameObject b_Pre_MP;

    /// <summary>
    /// Volume steps from 0 to 15, static so they keep their values across scene loads. Music plays
    /// at 0.05 per step and effects at 0.075 per step, so step 15 gives 0.75 and 1.125.
    /// </summary>
    public static int bgmvol;
    public static int sevol;

    /// <summary>
    /// Bindings are indexed [player, slot]. The keyboard has eight slots, listed by the ConfigB
    /// text as up, down, left, right, jump, punch, kick and pause. Pads have four slots: jump,
    /// punch, kick and pause.
    /// </summary>
    public static KeyCode[,] keyconf = new KeyCode[2, 8];
    public static KeyCode[,] padconf = new KeyCode[2, 4];

    /// <summary>
    /// While pushbtnnum is -1, Update runs the menu states. Any other value switches Update to the
    /// gate countdown.
    /// </summary>
    private int pushbtnnum;
    /// <summary>
    /// Countdown in frames. Start sets it to 126, and it drops by one each frame once a file is
    /// chosen.
    /// </summary>
    private int pushbtncnt;

    /// <summary>
    /// Names the active menu. SetMenu_Root compares it against Title to decide whether the title
    /// graphics show, and uses its integer value to index coursorstack.
    /// </summary>
    private Enum.TitleMenus menunum0;
    /// <summary>
    /// The two menu arguments: menunum1 holds the file index for delete confirmation or the device
    /// index 0 to 3 for key setup, and menunum2 is the slot being assigned while configuring.
    /// </summary>
    private int menunum1;
    private int menunum2;

    /// <summary>
    /// Sound-test selections. stbgm 0 means silence and a value n plays BGM n - 1; stse is cast
    /// straight to Enum.SE.
    /// </summary>
    private int stbgm;
    private int stse;
    /// <summary>
    /// Counts Escape presses across the whole title scene. It is checked only once, when the
    /// countdown ends.
    /// </summary>
    private int pl2f;

    /// <summary>
    /// Gate sprites swapped in during the countdown. Indexes 1 to 3 are used, so the array needs at
    /// least four entries.
    /// </summary>
    public Sprite[] gateChr;

    /// <summary>
    /// Text objects returned by the current menu so Update can rewrite them: the gauge readouts in
    /// Volume and Sound, and the binding list in ConfigB. Each of those builders replaces the
    /// array, so an index is only valid for the menu that filled it.
    /// </summary>
    private GameObject[] guageGO;
    private GameObject titleGO;
    private MenuCtrl menuMC;

    private SpriteRenderer gateSR;

    /// <summary>
    /// Last cursor position of each menu, indexed by the integer value of Enum.TitleMenus, so every
    /// menu value used must be below 20. SetMenu_Root writes it when a menu is left and reads it
    /// when a menu opens, which returns the player to the item they last left.
    /// </summary>
    private int[] coursorstack = new int[20];

    private SoundManager soundM;

    // Start is called before the first frame update
    void Start()
    {
        // Cached so SetMenu_Root can show the title graphics only in the Title state.
        titleGO = GameObject.Find("Title_Parent");

        // Touch platforms get the tap prompt. Others get the click prompt with an Enter hint,
        // which matches the Return key check in Update.
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            GameObject.Find("Click").GetComponent<Text>().text = "画面をタップだ！";
        }
        else
        {
            GameObject.Find("Click").GetComponent<Text>().text = "画面をクリックだ！<size=\"12\">\nＥｎｔｅｒでもＯＫ！\n</size> ";
        }
        GameObject.Find("Copyright").GetComponent<Text>().text = "(C) Example Studio 2024-" + System.DateTime.Now.Year.ToString();

        gateSR = GameObject.Find("Gate").GetComponent<SpriteRenderer>();

        soundM = GameObject.Find("SoundManager").GetComponent<SoundManager>();

        // Loaded before any menu can be built; every later Instantiate in this class uses it.
        b_Pre_MP = Resources.Load("Prefabs/Menu_Parent") as GameObject;
        for (int i = 0; i < 20; i++) coursorstack[i] = 0;
        // Initial state: no file chosen, full countdown, Title state and no menu object. menuMC
        // must start as null because SetMenu_Root saves and destroys the old menu only when one
        // exists.
        pushbtnnum = -1;
        pushbtncnt = 126;
        menunum0 = Enum.TitleMenus.Title;
        menunum1 = 0;
        menunum2 = 0;
        stbgm = 0;

        stse = 0;

        pl2f = 0;

        menuMC = null;

        // Music channel 0 starts the title track only when bgmCheck(0) reports false, so music
        // still running from another scene is not restarted. Channel 1 is always stopped.
        if (!soundM.bgmCheck(0)) soundM.bgmPlay(0, Enum.BGM.O_Title, 0.05f * bgmvol);
        soundM.bgmStop(1);

        // Static flag read by the fade code elsewhere, which fades the screen in.
        FadeChange.isFadeIn = true;

        // Queues asynchronous loads for the enemy prefabs En_000 to En_199 (D3 pads the number to
        // three digits) and for the field prefab. The returned requests are not kept, and any
        // exception thrown for one path is caught so the loop goes on to the next.
        for (int i = 0; i < 200; i++)
        {
            try
            {
                Resources.LoadAsync("Prefabs/enemy/En_" + i.ToString("D3"));
            }
            catch (System.Exception)
            {
            }
        }
        Resources.LoadAsync("Prefabs/Field");
    }

    // Update is called once per frame
    void Update()
    {
        // Escape is counted in every state, menus and countdown alike.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            pl2f += 1;
        }

        // Menu states. Each case reads menuMC's action for this frame, usually reads the cursor
        // index, plays a sound and changes state through SetMenu_Root. Cursor numbers must match
        // the item order SetMenu_Root built for that menu on the current platform.
        if (pushbtnnum == -1)
        {
            switch (menunum0)
            {
                case Enum.TitleMenus.Title:
                    // Enter or pad button 0 advances. The break leaves the switch, so the mouse
                    // check below cannot call SetMenu_Root a second time in the same frame.
                    if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.Joystick1Button0))
                    {
                        soundM.sePlay(Enum.SE.Sy_Decision_A, 0.075f * sevol);
                        SetMenu_Root(Enum.TitleMenus.PlayerCount, 0, 0);
                        break;
                    }
                    if (Input.GetMouseButtonDown(0))
                    {
                        // A click advances only when no 2D collider lies under the pointer in
                        // world space, so clicks that land on collider objects in the scene do not
                        // open the menu.
                        if (Physics2D.OverlapPoint(Camera.main.ScreenToWorldPoint(Input.mousePosition)) == null)
                        {
                            soundM.sePlay(Enum.SE.Sy_Decision_A, 0.075f * sevol);
                            SetMenu_Root(Enum.TitleMenus.PlayerCount, 0, 0);
                        }
                    }
                    break;

                case Enum.TitleMenus.PlayerCount:
                    switch (menuMC.GetAction())
                    {
                        case Enum.MenuActions.Decision:
                            soundM.sePlay(Enum.SE.Sy_Decision_A, 0.075f * sevol);
                            // On touch platforms the menu has two items, so cursor 1 is Option. On
                            // other platforms cursor 1 is two players and cursor 2 is Option.
                            // SetMenu_Root's PlayerCount case builds both lists with the same
                            // platform test.
                            if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
                            {
                                switch (menuMC.GetCursor())
                                {
                                    case 0:
                                        Game_WarpJudge.playercnt = Enum.Players.Single;
                                        SetMenu_Root(Enum.TitleMenus.File, 0, 0);
                                        break;
                                    case 1:
                                        SetMenu_Root(Enum.TitleMenus.Option, 0, 0);
                                        break;
                                }
                            }
                            else
                            {
                                switch (menuMC.GetCursor())
                                {
                                    case 0:
                                        Game_WarpJudge.playercnt = Enum.Players.Single;
                                        SetMenu_Root(Enum.TitleMenus.File, 0, 0);
                                        break;
                                    case 1:
                                        Game_WarpJudge.playercnt = Enum.Players.Double;
                                        SetMenu_Root(Enum.TitleMenus.File, 0, 0);
                                        break;
                                    case 2:
                                        SetMenu_Root(Enum.TitleMenus.Option, 0, 0);
                                        break;
                                }
                            }
                            break;
                        case Enum.MenuActions.Back:
                            soundM.sePlay(Enum.SE.Sy_Cancel, 0.075f * sevol);
                            SetMenu_Root(Enum.TitleMenus.Title, 0, 0);
                            break;
                    }
                    break;

                case Enum.TitleMenus.File:
                    switch (menuMC.GetAction())
                    {
                        case Enum.MenuActions.Decision:
                            // Item 4 is the delete entry and plays the normal decision sound.
                            // Items 0 to 3 are files and play the gate sound that begins the
                            // launch.
                            if (menuMC.GetCursor() == 4)
                            {
                                soundM.sePlay(Enum.SE.Sy_Decision_A, 0.075f * sevol);
                            }
                            else
                            {
                                soundM.sePlay(Enum.SE.Mo_GateOpen, 0.075f * sevol);
                            }
                            switch (menuMC.GetCursor())
                            {
                                case 0:
                                    // Picking a file stores it for the save code, moves to the
                                    // Start state and sets pushbtnnum, which stops menu input from
                                    // the next frame and starts the countdown. Start has no case
                                    // in SetMenu_Root's switch, so no new menu is built and the
                                    // title graphics stay hidden.
                                    SaveDataCtrl.filenum = Enum.Files.File1;
                                    SetMenu_Root(Enum.TitleMenus.Start, 0, 0);
                                    pushbtnnum = 0;
                                    break;
                                case 1:
                                    SaveDataCtrl.filenum = Enum.Files.File2;
                                    SetMenu_Root(Enum.TitleMenus.Start, 0, 0);
                                    pushbtnnum = 0;
                                    break;
                                case 2:
                                    SaveDataCtrl.filenum = Enum.Files.File3;
                                    SetMenu_Root(Enum.TitleMenus.Start, 0, 0);
                                    pushbtnnum = 0;
                                    break;
                                case 3:
                                    SaveDataCtrl.filenum = Enum.Files.File4;
                                    SetMenu_Root(Enum.TitleMenus.Start, 0, 0);
                                    pushbtnnum = 0;
                                    break;
                                case 4:
                                    SetMenu_Root(Enum.TitleMenus.FileDelete, 0, 0);
                                    break;
                            }
                            break;
                        case Enum.MenuActions.Back:
                            soundM.sePlay(Enum.SE.Sy_Cancel, 0.075f * sevol);
                            SetMenu_Root(Enum.TitleMenus.PlayerCount, 0, 0);
                            break;
                    }
                    break;

                case Enum.TitleMenus.FileDelete:
                    switch (menuMC.GetAction())
                    {
                        case Enum.MenuActions.Decision:
                            soundM.sePlay(Enum.SE.Sy_Decision_A, 0.075f * sevol);
                            switch (menuMC.GetCursor())
                            {
                                // The chosen file index, 0 to 3, is passed as menunum1 to the
                                // confirmation menu, which names the file and later deletes it.
                                case 0:
                                    SetMenu_Root(Enum.TitleMenus.FileDeleteReally, 0, 0);
                                    break;
                                case 1:
                                    SetMenu_Root(Enum.TitleMenus.FileDeleteReally, 1, 0);
                                    break;
                                case 2:
                                    SetMenu_Root(Enum.TitleMenus.FileDeleteReally, 2, 0);
                                    break;
                                case 3:
                                    SetMenu_Root(Enum.TitleMenus.FileDeleteReally, 3, 0);
                                    break;
                                case 4:
                                    SetMenu_Root(Enum.TitleMenus.File, 0, 0);
                                    break;
                            }
                            break;
                        case Enum.MenuActions.Back:
                            soundM.sePlay(Enum.SE.Sy_Cancel, 0.075f * sevol);
                            SetMenu_Root(Enum.TitleMenus.File, 0, 0);
                            break;
                    }
                    break;

                case Enum.TitleMenus.FileDeleteReally:
                    switch (menuMC.GetAction())
                    {
                        case Enum.MenuActions.Decision:
                            // Cursor 0 is delete and cursor 1 is keep. The first switch only picks
                            // the sound; the second one acts.
                            switch (menuMC.GetCursor())
                            {
                                case 0:
                                    soundM.sePlay(Enum.SE.Sy_FileDelete, 0.075f * sevol);
                                    break;
                                case 1:
                                    soundM.sePlay(Enum.SE.Sy_Decision_A, 0.075f * sevol);
                                    break;
                            }
                            switch (menuMC.GetCursor())
                            {
                                case 0:
                                    // menunum1 is cast straight to Enum.Files and written to the
                                    // shared file number before FileDelete runs, so the delete
                                    // acts on the file that static value names. Going back to File
                                    // calls FilePerLoad again, so the deleted slot's label is
                                    // rebuilt.
                                    SaveDataCtrl.filenum = (Enum.Files)menunum1;
                                    SDC.FileDelete();
                                    SetMenu_Root(Enum.TitleMenus.File, 0, 0);
                                    break;
                                case 1:
                                    SetMenu_Root(Enum.TitleMenus.FileDelete, 0, 0);
                                    break;
                            }
                            break;
                        case Enum.MenuActions.Back:
                            soundM.sePlay(Enum.SE.Sy_Cancel, 0.075f * sevol);
                            SetMenu_Root(Enum.TitleMenus.FileDelete, 0, 0);
                            break;
                    }
                    break;

                case Enum.TitleMenus.Option:
                    switch (menuMC.GetAction())
                    {
                        case Enum.MenuActions.Decision:
                            soundM.sePlay(Enum.SE.Sy_Decision_A, 0.075f * sevol);
                            if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
                            {
                                switch (menuMC.GetCursor())
                                {
                                    case 0:
                                        SetMenu_Root(Enum.TitleMenus.Volume, 0, 0);
                                        break;
                                    case 1:
                                        // Entering the sound test stops the title music on channel
                                        // 0. Leaving the sound test through Back starts the title
                                        // music again.
                                        soundM.bgmStop(0);
                                        SetMenu_Root(Enum.TitleMenus.Sound, 0, 0);
                                        break;
                                }
                            }
                            else
                            {
                                switch (menuMC.GetCursor())
                                {
                                    case 0:
                                        SetMenu_Root(Enum.TitleMenus.ConfigA, 0, 0);
                                        break;
                                    case 1:
                                        SetMenu_Root(Enum.TitleMenus.Volume, 0, 0);
                                        break;
                                    case 2:
                                        soundM.bgmStop(0);
                                        SetMenu_Root(Enum.TitleMenus.Sound, 0, 0);
                                        break;
                                }
                            }
                            break;
                        case Enum.MenuActions.Back:
                            soundM.sePlay(Enum.SE.Sy_Cancel, 0.075f * sevol);
                            SetMenu_Root(Enum.TitleMenus.PlayerCount, 0, 0);
                            break;
                    }
                    break;

                case Enum.TitleMenus.ConfigA:
                    switch (menuMC.GetAction())
                    {
                        case Enum.MenuActions.Decision:
                            soundM.sePlay(Enum.SE.Sy_Decision_A, 0.075f * sevol);
                            switch (menuMC.GetCursor())
                            {
                                // Cursors 0 to 3 pick 1P keyboard, 2P keyboard, 1P pad or 2P pad
                                // and pass the choice on as menunum1. Cursor 4, the reset item,
                                // calls KeyPadDelete and stays on this menu.
                                case 0:
                                    SetMenu_Root(Enum.TitleMenus.ConfigB, 0, 0);
                                    break;
                                case 1:
                                    SetMenu_Root(Enum.TitleMenus.ConfigB, 1, 0);
                                    break;
                                case 2:
                                    SetMenu_Root(Enum.TitleMenus.ConfigB, 2, 0);
                                    break;
                                case 3:
                                    SetMenu_Root(Enum.TitleMenus.ConfigB, 3, 0);
                                    break;
                                case 4:
                                    SDC.KeyPadDelete();
                                    break;
                            }
                            break;
                        case Enum.MenuActions.Back:
                            soundM.sePlay(Enum.SE.Sy_Cancel, 0.075f * sevol);
                            SetMenu_Root(Enum.TitleMenus.Option, 0, 0);
                            break;
                    }
                    break;

                case Enum.TitleMenus.ConfigB:
                    switch (menuMC.GetAction())
                    {
                        case Enum.MenuActions.Decision:
                            soundM.sePlay(Enum.SE.Sy_Decision_A, 0.075f * sevol);
                            switch (menuMC.GetCursor())
                            {
                                case 0:
                                    // Starts assigning from slot 0 for the device in menunum1.
                                    SetMenu_Root(Enum.TitleMenus.Configing, menunum1, 0);
                                    break;
                                case 1:
                                    // The second button exists only for pads (menunum1 2 or 3). It
                                    // moves every binding of that pad to the other joystick
                                    // number, saves, and rewrites the binding text in place
                                    // without rebuilding the menu.
                                    if (menunum1 == 2 || menunum1 == 3)
                                    {
                                        int px = menunum1 - 2;
                                        for (int i = 0; i < 4; i++)
                                        {
                                            // Unity numbers joystick buttons in blocks of 20
                                            // starting at each JoystickNButton0, so adding 20 to
                                            // the offset from Joystick1Button0, modulo 40, swaps
                                            // joysticks 1 and 2. Example: Joystick1Button2 has
                                            // offset 2, which becomes 22, i.e. Joystick2Button2.
                                            // Offset 22 becomes 42 % 40 = 2 and returns to
                                            // Joystick1Button2.
                                            padconf[px, i] = (KeyCode)(((int)padconf[px, i] - (int)KeyCode.Joystick1Button0 + 20) % 40 + (int)KeyCode.Joystick1Button0);
                                        }
                                        SDC.KeyPadSave();
                                        string gsec = "跳　：" + Enum.KeyCodeStrings[(int)padconf[px, 0]] + "\n殴　：" + Enum.KeyCodeStrings[(int)padconf[px, 1]] + "\n蹴　：" + Enum.KeyCodeStrings[(int)padconf[px, 2]] + "\n停止：" + Enum.KeyCodeStrings[(int)padconf[px, 3]];

                                        guageGO[0].GetComponent<Text>().text = gsec;
                                    }
                                    break;
                            }
                            break;
                        case Enum.MenuActions.Back:
                            soundM.sePlay(Enum.SE.Sy_Cancel, 0.075f * sevol);
                            SetMenu_Root(Enum.TitleMenus.ConfigA, 0, 0);
                            break;
                    }
                    break;

                case Enum.TitleMenus.Configing:
                    // Configing takes no menu input and polls raw keys each frame instead.
                    // menunum1 selects keyboard (0, 1) or pad (2, 3), and menunum2 is the slot
                    // being assigned.
                    if (Input.anyKeyDown)
                    {
                        int px = menunum1;
                        switch (px)
                        {
                            case 0:
                            case 1:
                                int py = menunum2;
                                KeyCode pz = 0;
                                // Scans every KeyCode below Mouse0, the keyboard range, and takes
                                // the first one pressed this frame. If nothing matched, for
                                // example because a mouse or pad button set anyKeyDown, the error
                                // sound plays and the state is left unchanged for the next press.
                                for (int i = 1; i < (int)KeyCode.Mouse0; i++)
                                {
                                    if (Input.GetKeyDown((KeyCode)i))
                                    {
                                        pz = (KeyCode)i;
                                        break;
                                    }
                                }
                                if (pz == 0)
                                {
                                    soundM.sePlay(Enum.SE.Sy_DontSel, 0.075f * sevol);
                                    break;
                                }
                                // Each slot plays a sound tied to its action as feedback before
                                // the key is stored.
                                switch ((Enum.Buttons)py)
                                {
                                    case Enum.Buttons.Up:
                                        soundM.sePlay(Enum.SE.Pl_DoorOpen, 0.075f * sevol);
                                        break;
                                    case Enum.Buttons.Down:
                                        soundM.sePlay(Enum.SE.Pl_Sit, 0.075f * sevol);
                                        break;
                                    case Enum.Buttons.Left:
                                        soundM.sePlay(Enum.SE.Pl_Dash, 0.075f * sevol);
                                        break;
                                    case Enum.Buttons.Right:
                                        soundM.sePlay(Enum.SE.Pl_Item, 0.075f * sevol);
                                        break;
                                    case Enum.Buttons.Jump:
                                        soundM.sePlay(Enum.SE.Pl_Jump, 0.075f * sevol);
                                        break;
                                    case Enum.Buttons.Punch:
                                        soundM.sePlay(Enum.SE.Pl_Straight, 0.075f * sevol);
                                        break;
                                    case Enum.Buttons.Kick:
                                        soundM.sePlay(Enum.SE.Pl_Kick_Long, 0.075f * sevol);
                                        break;
                                    case Enum.Buttons.Pause:
                                        soundM.sePlay(Enum.SE.Sy_Pause, 0.075f * sevol);
                                        break;
                                }
                                // Slot 7 is the last keyboard slot: the bindings are saved and the
                                // menu returns to ConfigA. Otherwise the same state is rebuilt
                                // with menunum2 + 1, which redraws the prompt for the next action.
                                keyconf[px, menunum2] = pz;
                                if (py == 7)
                                {
                                    SDC.KeyPadSave();
                                    SetMenu_Root(Enum.TitleMenus.ConfigA, 0, 0);
                                }
                                else
                                {
                                    SetMenu_Root(menunum0, menunum1, menunum2 + 1);
                                }
                                break;
                            case 2:
                            case 3:
                                // Pad slots 0 to 3 map to actions 4 to 7, so py0 selects the sound
                                // and the end test. menunum2 stays the padconf index.
                                int px0 = menunum1 - 2;
                                int py0 = menunum2 + 4;
                                KeyCode pz0 = 0;
                                // Scans only the buttons of joysticks 1 and 2, from
                                // Joystick1Button0 up to but not including Joystick3Button0.
                                for (int i = (int)KeyCode.Joystick1Button0; i < (int)KeyCode.Joystick3Button0; i++)
                                {
                                    if (Input.GetKeyDown((KeyCode)i))
                                    {
                                        pz0 = (KeyCode)i;
                                        break;
                                    }
                                }
                                // A button already given to an earlier slot in this pass is
                                // rejected and takes the same error path as no press at all.
                                for(int i = 0; i < menunum2; i++)
                                {
                                    if (pz0 == padconf[px0, i])
                                    {
                                        pz0 = 0;
                                        break;
                                    }
                                }
                                if (pz0 == 0)
                                {
                                    soundM.sePlay(Enum.SE.Sy_DontSel, 0.075f * sevol);
                                    break;
                                }
                                switch ((Enum.Buttons)py0)
                                {
                                    case Enum.Buttons.Up:
                                        soundM.sePlay(Enum.SE.Pl_DoorOpen, 0.075f * sevol);
                                        break;
                                    case Enum.Buttons.Down:
                                        soundM.sePlay(Enum.SE.Pl_Sit, 0.075f * sevol);
                                        break;
                                    case Enum.Buttons.Left:
                                        soundM.sePlay(Enum.SE.Pl_Dash, 0.075f * sevol);
                                        break;
                                    case Enum.Buttons.Right:
                                        soundM.sePlay(Enum.SE.Pl_Item, 0.075f * sevol);
                                        break;
                                    case Enum.Buttons.Jump:
                                        soundM.sePlay(Enum.SE.Pl_Jump, 0.075f * sevol);
                                        break;
                                    case Enum.Buttons.Punch:
                                        soundM.sePlay(Enum.SE.Pl_Straight, 0.075f * sevol);
                                        break;
                                    case Enum.Buttons.Kick:
                                        soundM.sePlay(Enum.SE.Pl_Kick_Long, 0.075f * sevol);
                                        break;
                                    case Enum.Buttons.Pause:
                                        soundM.sePlay(Enum.SE.Sy_Pause, 0.075f * sevol);
                                        break;
                                }
                                padconf[px0, menunum2] = pz0;
                                // py0 reaches 7 once slot 3 is stored, so four accepted presses
                                // finish the pad and save it.
                                if (py0 == 7)
                                {
                                    SDC.KeyPadSave();
                                    SetMenu_Root(Enum.TitleMenus.ConfigA, 0, 0);
                                }
                                else
                                {
                                    SetMenu_Root(menunum0, menunum1, menunum2 + 1);
                                }
                                break;
                        }
                    }
                    break;

                // Left and right step the selected volume and wrap over 0 to 15. (v + 15) % 16
                // steps down, so 0 goes to 15; (v + 1) % 16 steps up, so 15 goes to 0. Music
                // volume is applied to channel 0 at once. Effect volume is demonstrated by a
                // select sound played at the new level.
                case Enum.TitleMenus.Volume:
                    switch (menuMC.GetAction())
                    {
                        case Enum.MenuActions.Left:
                            switch (menuMC.GetCursor())
                            {
                                case 0:
                                    bgmvol = (bgmvol + 15) % 16;
                                    soundM.bgmVolC(0, 0.05f * bgmvol);
                                    menuMC.SetCounter(guageGO[0], bgmvol, 2);
                                    break;
                                case 1:
                                    sevol = (sevol + 15) % 16;
                                    soundM.sePlay(Enum.SE.Sy_Select, 0.075f * sevol);
                                    menuMC.SetCounter(guageGO[1], sevol, 2);
                                    break;
                            }
                            break;
                        case Enum.MenuActions.Right:
                            switch (menuMC.GetCursor())
                            {
                                case 0:
                                    bgmvol = (bgmvol + 1) % 16;
                                    soundM.bgmVolC(0, 0.05f * bgmvol);
                                    menuMC.SetCounter(guageGO[0], bgmvol, 2);
                                    break;
                                case 1:
                                    sevol = (sevol + 1) % 16;
                                    soundM.sePlay(Enum.SE.Sy_Select, 0.075f * sevol);
                                    menuMC.SetCounter(guageGO[1], sevol, 2);
                                    break;
                            }
                            break;
                        case Enum.MenuActions.Back:
                            soundM.sePlay(Enum.SE.Sy_Cancel, 0.075f * sevol);
                            // Volumes are written to save data only when the menu is left through
                            // Back.
                            SDC.VolumeSave();
                            SetMenu_Root(Enum.TitleMenus.Option, 0, 0);
                            break;
                    }
                    break;

                case Enum.TitleMenus.Sound:
                    switch (menuMC.GetAction())
                    {
                        case Enum.MenuActions.Decision:
                            // Decision plays the current selection. On cursor 0, stbgm 0 stops
                            // channel 0 and any other value plays BGM stbgm - 1 at music volume.
                            // On cursor 1, effect stse plays.
                            switch (menuMC.GetCursor())
                            {
                                case 0:
                                    if (stbgm == 0) soundM.bgmStop(0);
                                    else soundM.bgmPlay(0, (Enum.BGM)(stbgm - 1), 0.05f * bgmvol);
                                    break;
                                case 1:
                                    soundM.sePlay((Enum.SE)stse, 0.075f * sevol);
                                    break;
                            }
                            break;
                        case Enum.MenuActions.Left:
                            switch (menuMC.GetCursor())
                            {
                                case 0:
                                    // stbgm wraps over 0 to 14 and stse over 0 to 66. Adding the
                                    // count minus 1 before the modulo steps down without going
                                    // negative, so stbgm 0 goes to 14 and stse 0 goes to 66.
                                    stbgm = (stbgm + 15 - 1) % 15;
                                    menuMC.SetCounter(guageGO[0], stbgm, 2);
                                    break;
                                case 1:
                                    stse = (stse + 67 - 1) % 67;
                                    menuMC.SetCounter(guageGO[1], stse, 3);
                                    break;
                            }
                            break;
                        case Enum.MenuActions.Right:
                            switch (menuMC.GetCursor())
                            {
                                case 0:
                                    stbgm = (stbgm + 1) % 15;
                                    menuMC.SetCounter(guageGO[0], stbgm, 2);
                                    break;
                                case 1:
                                    stse = (stse + 1) % 67;
                                    menuMC.SetCounter(guageGO[1], stse, 3);
                                    break;
                            }
                            break;
                        case Enum.MenuActions.Back:
                            soundM.sePlay(Enum.SE.Sy_Cancel, 0.075f * sevol);
                            soundM.bgmPlay(0, Enum.BGM.O_Title, 0.05f * bgmvol);
                            SetMenu_Root(Enum.TitleMenus.Option, 0, 0);
                            break;
                    }
                    break;
            }
        }
        else
        {
            // Countdown branch, one step per frame from 126. The gate sprite changes at 105, 85
            // and 65, the fade-out starts at 45, and at 0 or below the next scene loads. Each
            // phase therefore lasts a fixed number of frames, not a fixed time.
            pushbtncnt -= 1;
            if (pushbtncnt == 105)
            {
                gateSR.sprite = gateChr[1];
            }
            else if (pushbtncnt == 85)
            {
                gateSR.sprite = gateChr[2];
            }
            else if (pushbtncnt == 65)
            {
                gateSR.sprite = gateChr[3];
            }
            else if (pushbtncnt == 45)
            {
                // Static flag read by the fade code elsewhere, which starts the fade-out about 45
                // frames before the scene load.
                FadeChange.isFadeOut = true;
            }
            else if (pushbtncnt <= 0)
            {
                //ステージ(＆結果)画面の方で切る
                DontDestroyOnLoad(GameObject.Find("SoundManager"));
                // Loads the file picked in the File menu, whose number was stored in
                // SaveDataCtrl.filenum.
                SDC.FileLoad();
                // Exactly five Escape presses during the title scene set both player character
                // slots to fixed characters before the scene changes. Any other count leaves the
                // slots as they are.
                if (pl2f == 5)
                {
                    Game_WarpJudge.plchara[0] = Enum.PlCharas.Shiori;
                    Game_WarpJudge.plchara[1] = Enum.PlCharas.Kiori;
                }
                // When the stage-select flag is set, the map scene loads and the game state is
                // left alone. Otherwise both music channels stop, a stage of -1 is reset to stage
                // 0 on the normal lap, area and contcnt are reset, and the game scene loads.
                if (Game_WarpJudge.stageselflag)
                {
                    SceneManager.LoadScene("map");
                }
                else
                {
                    soundM.bgmStop(0);
                    soundM.bgmStop(1);
                    if (Game_WarpJudge.stage == -1)//ポーズからワールド選択しないでリトライを押すと初期化
                    {
                        Game_WarpJudge.lap = Enum.Laps.Normal;
                        Game_WarpJudge.stage = 0;
                    }
                    Game_WarpJudge.area = -1;
                    Game_WarpJudge.contcnt = 0;
                    SceneManager.LoadScene("game");
                }
            }
        }
    }

    /// <summary>
    /// Switches to a menu state. The old menu's cursor is saved under the old menunum0 before
    /// menunum0 is overwritten, so these steps must stay in this order. Title and Start build no
    /// menu object; every other state builds one and then receives the cursor stored for it. num1
    /// and num2 become menunum1 and menunum2.
    /// </summary>
    void SetMenu_Root(Enum.TitleMenus num0, int num1, int num2)
    {
        if (menuMC != null)
        {
            coursorstack[(int)menunum0] = menuMC.GetCursor();
            menuMC.Destroy();
        }

        // The title graphics are shown only in the Title state and hidden for every other state,
        // Start included.
        titleGO.SetActive(num0 == Enum.TitleMenus.Title);

        menunum0 = num0;
        menunum1 = num1;
        menunum2 = num2;

        switch (menunum0)
        {
            case Enum.TitleMenus.PlayerCount:
                if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
                {
                    SetVerMenu(192, 32, 0, 10, "人数選択", new string[] { "１人でプレイ", "オプション" });
                }
                else
                {
                    SetVerMenu(192, 32, 0, 10, "人数選択", new string[] { "１人でプレイ", "２人でプレイ", "オプション" });
                }
                break;

            // File and FileDelete share one list. Only the header and the label of the fifth item
            // differ.
            case Enum.TitleMenus.File:
            case Enum.TitleMenus.FileDelete:
                string[] filebtn = new string[4];
                for (int i = 0; i < 4; i++)
                {
                    // FilePerLoad returns each file's progress j. A negative value marks a new
                    // file, 0 to 23 is shown as stage j + 1, 24 to 47 as extra j - 23, and 48 or
                    // more as a cleared file.
                    int j = SDC.FilePerLoad(i);
                    if (j < 0)
                    {
                        filebtn[i] = "　　初めから　";
                    }
                    else if (j < 24)
                    {
                        filebtn[i] = "";
                        for(int x = 0;x < 2; x++)
                        {
                            int k = (Mathf.FloorToInt((j + 1) / Mathf.Pow(10, x))) % 10;
                            switch (k)
                            {
                                case 1:
                                    filebtn[i] = "１" + filebtn[i];
                                    break;
                                case 2:
                                    filebtn[i] = "２" + filebtn[i];
                                    break;
                                case 3:
                                    filebtn[i] = "３" + filebtn[i];
                                    break;
                                case 4:
                                    filebtn[i] = "４" + filebtn[i];
                                    break;
                                case 5:
                                    filebtn[i] = "５" + filebtn[i];
                                    break;
                                case 6:
                                    filebtn[i] = "６" + filebtn[i];
                                    break;
                                case 7:
                                    filebtn[i] = "７" + filebtn[i];
                                    break;
                                case 8:
                                    filebtn[i] = "８" + filebtn[i];
                                    break;
                                case 9:
                                    filebtn[i] = "９" + filebtn[i];
                                    break;
                                case 0:
                                    if (x == 0 || Mathf.FloorToInt((j + 1) / Mathf.Pow(10, x + 1)) > 0) filebtn[i] = "０" + filebtn[i];
                                    else filebtn[i] = "　" + filebtn[i];
                                    break;
                            }
                        }
                        filebtn[i] = "　ステージ" + filebtn[i];
                    }
                    else if (j < 48)
                    {
                        filebtn[i] = "";
                        for (int x = 0; x < 2; x++)
                        {
                            // Same two-digit build for the extra range, numbered from 1 again: j =
                            // 30 gives 30 + 1 - 24 = 7, shown with a leading space.
                            int k = (Mathf.FloorToInt((j + 1 - 24) / Mathf.Pow(10, x))) % 10;
                            switch (k)
                            {
                                case 1:
                                    filebtn[i] = "１" + filebtn[i];
                                    break;
                                case 2:
                                    filebtn[i] = "２" + filebtn[i];
                                    break;
                                case 3:
                                    filebtn[i] = "３" + filebtn[i];
                                    break;
                                case 4:
                                    filebtn[i] = "４" + filebtn[i];
                                    break;
                                case 5:
                                    filebtn[i] = "５" + filebtn[i];
                                    break;
                                case 6:
                                    filebtn[i] = "６" + filebtn[i];
                                    break;
                                case 7:
                                    filebtn[i] = "７" + filebtn[i];
                                    break;
                                case 8:
                                    filebtn[i] = "８" + filebtn[i];
                                    break;
                                case 9:
                                    filebtn[i] = "９" + filebtn[i];
                                    break;
                                case 0:
                                    if (x == 0 || Mathf.FloorToInt((j + 1 - 24) / Mathf.Pow(10, x + 1)) > 0) filebtn[i] = "０" + filebtn[i];
                                    else filebtn[i] = "　" + filebtn[i];
                                    break;
                            }
                        }
                        filebtn[i] = "エクストラ" + filebtn[i];
                    }
                    else
                    {
                        filebtn[i] = "　　全クリア　";
                    }

                }
                string filehead;
                string filedel;
                if (menunum0 == Enum.TitleMenus.File)
                {
                    filehead = "ファイル選択";
                    filedel = "消去";
                }
                else
                {
                    filehead = "ファイル消去";
                    filedel = "選択";
                }
                // Five buttons: files 1 to 4 at cursors 0 to 3, and the delete or select toggle at
                // cursor 4, matching the cursor cases in Update.
                SetVerMenu(192, 32, 0, 10, filehead, new string[] { "１：" +  filebtn[0], "２：" + filebtn[1]
                    , "３：" + filebtn[2], "４：" + filebtn[3], filedel });
                break;
            case Enum.TitleMenus.FileDeleteReally:
                // The header names the file from menunum1 and asks the question in red, using
                // rich-text size and color tags. The buttons are delete at 0 and keep at 1.
                string fileselect = "<size=\"18\">Ｆ";
                switch (menunum1)
                {
                    case 0:
                        fileselect += "１";
                        break;
                    case 1:
                        fileselect += "２";
                        break;
                    case 2:
                        fileselect += "３";
                        break;
                    case 3:
                        fileselect += "４";
                        break;
                }
                fileselect += "　<color=#cc0000ff>本当に消す？</color>　</size>";
                SetVerMenu(192, 32, 0, 10, fileselect, new string[] { "<color=#cc0000ff>消す</color>" , "消さない" });
                break;

            case Enum.TitleMenus.Option:
                // Touch platforms have no key assignment item, so their Option list starts at
                // volume. Update maps the cursor with the same platform test.
                if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
                {
                    SetVerMenu(192, 32, 0, 10, "オプション", new string[] { "音量調整", "サウンドテスト" });
                }
                else
                {
                    SetVerMenu(192, 32, 0, 10, "オプション", new string[] { "キー割り当て", "音量調整", "サウンドテスト" });
                }
                break;
            case Enum.TitleMenus.ConfigA:
                SetVerMenu(192, 32, 0, 10, "キー割り当て", new string[] { "１Ｐキーボード", "２Ｐキーボード", "１Ｐゲームパッド", "２Ｐゲームパッド", "リセット" });
                break;

            // ConfigB is built by hand rather than with SetVerMenu so it can show the device name,
            // a text block of the current bindings and one or two buttons.
            case Enum.TitleMenus.ConfigB:
                string btnnameconfig = "<size=\"18\">";
                switch (menunum1)
                {
                    case 0:
                        btnnameconfig += "１Ｐキーボード";
                        break;
                    case 1:
                        btnnameconfig += "２Ｐキーボード";
                        break;
                    case 2:
                        btnnameconfig += "１Ｐゲームパッド";
                        break;
                    case 3:
                        btnnameconfig += "２Ｐゲームパッド";
                        break;
                }
                btnnameconfig += "</size>";

                string textkeymsg = "";
                switch (menunum1)
                {
                    case 0:
                    case 1:
                        int px = menunum1;
                        // Each binding becomes text by indexing Enum.KeyCodeStrings with the
                        // KeyCode's integer value.
                        textkeymsg = "上　：" + Enum.KeyCodeStrings[(int)keyconf[px, 0]] +
                        "\n下　：" + Enum.KeyCodeStrings[(int)keyconf[px, 1]] +
                        "\n左　：" + Enum.KeyCodeStrings[(int)keyconf[px, 2]] +
                        "\n右　：" + Enum.KeyCodeStrings[(int)keyconf[px, 3]] +
                        "\n跳　：" + Enum.KeyCodeStrings[(int)keyconf[px, 4]] +
                        "\n殴　：" + Enum.KeyCodeStrings[(int)keyconf[px, 5]] +
                        "\n蹴　：" + Enum.KeyCodeStrings[(int)keyconf[px, 6]] +
                        "\n停止：" + Enum.KeyCodeStrings[(int)keyconf[px, 7]];
                        break;
                    case 2:
                    case 3:
                        int py = menunum1 - 2;
                        textkeymsg = "跳　：" + Enum.KeyCodeStrings[(int)padconf[py, 0]] +
                        "\n殴　：" + Enum.KeyCodeStrings[(int)padconf[py, 1]] +
                        "\n蹴　：" + Enum.KeyCodeStrings[(int)padconf[py, 2]] +
                        "\n停止：" + Enum.KeyCodeStrings[(int)padconf[py, 3]];
                        break;
                }

                // Only one text object is kept, the binding list, which Update rewrites after a
                // pad swap.
                guageGO = new GameObject[1];

                GameObject mc = Instantiate(b_Pre_MP);
                menuMC = mc.GetComponent<MenuCtrl>();
                menuMC.MCBorn();

                int dw = 192;
                int dh = 32;
                int xposM = 0;
                int yposM = 10;
                int border = 2;

                int widthA = dw;
                int widthB = dw;
                int heightA = dh;//見出しの高さ
                int heightB = dh;
                int widthM = widthA;
                // The box is a header plus five rows, 32 + 32 * 5 = 192, with a 2-unit border on
                // each side.
                int heightM = heightA + heightB * 5;

                menuMC.SetPosSca(xposM, yposM, widthM + border * 2, heightM + border * 2);
                menuMC.SetBack(true);

                // Positions are measured from the box centre, so the header sits at 192 / 2 - 16 =
                // 80. The keyboard list spans five rows for its eight lines; the pad list spans
                // four.
                menuMC.AddAHeader(0, heightM / 2 - heightA / 2, btnnameconfig);

                switch (menunum1)
                {
                    case 0:
                    case 1:
                        guageGO[0] = menuMC.AddTalk(2, heightM / 2 - heightA / 2 - heightB * 5 / 2 - border + 6, widthB - border * 2, heightB * 5 - border * 2 + 12, textkeymsg);
                        // The first two entries of each link array follow SetVerMenu's pattern of
                        // previous and next item. The keyboard's single button points nowhere, and
                        // the two pad buttons point at each other, so up and down toggle between
                        // change and pad swap.
                        menuMC.AddButtonText(0, heightM / 2 - heightA / 2 - dh * 5, widthB - 1 - 7, dh - 1 - 7, new int[] { -1, -1, -1, -1 }, "変更");
                        break;
                    case 2:
                    case 3:
                        guageGO[0] = menuMC.AddTalk(2, heightM / 2 - heightA / 2 - heightB * 4 / 2 - border + 6, widthB - border * 2, heightB * 4 - border * 2 + 12, textkeymsg);
                        menuMC.AddButtonText(0, heightM / 2 - heightA / 2 - dh * 5, widthB - 1 - 7, dh - 1 - 7, new int[] { 1, 1, -1, -1 }, "変更");
                        menuMC.AddButtonText(0, heightM / 2 - heightA / 2 - dh * 4, widthB - 1 - 7, dh - 1 - 7, new int[] { 0, 0, -1, -1 }, "パッド切り替え");
                        break;
                }
                break;

            case Enum.TitleMenus.Configing:
                // Pad slots are shifted by 4 so the prompt names jump, punch, kick or pause for
                // pad slots 0 to 3, the same mapping Update uses.
                int pconfnum = menunum2;
                switch (menunum1)
                {
                    case 2:
                    case 3:
                        pconfnum += 4;
                        break;
                }
                string msgconfing = "「";
                switch ((Enum.Buttons)pconfnum)
                {
                    case Enum.Buttons.Up:
                        msgconfing += "上";
                        break;
                    case Enum.Buttons.Down:
                        msgconfing += "下";
                        break;
                    case Enum.Buttons.Left:
                        msgconfing += "左";
                        break;
                    case Enum.Buttons.Right:
                        msgconfing += "右";
                        break;
                    case Enum.Buttons.Jump:
                        msgconfing += "ジャンプ";
                        break;
                    case Enum.Buttons.Punch:
                        msgconfing += "パンチ";
                        break;
                    case Enum.Buttons.Kick:
                        msgconfing += "キック";
                        break;
                    case Enum.Buttons.Pause:
                        msgconfing += "ポーズ";
                        break;
                }
                msgconfing += "キー」\nを割り当てよう";

                GameObject mcA = Instantiate(b_Pre_MP);
                menuMC = mcA.GetComponent<MenuCtrl>();
                menuMC.MCBorn();

                int dwA = 192;
                int dhA = 32;
                int xposMA = 0;
                int yposMA = 0;
                int borderA = 2;

                int widthAA = dwA;
                int heightAA = dhA / 2;
                int widthMA = widthAA;
                // The box is three half-rows high, 16 * 3 = 48, plus the border.
                int heightMA = heightAA * 3;

                menuMC.SetPosSca(xposMA, yposMA, widthMA + borderA * 2, heightMA + borderA * 2);
                // This menu turns off its help text and its cursor and gauge sounds, and is marked
                // as configuring. In this state Update reads raw keys rather than menuMC's action.
                menuMC.SetHowto(false);
                menuMC.SetCursorSE(false);
                menuMC.SetGuageSE(false);
                menuMC.SetConfiging(true);

                menuMC.AddBHeader(0, 0, msgconfing);
                break;

            case Enum.TitleMenus.Volume:
                // Two text readouts, music at index 0 and effects at index 1, matching the cursor
                // values Update uses to choose which volume to change.
                guageGO = new GameObject[2];

                GameObject mc2 = Instantiate(b_Pre_MP);
                menuMC = mc2.GetComponent<MenuCtrl>();
                menuMC.MCBorn();

                int dw2 = 192;
                int dh2 = 32;
                int dhs = 24;
                int xposM2 = 0;
                int yposM2 = 10;
                int border2 = 2;

                int widthA2 = dw2;
                int heightA2 = dh2;//見出しの高さ
                int heightB2 = dh2;
                int widthM2 = widthA2;
                // A header, two label rows and two gauge rows: 32 + 32 * 2 + 24 * 2 = 144. Each
                // readout is placed at the same height as its horizontal control.
                int heightM2 = heightA2 + heightB2 * 2 + dhs*2;

                menuMC.SetPosSca(xposM2, yposM2, widthM2 + border2 * 2, heightM2 + border2 * 2);
                menuMC.SetHowtoGuage(true);
                menuMC.SetCursorSE(false);
                menuMC.SetGuageSE(false);
                menuMC.SetBack(true);

                menuMC.AddAHeader(0, heightM2 / 2 - heightA2 / 2, "音量調整");
                menuMC.AddBHeader(0, heightM2 / 2 - heightA2 / 2 - dh2, "音楽");
                // The two horizontal controls point at each other, like the ConfigB pad buttons,
                // so up and down switch between music and effects.
                menuMC.AddHorizon(0, heightM2 / 2 - heightA2 / 2 - dh2 - dhs, new int[] { 1, 1, -1, -1 });
                guageGO[0] = menuMC.AddBHeader(0, heightM2 / 2 - heightA2 / 2 - dh2 - dhs, "");
                menuMC.SetCounter(guageGO[0], bgmvol, 2);
                menuMC.AddBHeader(0, heightM2 / 2 - heightA2 / 2 - dh2 * 2 - dhs, "効果音");
                menuMC.AddHorizon(0, heightM2 / 2 - heightA2 / 2 - dh2 * 2 - dhs * 2, new int[] { 0, 0, -1, -1 });
                guageGO[1] = menuMC.AddBHeader(0, heightM2 / 2 - heightA2 / 2 - dh2 * 2 - dhs * 2, "");
                menuMC.SetCounter(guageGO[1], sevol, 2);
                break;

            case Enum.TitleMenus.Sound:
                guageGO = new GameObject[2];

                GameObject mc3 = Instantiate(b_Pre_MP);
                menuMC = mc3.GetComponent<MenuCtrl>();
                menuMC.MCBorn();

                int dw3 = 192;
                int dh3 = 32;
                int dhs3 = 24;
                int dhsum = 56;
                int xposM3 = 0;
                int yposM3 = 10;
                int border3 = 2;

                // This box is 32 wider than the other menus and adds 56 of height for the credit
                // text: 32 + 64 + 48 + 56 = 200.
                int widthB3 = dw3 + 32;
                int heightA3 = dh3;//見出しの高さ
                int heightB3 = dh3;
                int widthM3 = widthB3;
                int heightM3 = heightA3 + heightB3 * 2 + dhs3 * 2 + dhsum;

                menuMC.SetPosSca(xposM3, yposM3, widthM3 + border3 * 2, heightM3 + border3 * 2);
                menuMC.SetHowtoGuage(true);
                menuMC.SetCursorSE(false);
                menuMC.SetGuageSE(false);
                menuMC.SetBack(true);
                // The sound-test flag is set on the menu in addition to the gauge help.
                menuMC.SetSoundTest(true);

                menuMC.AddAHeader(0, heightM3 / 2 - heightA3 / 2, "サウンドテスト");
                menuMC.AddBHeader(0, heightM3 / 2 - heightA3 / 2 - dh3, "音楽");
                menuMC.AddHorizon(0, heightM3 / 2 - heightA3 / 2 - dh3 - dhs3, new int[] { 1, 1, -1, -1 });
                guageGO[0] = menuMC.AddBHeader(0, heightM3 / 2 - heightA3 / 2 - dh3 - dhs3, "");

                menuMC.SetCounter(guageGO[0], stbgm, 2);

                menuMC.AddBHeader(0, heightM3 / 2 - heightA3 / 2 - dh3 * 2 - dhs3, "効果音");
                menuMC.AddHorizon(0, heightM3 / 2 - heightA3 / 2 - dh3 * 2 - dhs3 * 2, new int[] { 0, 0, -1, -1 });
                guageGO[1] = menuMC.AddBHeader(0, heightM3 / 2 - heightA3 / 2 - dh3 * 2 - dhs3 * 2, "");

                menuMC.SetCounter(guageGO[1], stse, 3);

                // Credit text block placed below both gauges, spanning the full inner width.
                menuMC.AddTalk(2, heightM3 / 2 - dhsum / 2 - dh3*3 - dhs3 * 2 - border3, widthM3 - border3 * 2, dhsum * 5 / 2 - border3 * 2, "音楽\u3000：（Ｃ）おとわびさん\n音楽\u3000：（Ｃ）ＴＡＭＭＵＳＩＣ\n\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000ＦＡＣＴＯＲＹさん\n効果音：（Ｃ）効果音ラボさん");

                break;
        }

        //グローバル変数を使うのでインスタンス化したからここでやらないといけない
        if (menuMC != null)
        {
            //ファイル消去での本当に消去する時のカーソル初期化
            if (menunum0 == Enum.TitleMenus.FileDeleteReally)
            {
                // The confirmation always opens on the second button, keep, whatever cursor was
                // stored for it before.
                coursorstack[(int)menunum0] = 1;
            }
            menuMC.SetCursor(coursorstack[(int)menunum0]);
        }
    }

    /// <summary>
    /// Builds a vertical button list with an optional header row in a new MenuCtrl, which becomes
    /// menuMC. Rows are btnh apart and measured from the box centre, and each button links to the
    /// previous and next item with wraparound. Example: a header plus three buttons of height 32
    /// gives heightM 128, the header at 48 and the buttons at 16, -16 and -48. Button 0 links to 2
    /// and 1.
    /// </summary>
    void SetVerMenu(int btnw, int btnh, int menux, int menuy, string headname, string[] btnname)
    {
        GameObject mc = Instantiate(b_Pre_MP);
        menuMC = mc.GetComponent<MenuCtrl>();
        menuMC.MCBorn();
        // With an empty header the buttons fill the whole height; otherwise one extra row is
        // reserved at the top for the header.
        if (headname == "")
        {
            int border = 2;
            int widthM = btnw;
            int heightM = btnh * btnname.Length;
            menuMC.SetPosSca(menux, menuy, widthM + border * 2, heightM + border * 2);
            for (int i = 0; i < btnname.Length; i++)
            {
                // Buttons leave an 8-unit margin, so 192 wide becomes 184 and 32 high becomes 24.
                menuMC.AddButtonText(0, heightM / 2 - btnh / 2 - btnh * i, btnw - 1 - 7, btnh - 1 - 7, new int[] { (i + btnname.Length - 1) % btnname.Length, (i + 1) % btnname.Length, -1, -1 }, btnname[i]);
            }
        }
        else
        {
            int border = 2;
            int widthM = btnw;
            int heightM = btnh * (btnname.Length + 1);
            menuMC.SetPosSca(menux, menuy, widthM + border * 2, heightM + border * 2);
            menuMC.AddAHeader(0, heightM / 2 - btnh / 2, headname);
            for (int i = 0; i < btnname.Length; i++)
            {
                menuMC.AddButtonText(0, heightM / 2 - btnh / 2 - btnh * (i + 1), btnw - 1 - 7, btnh - 1 - 7, new int[] { (i + btnname.Length - 1) % btnname.Length, (i + 1) % btnname.Length, -1, -1 }, btnname[i]);
            }
        }
        // Back is enabled on every list built here, as on the hand-built ConfigB, Volume and Sound
        // menus; Configing does not enable it.
        menuMC.SetBack(true);
    }
}
