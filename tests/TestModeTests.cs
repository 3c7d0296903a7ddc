using Xunit;

/// <summary>In the Test develop mode the run's second map is the first level of Level/Test.</summary>
public class TestModeTests
{
    [Fact]
    public void RunStartsWithTheTestLevelAboveTheInitialMap()
    {
        string output = Play.Run("wait 4s\nclick BtnStart\nwait 1s\nshow\nquit\n", "--test");
        Assert.Contains("state: RunningState", output);
        Assert.Contains("maps: initial@-512, test_1@512, green_", output);
        Assert.DoesNotContain("[Exception]", output);
    }
}
