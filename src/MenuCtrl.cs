using UnityEngine;

/// <summary>
/// Menu panel on the Menu_Parent prefab (placeholder: members only until the menus land).
/// </summary>
public class MenuCtrl : MonoBehaviour
{
    public void MCBorn() { }
    public void Destroy() { }
    public void SetPosSca(int x, int y, int w, int h) { }
    public void SetBack(bool f) { }
    public void SetHowto(bool f) { }
    public void SetHowtoGuage(bool f) { }
    public void SetCursorSE(bool f) { }
    public void SetGuageSE(bool f) { }
    public void SetConfiging(bool f) { }
    public void SetSoundTest(bool f) { }
    public void AddAHeader(int x, int y, string str) { }
    public GameObject AddBHeader(int x, int y, string str) { return null; }
    public void AddHorizon(int x, int y, int[] links) { }
    public void AddButtonText(int x, int y, int w, int h, int[] links, string str) { }
    public GameObject AddTalk(int x, int y, int w, int h, string str) { return null; }
    public void SetCounter(GameObject go, int value, int digits) { }
    public void SetCursor(int c) { }
    public int GetCursor() { return 0; }
    public Enum.MenuActions GetAction() { return Enum.MenuActions.None; }
}
