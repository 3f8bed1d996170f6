// The start's scene builders for the story scenes: demo and staff.
using UnityEngine;

public static partial class Scenes
{
    static void RegisterStory()
    {
        Engine.Scenes["demo"] = Demo;
        Engine.Scenes["staff"] = Staff;
    }

    // --- demo: background, filter, the two chip strips, 32 actor slots and the talk box; the sound manager is carried over ---
    static void Demo()
    {
        Camera();
        SpriteObj("DistG");
        SpriteObj("DistF", null, new Sprite { name = "distf" });
        for (int b = 0; b < 2; b++) With<BGParent>(Obj("BG_" + b));
        for (int o = 0; o < 32; o++) SpriteObj("Object_" + o);
        TalkBox();
        With<Demo_ButtonCtrl>(Obj("Demo"));
        Fade();
    }

    // --- staff: the two walking players, the cast picture and the three credit texts ---
    static void Staff()
    {
        Camera();
        Sprite[] my = Blank("staffmy", 8);
        SpriteObj("Kiori", null, my[0]);
        SpriteObj("Shiori", null, my[4]);
        Sprite[] cast = Blank("cast", 26);
        SpriteObj("Object", null, cast[0]);
        TextObj("Talk_Name");
        TextObj("Talk_CName");
        TextObj("Talk_Lines");
        Staff_ButtonCtrl st = With<Staff_ButtonCtrl>(Obj("Staff"));
        st.castChr = cast;
        st.myChr = my;
        Fade();
    }
}
