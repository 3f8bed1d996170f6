// The start's scene builders: each scene's objects that the scripts look up (names, parents, tags, components,
// inspector arrays filled with blank placeholders), built in code since scene files are engine assets.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    // The debug scene's inspector values, from --set FIELD=VALUE.
    public static readonly Dictionary<string, string> Settings = new Dictionary<string, string>();

    public static void RegisterAll()
    {
        // The pad axes are project settings, so every scene has them.
        foreach (string a in new[] { "X_1P", "Y_1P", "X_2P", "Y_2P" }) Input.DefineAxis(a);
        Engine.Scenes["rogo"] = Rogo;
        Engine.Scenes["intro"] = Intro;
        Engine.Scenes["title"] = Title;
        Engine.Scenes["endphoto"] = EndPhoto;
        Engine.Scenes["debug"] = Debug;
        RegisterMenus();
        RegisterGame();
        RegisterStory();
    }

    // --- helpers ---
    public static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform, false);
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }
    public static T With<T>(GameObject go) where T : Component, new() { return go.AddComponent<T>(); }
    public static SpriteRenderer SpriteObj(string name, GameObject parent = null, Sprite sprite = null)
    {
        SpriteRenderer sr = Obj(name, parent).AddComponent<SpriteRenderer>();
        sr.sprite = sprite;
        return sr;
    }
    public static Text TextObj(string name, GameObject parent = null) { return Obj(name, parent).AddComponent<Text>(); }

    // Blank placeholder sprites named prefix_0 .. prefix_{n-1}.
    public static Sprite[] Blank(string prefix, int n)
    {
        Sprite[] s = new Sprite[n];
        for (int i = 0; i < n; i++) s[i] = new Sprite { name = prefix + "_" + i };
        return s;
    }

    // The talk box (game and demo): CharaTalk on Talk_Parent, its parts as Text children.
    public static void TalkBox()
    {
        GameObject talk = Obj("Talk_Parent");
        foreach (string t in new[] { "Talk_Name", "Talk_CName", "Talk_Lines" }) TextObj(t, talk);
        With<CharaTalk>(talk);
    }

    // The full-screen overlay with FadeChange, in every scene.
    public static void Fade()
    {
        SpriteRenderer sr = SpriteObj("Fade", null, new Sprite { name = "fade" });
        sr.color = new Color(0, 0, 0, 0);
        sr.sortingOrder = 1000;
        sr.gameObject.AddComponent<FadeChange>();
    }

    public static void Camera()
    {
        GameObject cam = Obj("Main Camera");
        cam.tag = "MainCamera";
        cam.AddComponent<UnityEngine.Camera>();
    }

    // The sound manager: two BGM channels, one SE source, a clip per Enum.BGM / Enum.SE member (named after it).
    public static GameObject SoundManager()
    {
        GameObject go = Obj("SoundManager");
        SoundManager sm = go.AddComponent<SoundManager>();
        // The sound test reaches BGM 0..13 and SE 0..66.
        sm.bgmtrack = Clips(typeof(global::Enum.BGM), 14);
        sm.setrack = Clips(typeof(global::Enum.SE), 67);
        sm.bgmloopf = new bool[sm.bgmtrack.Length];
        for (int i = 0; i < sm.bgmloopf.Length; i++) sm.bgmloopf[i] = true;
        sm.bgmSource = new[] { go.AddComponent<AudioSource>(), go.AddComponent<AudioSource>() };
        sm.seSource = go.AddComponent<AudioSource>();
        return go;
    }
    static AudioClip[] Clips(Type e, int n)
    {
        foreach (object v in System.Enum.GetValues(e)) n = Math.Max(n, Convert.ToInt32(v) + 1);
        AudioClip[] clips = new AudioClip[n];
        for (int i = 0; i < n; i++) clips[i] = new AudioClip { name = System.Enum.GetName(e, i) ?? e.Name + "_" + i };
        return clips;
    }

    // --- rogo: the logo, the sound manager and the resources loader ---
    static void Rogo()
    {
        Camera();
        SpriteObj("rogo", null, new Sprite { name = "rogo" });
        SoundManager();
        With<ResourcesLoader>(Obj("ResourcesLoader"));
        With<RogoTimer>(Obj("RogoTimer")).Chr = Blank("rogo", 12);
        Fade();
    }

    // --- intro: the four story panels ---
    static void Intro()
    {
        Camera();
        SpriteObj("Story");
        TextObj("Talk_Lines");
        if (GameObject.Find("SoundManager") == null) SoundManager();
        With<Intro_ButtonCtrl>(Obj("Intro")).Chr = Blank("story", 4);
        Fade();
    }

    // --- title: the title group, the gate and the privacy link (the only collider) ---
    static void Title()
    {
        Camera();
        GameObject parent = Obj("Title_Parent");
        SpriteObj("TitleLogo", parent, new Sprite { name = "title" });
        TextObj("Click", parent);
        TextObj("Copyright", parent);
        GameObject link = Obj("PrivacyLink", parent, 1.6f, -1.1f);
        With<Text>(link).text = "Privacy Policy";
        With<BoxCollider2D>(link).size = new Vector2(0.8f, 0.2f);
        With<Title_PrivacyLink>(link);
        Sprite[] gate = Blank("gate", 4);
        SpriteObj("Gate", null, gate[0]);
        With<Title_ButtonCtrl>(Obj("Title")).gateChr = gate;
        Fade();
    }

    // --- endphoto: the final picture ---
    static void EndPhoto()
    {
        Camera();
        SpriteObj("EndPhoto", null, new Sprite { name = "endphoto" });
        Fade();
    }

    // --- debug: _Debug_Status with its inspector fields from --set; the key arrays default to the saved config ---
    static void Debug()
    {
        Camera();
        GameObject sm = SoundManager();
        UnityEngine.Object.DontDestroyOnLoad(sm);
        _Debug_Status ds = With<_Debug_Status>(Obj("Debug"));
        new SaveDataCtrl().KeyPadLoad();
        for (int i = 0; i < 8; i++) { ds.lKey[i] = Title_ButtonCtrl.keyconf[0, i]; ds.rKey[i] = Title_ButtonCtrl.keyconf[1, i]; }
        for (int i = 0; i < 4; i++) { ds.lPad[i] = Title_ButtonCtrl.padconf[0, i]; ds.rPad[i] = Title_ButtonCtrl.padconf[1, i]; }
        ds.actionStage = 1;
        ds.lZanki = ds.rZanki = 3;
        ds.lLife = ds.rLife = 720;
        ds.bgmVolume = ds.seVolume = 10;
        foreach (var s in Settings)
        {
            FieldInfo f = typeof(_Debug_Status).GetField(s.Key, BindingFlags.Public | BindingFlags.Instance)
                ?? throw new ArgumentException("_Debug_Status has no field " + s.Key);
            f.SetValue(ds, Parse(f.FieldType, s.Value));
        }
        Fade();
    }
    static object Parse(Type t, string v)
    {
        if (t.IsArray)
        {
            string[] parts = v.Split(',');
            Array a = Array.CreateInstance(t.GetElementType(), parts.Length);
            for (int i = 0; i < parts.Length; i++) a.SetValue(Parse(t.GetElementType(), parts[i].Trim()), i);
            return a;
        }
        if (t.IsEnum) return System.Enum.Parse(t, v);
        if (t == typeof(bool)) return bool.Parse(v);
        return Convert.ChangeType(v, t, CultureInfo.InvariantCulture);
    }
}
