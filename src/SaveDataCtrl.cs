/*
 * Stores save slots, key and pad bindings, and volume levels in PlayerPrefs, and copies them to
 * and from static fields on other classes. Slot keys are built as "F" + (filenum + 1) + suffix, so
 * filenum selects which slot every file method touches. Boolean flags go through BoolToInt and
 * IntToBool, which pack 15 flags per int. Only the save methods call PlayerPrefs.Save; the delete
 * methods only remove the keys.
 */
using UnityEngine;

public class SaveDataCtrl : MonoBehaviour
{
    public static Enum.Files filenum;

    /*     ゲーム中のデータセーブ     */
    public void FileSave()
    {
        int[] _bp = new int[0];

        // Slot keys are 1-based: filenum 0 writes "F1_Lap", "F1_Stage" and "F1_StageSelectFlag".
        PlayerPrefs.SetInt("F" + ((int)filenum + 1) + "_Lap", (int)Game_WarpJudge.lap);
        PlayerPrefs.SetInt("F" + ((int)filenum + 1) + "_Stage", Game_WarpJudge.stage);
        // A single flag packs into one int, 1 for true and 0 for false.
        _bp = BoolToInt(new bool[] { Game_WarpJudge.stageselflag });
        PlayerPrefs.SetInt("F" + ((int)filenum + 1) + "_StageSelectFlag", _bp[0]);
        PlayerPrefs.Save();

    }

    /*      ロード（数値が存在しない場合、-1）     */
    public int FilePerLoad(int fnum)
    {
        int point = 0;
        // Returns a progress score: -1 if the slot has no stage key, 48 if the select flag is set,
        // and otherwise lap*24 + stage. For example, lap 1 and stage 5 give 29.
        if (PlayerPrefs.GetInt("F" + (fnum + 1) + "_Stage", -1) == -1) point = -1;//セーブ存在確認
        else if (PlayerPrefs.GetInt("F" + (fnum + 1) + "_StageSelectFlag", 0) == 1) point = 48;//全開放済
        else point = PlayerPrefs.GetInt("F" + (fnum + 1) + "_Lap", 0) * 24 + PlayerPrefs.GetInt("F" + (fnum + 1) + "_Stage", -1);
        return point;
    }

    /*     新規データからデータロード     */
    public void FileLoad()
    {
        int[] _bp = new int[0];
        bool[] _bt = new bool[0];

        Game_WarpJudge.lap = (Enum.Laps)PlayerPrefs.GetInt("F" + ((int)filenum + 1) + "_Lap", 0);
        // A slot with no data loads as lap 0, stage -1 and flag false.
        Game_WarpJudge.stage = PlayerPrefs.GetInt("F" + ((int)filenum + 1) + "_Stage", -1);
        _bp = new int[] { PlayerPrefs.GetInt("F" + ((int)filenum + 1) + "_StageSelectFlag", 0) }; _bt = IntToBool(_bp, 1);
        Game_WarpJudge.stageselflag = _bt[0];

        // The stored fields cover only progress. Characters, 3 lives, 720 life, the demo flags and
        // the talk flags are reset on every load.
        Game_WarpJudge.plchara[0] = Enum.PlCharas.Kiori;
        Game_WarpJudge.plchara[1] = Enum.PlCharas.Shiori;
        for (int i = 0; i < 2; i++)
        {
            Game_WarpJudge.plzanki[i] = 3;
            Game_WarpJudge.pllife[i] = 720;
        }
        for (int i = 0; i < 6; i++) Demo_ButtonCtrl.enddemoflag[i] = false;
        for (int i = 0; i < 44; i++) Game_HelpTalk.endtalkflag[i] = false;
    }

    public void FileDelete()
    {
        // Keys are removed without PlayerPrefs.Save, so the removal is written to disk at the next
        // Save call or whenever Unity next writes prefs.
        PlayerPrefs.DeleteKey("F" + ((int)filenum + 1).ToString() + "_Lap");
        PlayerPrefs.DeleteKey("F" + ((int)filenum + 1).ToString() + "_Stage");
        PlayerPrefs.DeleteKey("F" + ((int)filenum + 1).ToString() + "_StageSelectFlag");
    }

    /*     キーコンフィグセーブ     */
    public void KeyPadSave()
    {
        for (int i = 0; i < 2; i++)
        {//プレーヤー番号
            // Each player stores 8 keys and 4 pad buttons under names such as "1P_Key_0" and
            // "2P_Pad_3", matching the keys KeyPadLoad and KeyPadDelete use.
            for (int j = 0; j < 8; j++) PlayerPrefs.SetInt((i + 1) + "P_Key_" + j, (int)Title_ButtonCtrl.keyconf[i, j]);
            for (int j = 0; j < 4; j++) PlayerPrefs.SetInt((i + 1) + "P_Pad_" + j, (int)Title_ButtonCtrl.padconf[i, j]);
        }
        PlayerPrefs.Save();
    }

    /*     キーコンフィグロードとセーブ     */
    public void KeyPadLoad()
    {
        // Any binding that was never saved falls back to the default written here.
        Title_ButtonCtrl.keyconf[0, 0] = (KeyCode)PlayerPrefs.GetInt("1P_Key_" + 0, (int)KeyCode.UpArrow);
        Title_ButtonCtrl.keyconf[0, 1] = (KeyCode)PlayerPrefs.GetInt("1P_Key_" + 1, (int)KeyCode.DownArrow);
        Title_ButtonCtrl.keyconf[0, 2] = (KeyCode)PlayerPrefs.GetInt("1P_Key_" + 2, (int)KeyCode.LeftArrow);
        Title_ButtonCtrl.keyconf[0, 3] = (KeyCode)PlayerPrefs.GetInt("1P_Key_" + 3, (int)KeyCode.RightArrow);
        Title_ButtonCtrl.keyconf[0, 4] = (KeyCode)PlayerPrefs.GetInt("1P_Key_" + 4, (int)KeyCode.C);
        Title_ButtonCtrl.keyconf[0, 5] = (KeyCode)PlayerPrefs.GetInt("1P_Key_" + 5, (int)KeyCode.X);
        Title_ButtonCtrl.keyconf[0, 6] = (KeyCode)PlayerPrefs.GetInt("1P_Key_" + 6, (int)KeyCode.Z);
        Title_ButtonCtrl.keyconf[0, 7] = (KeyCode)PlayerPrefs.GetInt("1P_Key_" + 7, (int)KeyCode.Return);
        Title_ButtonCtrl.keyconf[1, 0] = (KeyCode)PlayerPrefs.GetInt("2P_Key_" + 0, (int)KeyCode.Keypad8);
        Title_ButtonCtrl.keyconf[1, 1] = (KeyCode)PlayerPrefs.GetInt("2P_Key_" + 1, (int)KeyCode.Keypad2);
        Title_ButtonCtrl.keyconf[1, 2] = (KeyCode)PlayerPrefs.GetInt("2P_Key_" + 2, (int)KeyCode.Keypad4);
        Title_ButtonCtrl.keyconf[1, 3] = (KeyCode)PlayerPrefs.GetInt("2P_Key_" + 3, (int)KeyCode.Keypad6);
        Title_ButtonCtrl.keyconf[1, 4] = (KeyCode)PlayerPrefs.GetInt("2P_Key_" + 4, (int)KeyCode.Keypad3);
        Title_ButtonCtrl.keyconf[1, 5] = (KeyCode)PlayerPrefs.GetInt("2P_Key_" + 5, (int)KeyCode.Keypad1);
        Title_ButtonCtrl.keyconf[1, 6] = (KeyCode)PlayerPrefs.GetInt("2P_Key_" + 6, (int)KeyCode.Keypad5);
        Title_ButtonCtrl.keyconf[1, 7] = (KeyCode)PlayerPrefs.GetInt("2P_Key_" + 7, (int)KeyCode.KeypadEnter);
        Title_ButtonCtrl.padconf[0, 0] = (KeyCode)PlayerPrefs.GetInt("1P_Pad_" + 0, (int)KeyCode.Joystick1Button3);
        Title_ButtonCtrl.padconf[0, 1] = (KeyCode)PlayerPrefs.GetInt("1P_Pad_" + 1, (int)KeyCode.Joystick1Button2);
        Title_ButtonCtrl.padconf[0, 2] = (KeyCode)PlayerPrefs.GetInt("1P_Pad_" + 2, (int)KeyCode.Joystick1Button5);
        Title_ButtonCtrl.padconf[0, 3] = (KeyCode)PlayerPrefs.GetInt("1P_Pad_" + 3, (int)KeyCode.Joystick1Button8);
        Title_ButtonCtrl.padconf[1, 0] = (KeyCode)PlayerPrefs.GetInt("2P_Pad_" + 0, (int)KeyCode.Joystick2Button3);
        Title_ButtonCtrl.padconf[1, 1] = (KeyCode)PlayerPrefs.GetInt("2P_Pad_" + 1, (int)KeyCode.Joystick2Button2);
        Title_ButtonCtrl.padconf[1, 2] = (KeyCode)PlayerPrefs.GetInt("2P_Pad_" + 2, (int)KeyCode.Joystick2Button5);
        Title_ButtonCtrl.padconf[1, 3] = (KeyCode)PlayerPrefs.GetInt("2P_Pad_" + 3, (int)KeyCode.Joystick2Button8);
    }

    /*     キーコンフィグリセット     */
    public void KeyPadDelete()
    {
        for (int i = 0; i < 2; i++)
        {//プレーヤー番号
            for (int j = 0; j < 8; j++) PlayerPrefs.DeleteKey((i + 1) + "P_Key_" + j);
            for (int j = 0; j < 4; j++) PlayerPrefs.DeleteKey((i + 1) + "P_Pad_" + j);
        }
        // Reloading right after deleting puts the default bindings back into the static arrays.
        KeyPadLoad();
    }

    /*     音量データをセーブ     */
    public void VolumeSave()
    {
        PlayerPrefs.SetInt("BGMVolume", Title_ButtonCtrl.bgmvol);
        PlayerPrefs.SetInt("SEVolume", Title_ButtonCtrl.sevol);
        PlayerPrefs.Save();
    }

    /*     音量データをロード     */
    public void VolumeLoad()
    {
        // Both volumes default to 10 when no value is stored.
        Title_ButtonCtrl.bgmvol = PlayerPrefs.GetInt("BGMVolume", 10);
        Title_ButtonCtrl.sevol = PlayerPrefs.GetInt("SEVolume", 10);
    }

    /*     音量データをリセット     */
    public void VolumeDelete()
    {
        PlayerPrefs.DeleteKey("BGMVolume");
        PlayerPrefs.DeleteKey("SEVolume");
    }

    /*     int変換     */
    public int[] BoolToInt(bool[] val)
    {
        int j;
        int _p = 0;
        // Packs 15 flags per int, with bit j holding val[i*15 + j]. For example, 17 flags need 2
        // ints, and {true, false, true} packs to 1 + 4 = 5. An empty array gives an empty result.
        int[] _bp = new int[Mathf.CeilToInt(val.Length / 15.0f)];

        for (int i = 0; i < _bp.Length; i++)
        {
            _p = 0;
            for (j = 0; (j < 15 && i * 15 + j < val.Length); j++)
            {
                if (val[i * 15 + j]) _p += (int)Mathf.Pow(2, j);
            }
            _bp[i] = _p;
        }
        return _bp;
    }

    /*     bool変換     */
    public bool[] IntToBool(int[] val, int arrcnt)
    {
        int j;
        int _p = 0;
        bool[] _bt = new bool[arrcnt];
        /*     bool型の配列を15で除算して切り上げした数をif特性データ配列の度合いで実行      */
        for (int i = 0; i < Mathf.CeilToInt(_bt.Length / 15.0f); i++)
        {
            // Reads ceil(arrcnt / 15) ints, so val must be at least that long; flags beyond arrcnt
            // are ignored.
            _p = val[i];
            for (j = 0; j < 15 && i * 15 + j < _bt.Length; j++)
            {
                // Flag j is bit j of the int. For example, with 5 and j = 2, 5 / 4 = 1 and 1 % 2 =
                // 1, so the flag is true.
                _bt[i * 15 + j] = ((Mathf.FloorToInt(_p / (int)Mathf.Pow(2, j)) % 2) == 1);
            }
        }
        return _bt;
    }

    /// <summary>
    /// Counts the true entries; an empty array gives 0.
    /// </summary>
    private int TrueCount(bool[] val)
    {
        int j;
        int _p = 0;
        for (j = 0; j < val.Length; j++)
        {
            if (val[j]) _p++;
        }
        return _p;
    }

}
