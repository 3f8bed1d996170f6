using System.Linq;
using Xunit;

// Phone play: the platform given by --platform, touches as the input file gives them.
public class PhoneTests
{
    static string[] Rows(Play p, int frame)
    {
        return p.Lines.Where(l => l.StartsWith(frame + " dump Menu_Parent(Clone)/Button")).Select(l => l.Substring(l.IndexOf("text=\"") + 6).TrimEnd('"')).ToArray();
    }

    [Fact]
    public void Title_AsksForATapAndItsMenusDropThe2PAndKeyConfigRows()
    {
        // The first tap skips the intro, the second opens the menu, the third picks オプション.
        Play p = Play.Run("300 touch 200 200\n400 touch 200 200\n420 touch 200 98\n", "--platform", "Android",
            "--frames", "430", "--dump", "380", "--dump", "405", "--dump", "430");
        p.NoErrors();
        Assert.Contains(p.Lines, l => l.StartsWith("380 dump Title_Parent/Click") && l.EndsWith("text=\"画面をタップだ！\""));
        Assert.Equal(401, p.Frame("SE Sy_Decision_A 0.75"));
        Assert.Equal(new[] { "１人でプレイ", "オプション" }, Rows(p, 405));
        Assert.Equal(new[] { "音量調整", "サウンドテスト" }, Rows(p, 430));
    }

    [Fact]
    public void Volume_TapsOnTheMusicRowsEndsChangeItAndBackSaves()
    {
        // オプション → 音量調整; the music row spans x 106..294 at y 130: right end twice, left end, the middle, then Back.
        Play p = Play.Run("300 touch 200 200\n400 touch 200 200\n420 touch 200 98\n440 touch 200 130\n" +
            "460 touch 290 130\n470 touch 290 130\n480 touch 110 130\n485 touch 200 130\n490 Escape\n", "--platform", "Android", "--frames", "495");
        p.NoErrors();
        Assert.Equal(11, p.Static("Title_ButtonCtrl", "bgmvol"));
        Assert.Equal(491, p.Frame("PlayerPrefs.Save"));
        Assert.Equal("11", p.SavedPrefs()["BGMVolume"]);
    }

    [Fact]
    public void Game_TouchButtonsDrivePlayerOneAndALiftedFingerReleases()
    {
        // Right held 10..40, then jump, punch and pause tapped.
        Play p = Play.Run("10-40 touch 65 45\n60 touch 370 30\n80 touch 330 30\n100 touch 370 210\n", "--platform", "Android",
            "--scene", "debug", "--set", "debugSelect=Action", "--frames", "125", "--dump", "10", "--dump", "41", "--dump", "55", "--dump", "125");
        p.NoErrors();
        string x10 = Dump(p, 10, "ScrollParent/My_1P"), x41 = Dump(p, 41, "ScrollParent/My_1P");
        Assert.NotEqual(x10, x41);
        Assert.Equal(x41, Dump(p, 55, "ScrollParent/My_1P"));
        Assert.Equal(61, p.Frame("SE Pl_Jump 0.75"));
        Assert.Equal(81, p.Frame("SE Pl_Jab 0.75"));
        Assert.Equal(101, p.Frame("SE Sy_Pause 0.75"));
        Assert.EndsWith("sprite=pause", Dump(p, 125, "Pause"));
    }

    static string Dump(Play p, int frame, string path) { return p.Lines.Single(l => l.StartsWith(frame + " dump " + path + " (")).Substring(frame.ToString().Length); }
}
