// The start's scene builders for the menus: map, over and the Menu_Parent prefab.
using UnityEngine;

public static partial class Scenes
{
    static void RegisterMenus()
    {
        Engine.Scenes["map"] = () => MenuScene<Map_ButtonCtrl>("Map");
        Engine.Scenes["over"] = () => MenuScene<Over_ButtonCtrl>("Over");
        Engine.PrefabBuilders["Prefabs/Menu_Parent"] = MenuParent;
    }

    // --- map, over: the script, which builds its menu from the prefab; the sound manager is the carried-over one
    //     (made here only when the scene is the first, from --scene) ---
    static void MenuScene<T>(string name) where T : MonoBehaviour, new()
    {
        Camera();
        if (GameObject.Find("SoundManager") == null) SoundManager();
        With<T>(Obj(name));
        Fade();
    }

    // --- Prefabs/Menu_Parent: MenuCtrl on the panel frame, with the cursor and the help line; rows are added at run time ---
    static GameObject MenuParent()
    {
        SpriteRenderer frame = SpriteObj("Menu_Parent", null, new Sprite { name = "menu_frame" });
        frame.drawMode = SpriteDrawMode.Sliced;
        With<MenuCtrl>(frame.gameObject).menuChr = Blank("menu", 2);
        SpriteObj("Cursor", frame.gameObject, new Sprite { name = "menu_cursor" }).drawMode = SpriteDrawMode.Sliced;
        TextObj("Howto", frame.gameObject);
        return frame.gameObject;
    }
}
