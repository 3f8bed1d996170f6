using UnityEngine;

/// <summary>
/// Talk box on Talk_Parent (placeholder: members only until the talks land).
/// </summary>
public class CharaTalk : MonoBehaviour
{
    public bool talkf;

    public void SetActive(bool f) { }
    public void StartCT(string str, bool f, Enum.TalkVoices voice, int tripos) { }
    public void ResetCT() { }
}
