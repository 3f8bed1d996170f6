// The start's scene builders for the game scene and its prefabs.
public static partial class Scenes
{
    static void RegisterGame() { }
}
