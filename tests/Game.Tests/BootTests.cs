using System.Linq;
using UnityEngine;
using Xunit;

public class BootTests
{
    [Fact]
    public void Logo_PlaysItsTuneAtTheSavedVolumeFadesAndGoesToTheIntro()
    {
        Play p = Play.Run(null, "--frames", "245", "--dump", "2");
        p.NoErrors();
        Assert.Equal(1, p.Frame("BGM O_TJ_ralvedor 0.5"));
        Assert.Equal(240, p.Frame("scene intro"));
        Assert.Contains("2 dump rogo (0, 0, 0) sprite=rogo", p.Lines);

        Play fade = Play.Run(null, "--frames", "200");
        Assert.False((bool)fade.Static("FadeChange", "isFadeIn"));
        Assert.True((bool)fade.Static("FadeChange", "isFadeOut"));
    }

    [Fact]
    public void Logo_ShowsOneOfTheTwelvePicturesOnlyWhenASaveExists()
    {
        Play p = Play.RunWithPrefs("F2_Stage\t3\nBGMVolume\t4\n", null, "--frames", "2", "--dump", "2");
        Assert.Equal(1, p.Frame("BGM O_TJ_ralvedor 0.2"));
        string rogo = p.Lines.Single(l => l.StartsWith("2 dump rogo "));
        Assert.Matches(@"sprite=rogo_([0-9]|1[01])$", rogo);
    }

    [Fact]
    public void Intro_LoadsTheConfigRunsTheFourPanelsAndGoesToTheTitle()
    {
        Play p = Play.Run(null, "--frames", "1600", "--dump", "300", "--dump", "1500", "--dump", "1600");
        p.NoErrors();
        KeyCode[,] keys = (KeyCode[,])p.Static("Title_ButtonCtrl", "keyconf");
        Assert.Equal(KeyCode.UpArrow, keys[0, 0]);
        Assert.Equal(KeyCode.Joystick1Button3, ((KeyCode[,])p.Static("Title_ButtonCtrl", "padconf"))[0, 0]);
        Assert.Contains(p.Lines, l => l.StartsWith("300 dump Story ") && l.EndsWith("sprite=story_0"));
        Assert.Contains(p.Lines, l => l.StartsWith("1500 dump Story ") && l.EndsWith("sprite=story_3"));
        int title = p.Frame("scene title");
        Assert.InRange(title, 240 + 4 * 301, 1600);
        // The sound manager is carried over: O_Title goes on without a restart, and there is one of it.
        Assert.Single(p.Lines, l => l.Contains("BGM O_Title"));
        Assert.Single(p.Lines, l => l.StartsWith("1600 dump SoundManager"));
    }

    [Fact]
    public void Intro_KeyDuringTheFadeInIsIgnoredAKeyAfterItSkips()
    {
        Play early = Play.Run("245 Space\n", "--frames", "400");
        Assert.Equal(-1, early.Frame("scene title"));
        Play p = Play.RunWithPrefs("1P_Key_0\t119\nBGMVolume\t2\nSEVolume\t7\n", "300 Space\n", "--frames", "400");
        Assert.Equal(346, p.Frame("scene title"));
        Assert.Equal(241, p.Frame("BGM O_Title 0.1"));
        Assert.Equal(KeyCode.W, ((KeyCode[,])p.Static("Title_ButtonCtrl", "keyconf"))[0, 0]);
        Assert.Equal(7, p.Static("Title_ButtonCtrl", "sevol"));
    }

    [Fact]
    public void Title_SetsItsTextsAndTheLinkClickOnlyReportsTheAddress()
    {
        Play p = Play.Run("300 Space\n400 click 360 10\n", "--frames", "410", "--dump", "410");
        p.NoErrors();
        Assert.Equal(400, p.Frame("URL https://privacy.example/unity/privacy"));
        Assert.False(p.Has("SE Sy_Decision_A"));
        Assert.Contains(p.Lines, l => l.Contains("dump Title_Parent/Click") && l.Contains("画面をクリックだ！"));
        Assert.Contains(p.Lines, l => l.Contains("dump Title_Parent/Copyright") && l.Contains("(C) Example Studio 2024-"));
    }

    [Fact]
    public void DebugStart_CopiesTheFieldsAndLoadsTheScene()
    {
        Play p = Play.Run(null, "--scene", "debug", "--frames", "3", "--set", "debugSelect=Staff", "--set", "actionStage=5",
            "--set", "actionLap=Extra", "--set", "lZanki=7", "--set", "lKey=W,S,A,D,J,K,L,Space");
        Assert.Equal(1, p.Frame("scene staff"));
        Assert.Equal(4, p.Static("Game_WarpJudge", "stage"));
        Assert.Equal("Extra", p.Static("Game_WarpJudge", "lap").ToString());
        Assert.Equal(7, ((int[])p.Static("Game_WarpJudge", "plzanki"))[0]);
        Assert.Equal(KeyCode.Space, ((KeyCode[,])p.Static("Title_ButtonCtrl", "keyconf"))[0, 7]);

        Play title = Play.Run(null, "--scene", "debug", "--frames", "3", "--set", "debugSelect=Title");
        Assert.Equal(1, title.Frame("scene intro"));
    }

    [Fact]
    public void SavedData_TheVolumesSavedInOneRunAreThereInTheNext()
    {
        // Title → Option → 音量調整: music down one, effects up one, Back saves.
        string keys = "300 Space\n360 Return\n370 UpArrow\n380 Return\n390 DownArrow\n400 Return\n410 LeftArrow\n420 DownArrow\n430 RightArrow\n440 Escape\n";
        Play p = Play.Run(keys, "--frames", "450");
        Assert.True(p.Has("PlayerPrefs.Save"));
        Play next = p.Again("300 Space\n", "--frames", "350");
        Assert.Equal(1, next.Frame("BGM O_TJ_ralvedor 0.45"));
        Assert.Equal(241, next.Frame("BGM O_Title 0.45"));
        Assert.Equal(11, next.Static("Title_ButtonCtrl", "sevol"));
    }
}
