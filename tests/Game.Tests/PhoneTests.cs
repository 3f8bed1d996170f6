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
}
