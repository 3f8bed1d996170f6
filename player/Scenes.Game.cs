// The start's scene builders for the game scene and its prefabs.
using System;
using UnityEngine;

public static partial class Scenes
{
    static void RegisterGame()
    {
        Engine.Scenes["game"] = Game;
        Engine.PrefabBuilders["Prefabs/Field"] = FieldPrefab;
        // An enemy prefab for each EnemyNums member with a Game_EnemyCtrl_<name> class; the others stay absent.
        foreach (global::Enum.EnemyNums e in System.Enum.GetValues(typeof(global::Enum.EnemyNums)))
        {
            Type t = typeof(Game_EnemyCtrl).Assembly.GetType("Game_EnemyCtrl_" + e);
            string n = "En_" + ((int)e).ToString("D3");
            if ((int)e >= 0 && t != null) Engine.PrefabBuilders["Prefabs/enemy/" + n] = () => EnemyPrefab(n, t);
        }
    }

    // --- game: the play field, players, HUD, talk box and pause sprite (the SoundManager is carried over) ---
    static void Game()
    {
        Camera();
        // Input is read first each frame, so every script sees this frame's buttons.
        Game_GetButton gb = With<Game_GetButton>(Obj("GetButton"));
        gb.ckLM = new LayerMask[8];
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) TouchButtons(gb);

        GameObject scroll = Obj("ScrollParent");
        GameObject field = Obj("FieldParent", scroll), enemy = Obj("EnemyParent", scroll);
        GameObject[] my = { Player("1P", scroll), Player("2P", scroll) };
        // Players, then enemies, then the scroll: the scroll follows this frame's moves, and the
        // enemies it queues spawn in the next frame.
        With<Game_FieldBorn>(field);
        With<Game_MyCtrl_1P>(my[0]);
        With<Game_MyCtrl_2P>(my[1]);
        With<Game_EnemyBorn>(enemy);
        Game_WarpJudge wj = With<Game_WarpJudge>(scroll);
        wj.keyChr = Blank("key", 2);
        wj.mylifeChr = Blank("mylife", 6);
        wj.myzankiChr = Blank("myzanki", 4);
        With<Game_StageInit>(scroll).bgChr = Blank("distg", System.Enum.GetValues(typeof(global::Enum.BackGraphics)).Length);
        With<Game_FieldScrl>(scroll);
        With<Game_HelpTalk>(scroll);

        SpriteObj("DistG");
        SpriteObj("DistF", null, new Sprite { name = "distf" });
        for (int i = 0; i < 4; i += 2)
        {
            SpriteRenderer life = SpriteObj("Life", Obj("UI_" + i));
            SpriteObj("L", life.gameObject);
            SpriteObj("N", life.gameObject);
            SpriteObj("Zanki", Obj("UI_" + (i + 1))).drawMode = SpriteDrawMode.Tiled;
        }
        GameObject keys = Obj("UI_4");
        foreach (string k in new[] { "Key_0", "Key_1", "KeyB_0", "KeyB_1" }) SpriteObj(k, keys, new Sprite { name = "keyb" }).drawMode = SpriteDrawMode.Tiled;
        TalkBox();
        SpriteRenderer pause = SpriteObj("Pause", null, new Sprite { name = "pause" });
        pause.sortingOrder = 900;
        With<Game_PauseDraw>(pause.gameObject);
        Fade();
    }

    // Phone play: the eight 1P touch buttons (up, down, left, right, jump, punch, kick, pause), each a
    // collider on its own layer (8..15), and the masks that pick them.
    static readonly int[,] touchPos = { { 40, 70 }, { 40, 20 }, { 15, 45 }, { 65, 45 }, { 370, 30 }, { 330, 30 }, { 290, 30 }, { 370, 210 } };
    static void TouchButtons(Game_GetButton gb)
    {
        GameObject parent = Obj("Control");
        for (int i = 0; i < 8; i++)
        {
            GameObject b = Obj("Control_" + i, parent, (touchPos[i, 0] - 200) / 100f, (touchPos[i, 1] - 120) / 100f);
            b.layer = 8 + i;
            With<BoxCollider2D>(b).size = new Vector2(0.24f, 0.24f);
            gb.ckLM[i] = 1 << b.layer;
        }
    }

    // A player: root collider in units (scale 0.01), the Sprite and the LiftCol it rides with.
    static GameObject Player(string p, GameObject scroll)
    {
        GameObject go = Obj("My_" + p, scroll);
        go.tag = p;
        go.transform.localScale = new Vector3(0.01f, 0.01f, 1);
        With<BoxCollider2D>(go);
        SpriteObj("Sprite", go);
        With<BoxCollider2D>(Obj("LiftCol", go)).gameObject.tag = "LiftCol_" + p.Substring(0, 1);
        return go;
    }

    // Prefabs/Field: Game_FieldCtrl with its chip grid.
    static GameObject FieldPrefab()
    {
        GameObject go = Obj("Field");
        go.tag = "Field";
        With<Game_FieldCtrl>(go);
        With<BGParent>(go);
        return go;
    }

    // Prefabs/enemy/En_NNN: the behaviour class, a trigger collider in units (scale 0.01), Sprite and LiftCol.
    static GameObject EnemyPrefab(string name, Type t)
    {
        GameObject go = Obj(name);
        go.tag = "Enemy";
        go.transform.localScale = new Vector3(0.01f, 0.01f, 1);
        typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(t).Invoke(go, null);
        With<BoxCollider2D>(go).isTrigger = true;
        SpriteObj("Sprite", go);
        With<BoxCollider2D>(Obj("LiftCol", go)).gameObject.tag = "LiftCol_E";
        return go;
    }
}
