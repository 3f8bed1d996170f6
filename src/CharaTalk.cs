using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Talk box on Talk_Parent. Its children (Talk_Name, Talk_CName, Talk_Lines) are the box's parts;
/// StartCT types the line into Talk_Lines a few characters a frame, and talkf stays true until the
/// whole line is out, so callers take no key before that.
/// </summary>
public class CharaTalk : MonoBehaviour
{
    public bool talkf;   //セリフ表示中

    private const int typespeed = 2;   //1フレームに出す文字数
    private Text linesTX;
    private string lines = "";
    private int linescnt;

    void Awake()
    {
        linesTX = transform.Find("Talk_Lines").GetComponent<Text>();
    }

    void Update()
    {
        if (talkf)
        {
            linescnt = Mathf.Min(linescnt + typespeed, lines.Length);
            linesTX.text = lines.Substring(0, linescnt);
            if (linescnt >= lines.Length) talkf = false;
        }
    }

    // Shows or hides the box's parts; Talk_Parent itself stays active, so GameObject.Find still finds it.
    public void SetActive(bool f)
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(f);
        }
    }

    // Starts typing the line from its first character. voice and tripos (the speaker's x for a
    // bubble tail) are not used: this box has no voice and no tail.
    public void StartCT(string str, bool f, Enum.TalkVoices voice, int tripos)
    {
        lines = str;
        linescnt = 0;
        linesTX.text = "";
        talkf = true;
    }

    public void ResetCT()
    {
        lines = "";
        linescnt = 0;
        linesTX.text = "";
        talkf = false;
    }
}
