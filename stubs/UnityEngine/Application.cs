// Stand-in for the Unity engine: Application, SceneManager, audio and Debug. Nothing sounds: audio calls are reported.
namespace UnityEngine
{
    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17 }

    public static class Application
    {
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.WindowsPlayer;
        /// <summary>
        /// Only logs the address here; Unity opens it in the system's browser.
        /// </summary>
        public static void OpenURL(string url) { Engine.Log("URL " + url); }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool loop { get; set; }
        public bool isPlaying { get; private set; }

        public void Play()
        {
            // isPlaying stays true until Stop, even after a non-looping clip would have ended,
            // unlike Unity.
            isPlaying = clip != null;
            Engine.Log("BGM " + clip?.name + " " + volume.ToString("0.###", System.Globalization.CultureInfo.InvariantCulture));
        }
        public void Stop()
        {
            if (isPlaying) Engine.Log("BGM stop " + clip?.name);
            isPlaying = false;
        }
        public void PlayOneShot(AudioClip c, float vol)
        {
            Engine.Log("SE " + c?.name + " " + vol.ToString("0.###", System.Globalization.CultureInfo.InvariantCulture));
        }
    }

    public static class Debug
    {
        public static void Log(object o) { Engine.Log("log " + o); }
        public static void LogWarning(object o) { Engine.Log("warning " + o); }
        public static void LogError(object o) { Engine.Log("error " + o); }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The load happens at the end of the frame.
        public static void LoadScene(string name) { Engine.pendingScene = name; }
    }
}
