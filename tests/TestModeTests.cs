using Xunit;

/// <summary>Job 20: in the Test develop mode the run's second map is the first level of Level/Test.</summary>
public class TestModeTests
{
    [Fact]
    public void RunStartsWithTheTestLevelAboveTheInitialMap()
    {
        string output = Play.Run("wait 4s\nclick BtnStart\nwait 1s\nshow\nquit\n", "--test");
        Assert.Contains("state: RunningState", output);
        // ResLoad.LoadMap names a map by path.Substring(12): "Level/Test/test_1" gives "est_1".
        Assert.Contains("maps: initial@-512, est_1@512, green_", output);
        Assert.DoesNotContain("[Exception]", output);
    }
}
