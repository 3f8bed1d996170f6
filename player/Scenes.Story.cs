// The start's scene builders for the story scenes: demo and staff.
public static partial class Scenes
{
    static void RegisterStory() { }
}
