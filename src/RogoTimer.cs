/*
 * Shows the startup logo screen for 240 frames, then loads the intro scene. If any of the four
 * save slots holds a stage, the logo is swapped for one of Chr[0..11] at random.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class RogoTimer : MonoBehaviour
{
    private int rogocnt;
    public Sprite[] Chr;

    // Start is called 1st frame
    private void Start()
    {
        if (PlayerPrefs.HasKey("F1_Stage") || PlayerPrefs.HasKey("F2_Stage") ||
        PlayerPrefs.HasKey("F3_Stage") || PlayerPrefs.HasKey("F4_Stage"))
            GameObject.Find("rogo").GetComponent<SpriteRenderer>().sprite = Chr[Random.Range(0, 12)];

        // Volume is read straight from stored prefs, so the default of 10 gives 0.5.
        GameObject.Find("SoundManager").GetComponent<SoundManager>().bgmPlay(0, Enum.BGM.O_TJ_ralvedor, 0.05f * PlayerPrefs.GetInt("BGMVolume", 10));
        rogocnt = 0;
    }

    // Update is called once per frame
    private void Update()
    {
        rogocnt++;
        // Fade-in starts on frame 1, fade-out on frame 200, and the intro loads on frame 240.
        if (rogocnt == 1) FadeChange.isFadeIn = true;
        else if (rogocnt == 200) FadeChange.isFadeOut = true;
        else if (rogocnt == 240) SceneManager.LoadScene("intro");
    }

}
