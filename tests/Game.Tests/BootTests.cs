using Xunit;

public class BootTests
{
    [Fact]
    public void Logo_PlaysItsTuneFadesAndGoesToTheIntro()
    {
        Play p = Play.Run(null, "--frames", "245");
        p.NoErrors();
        Assert.Equal(1, p.Frame("BGM O_TJ_ralvedor 0.5"));
        Assert.Equal(240, p.Frame("scene intro"));
    }
}
