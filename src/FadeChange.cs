using UnityEngine;

/// <summary>
/// Full-screen fade, one in every scene. Scripts set isFadeIn or isFadeOut; the flag is cleared
/// when the fade ends. A newer request takes over a running fade; setting the running one again
/// does not restart it.
/// </summary>
public class FadeChange : MonoBehaviour
{
    public static bool isFadeIn;
    public static bool isFadeOut;

    // Callers load the next scene 40 frames after a fade-out, so a fade ends before that.
    private const int fadetime = 30;
    private SpriteRenderer fadeSR;
    private int fademode;   // 1 in, -1 out, 0 none
    private int fadecnt;

    void Awake()
    {
        fadeSR = GetComponent<SpriteRenderer>();
    }

    void Update()
    {
        if (isFadeIn && fademode != 1) { isFadeOut = false; fademode = 1; fadecnt = 0; }
        else if (isFadeOut && fademode != -1) { isFadeIn = false; fademode = -1; fadecnt = 0; }
        if (fademode == 0) return;

        fadecnt++;
        float a = (float)fadecnt / fadetime;
        fadeSR.color = new Color(0f, 0f, 0f, fademode == 1 ? 1f - a : a);
        if (fadecnt < fadetime) return;
        if (fademode == 1) isFadeIn = false; else isFadeOut = false;
        fademode = 0;
    }
}
