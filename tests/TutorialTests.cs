using System.Text.RegularExpressions;
using Xunit;

/// <summary>The first play in Release mode (Android) teaches the game in six steps, played
/// through the tutorial maps (Resources/Level/Scene/tutorial_*.txt), and later starts skip it.</summary>
public class TutorialTests
{
    [Fact]
    public void FirstReleasePlayTeachesSixStepsThenLaterStartsSkipIt()
    {
        string data = Play.NewDataFolder();
        string output = Play.Run("wait 4s\nclick BtnStart\nwait 30\nshow\nwait 30\nshow\nwait 5s\nswipe down\nwait 30\nshow\n"
            + "swipe up\nwait 1.5s\nshow\nswipe right\nwait 2s\nshow\nswipe up\nwait 2.5s\nshow\ntap\nwait 1.5s\nshow\nwait 3s\nshow\nquit\n",
            "--release --android", data);
        string[] s = Play.Shows(output);
        // 1: camera stopped, the text only after 0.7 s.
        Assert.Contains("state: ToturialOneState", s[1]);
        Assert.DoesNotContain("IntroTextThree", s[1]);
        Assert.Contains("IntroTextThree: Two of you climb as one", s[2]);
        // 2: swipe up; the step's wall under the start refuses a swipe down.
        Assert.Contains("state: ToturialTwoState", s[3]);
        Assert.Contains("IntroTextThree: Swipe up to climb", s[3]);
        Assert.Contains("sound: blocked", s[3]);
        Play.At(s[3], "CatWhite", -505, -359);
        Assert.Contains("state: ToturialThreeState", s[4]);
        Play.At(s[4], "CatWhite", -505, -52);
        // 3: swipe right, and the step ends when the move stops.
        Assert.Contains("IntroTextThree: Swipe right to move sideways", s[4]);
        Assert.Contains("state: ToturialFourState", s[5]);
        Play.At(s[5], "CatWhite", -300, -52);
        Play.At(s[5], "CatBlack", 300, -52);
        // 4: climb until the black role passes y 695.
        Assert.Contains("IntroTextThree: Keep climbing", s[5]);
        Assert.Contains("shown: TouchDoorTrigger", s[5]);
        Assert.Contains("state: ToturialFiveState", s[6]);
        Play.At(s[6], "CatBlack", 300, 767);
        // 5: a tap swaps, the white role right of 0.
        Assert.Contains("IntroTextThree: Tap to swap places", s[6]);
        Assert.Contains("state: ToturialSixState", s[7]);
        Play.At(s[7], "CatWhite", 300, 767);
        // 6: the closing text, then the run goes on with the play counted.
        Assert.Contains("IntroTextThree: Well done! You are ready", s[7]);
        Assert.Contains("state: RunningState", s[8]);
        Assert.Contains("played: 1", s[8]);
        Assert.Contains("shown: RunningPanel", s[8]);
        Assert.True(int.Parse(Regex.Match(s[8], @"camera y: (\d+)").Groups[1].Value) > 0);

        // Quit right after the tutorial; the next start of the same data folder runs without it.
        string again = Play.Run("wait 4s\nclick BtnStart\nwait 1s\nshow\nquit\n", "--release --android", data);
        Assert.Contains("state: RunningState", again);
        Assert.Contains("played: 1", again);
        Assert.Matches(@"maps: initial@-512, green_\d@512, green_\d@1536\n", again);
        Assert.DoesNotContain("IntroTextThree", again);
    }
}
