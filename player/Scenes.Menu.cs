// The start's scene builders for the menus: map, over and the Menu_Parent prefab.
public static partial class Scenes
{
    static void RegisterMenus() { }
}
