/*
 * Plays the example as a separate process through Play.Run, with typed commands, and checks what
 * its show commands printed. Play.Shows splits the output at each "\nframe ", so shows[1] is the
 * first show. Play.At allows 12 units of slack on role positions. Each run gets a fresh data
 * folder unless one is passed in; the perfect-turn test reuses one folder so that the tutorial is
 * done before its second run.
 */
using System.Text.RegularExpressions;
using Xunit;

/// <summary>The run, played in the example from the menu's start button (the initial map's layout is in Resources/Level/Scene/initial.txt).</summary>
public class RunTests
{
    /// <summary>
    /// The prefix of every run here: wait, press the menu's start button, then wait again before
    /// sending any input.
    /// </summary>
    const string Start = "wait 4s\nclick BtnStart\nwait 30\n";

    [Fact]
    public void RunShowsRolesMapsAndClimbs()
    {
        // Seed 1 fixes the random choice of green maps.
        string[] shows = Play.Shows(Play.Run(Start + "show\nwait 8s\nshow\nquit\n", "--seed 1"));
        Assert.Contains("state: RunningState", shows[1]);
        Play.At(shows[1], "CatWhite", -505, -359);
        Play.At(shows[1], "CatBlack", 505, -359);
        // The first show has three maps at -512, 512 and 1536; after 8 s a fourth has been stacked
        // at 2560.
        Assert.Matches(@"maps: initial@-512, green_\d@512, green_\d@1536\n", shows[1]);
        Assert.Matches(@"maps: initial@-512, green_\d@512, green_\d@1536, green_\d@2560\n", shows[2]);
        Assert.True(Play.Number(shows[2], "camera y") > Play.Number(shows[1], "camera y") + 400);
        Assert.True(Play.Number(shows[2], "meters") > Play.Number(shows[1], "meters"));
        // The two leading spaces are part of the searched label, so Number matches only a "Score"
        // line with that indent.
        Assert.True(Play.Number(shows[2], "  Score") > Play.Number(shows[1], "  Score"));
    }

    [Fact]
    public void KeysMoveBothRolesMirroredUntilAWall()
    {
        // Key A at the start is refused (white stays at -505, with the blocked sound). W then
        // climbs both roles from -359 to -52, and D moves them mirrored to -300 and 300.
        string[] shows = Play.Shows(Play.Run(Start + "key A\nwait 30\nshow\nkey W\nwait 1s\nshow\nkey D\nwait 1s\nshow\nquit\n"));
        Play.At(shows[1], "CatWhite", -505, -359);
        Assert.Contains("sound: blocked", shows[1]);
        Play.At(shows[2], "CatWhite", -505, -52);
        Play.At(shows[2], "CatBlack", 505, -52);
        Play.At(shows[3], "CatWhite", -300, -52);
        Play.At(shows[3], "CatBlack", 300, -52);
    }

    [Fact]
    public void SwipesMoveAndATapSwapsOnAndroid()
    {
        // With --android, a swipe up climbs like W, and a tap swaps places, so white ends at 505
        // and black at -505.
        string[] shows = Play.Shows(Play.Run(Start + "swipe up\nwait 1s\nshow\ntap\nwait 5\nshow\nquit\n", "--android"));
        Play.At(shows[1], "CatWhite", -505, -52);
        Play.At(shows[2], "CatWhite", 505, -52);
        Play.At(shows[2], "CatBlack", -505, -52);
        Assert.Contains("sound: swap", shows[2]);
    }

    [Fact]
    public void SwapHasACooldownAndWaitsWhilePaused()
    {
        // The first O swaps; the second, sent at once, does not. After 1 s and a pause by Escape,
        // O still does not swap, so the pause holds the cooldown.
        string[] shows = Play.Shows(Play.Run(Start + "key O\nshow\nkey O\nshow\nwait 1s\nkey Escape\nwait 5\nkey O\nshow\nquit\n"));
        Play.At(shows[1], "CatWhite", 505, -359);
        Assert.Contains("sound: swap", shows[1]);
        Play.At(shows[2], "CatWhite", 505, -359);
        Assert.Contains("state: PauseState", shows[3]);
        Play.At(shows[3], "CatWhite", 505, -359);
    }

    [Fact]
    public void PerfectTurnCountsACombo()
    {
        // Climb, start a move right and hold W during it. On fresh data this counts no combo;
        // after the tutorial has been played on the same data folder, the same input shows
        // "Perfect Move" and counts 2 combos.
        const string turn = Start + "key W\nwait 1s\nkey D\nhold W\nwait 50\nshow\nwait 2s\nrelease W\nshow\nquit\n";
        string[] shows = Play.Shows(Play.Run(turn));
        Assert.Contains("combos: 0", shows[2]);
        Assert.DoesNotContain("Perfect Move", shows[1]);
        string data = Play.NewDataFolder();
        Play.Run(Play.Tutorial, "--release --android", data);
        shows = Play.Shows(Play.Run(turn, "", data));
        Assert.Contains("Label: Perfect Move", shows[1]);
        Assert.Contains("sound: perfect", shows[1]);
        Assert.Contains("combos: 2", shows[2]);
    }

    [Fact]
    public void PowerColourChangesModeMusicAndMaps()
    {
        // Seed 3. After one perfect turn the mode is still Green; the next move changes it, and
        // key T adds a second change.
        string[] shows = Play.Shows(Play.Run(Start + "key W\nwait 1s\nkey D\nhold W\nwait 3s\nrelease W\nshow\nkey D\nwait 10\nshow\nkey T\nshow\nquit\n", "--seed 3"));
        Assert.Contains("mode: Green", shows[1]);
        Assert.Contains("music: green", shows[1]);
        string mode = Regex.Match(shows[2], @"mode: (\w+)").Groups[1].Value;
        Assert.NotEqual("Green", mode);
        Assert.Contains("music: " + mode.ToLowerInvariant(), shows[2]);
        Assert.Contains("mode changes: 1", shows[2]);
        Assert.Contains("Label: Mode Change", shows[2]);
        // The change applies to the next stacked map: the one at 1536 takes the new mode's name
        // prefix.
        Assert.Matches(@"maps: initial@-512, green_\d@512, " + mode.ToLowerInvariant() + @"_\d@1536", shows[2]);
        Assert.Contains("mode changes: 2", shows[3]);
    }

    [Fact]
    public void CoinKeyDoorAndBlocksOfTheInitialMap()
    {
        // Climbing takes the coins up to 6 and opens a door with the one key, leaving 0. The
        // sideways move hits an instant block, and the step down ends at (-300, -257) with 9
        // coins.
        string[] shows = Play.Shows(Play.Run(Start + "key W\nwait 1s\nshow\nkey D\nwait 2s\nshow\nkey S\nwait 2s\nshow\nquit\n"));
        Assert.Contains("coins: 6", shows[1]);
        Assert.Contains("sound: door", shows[1]);
        Assert.Contains("keys 0", shows[1]);
        Assert.Contains("sound: instant", shows[2]);
        Play.At(shows[3], "CatWhite", -300, -257);
        Assert.Contains("coins: 9", shows[3]);

        // A second run goes down and then right: white ends at (-300, -461) and black stays at
        // 505, so only white moved sideways, and there are 3 coins.
        shows = Play.Shows(Play.Run(Start + "key S\nwait 1s\nkey D\nwait 1s\nshow\nquit\n"));
        Play.At(shows[1], "CatWhite", -300, -461);
        Play.At(shows[1], "CatBlack", 505, -461);
        Assert.Contains("coins: 3", shows[1]);
    }

    [Fact]
    public void VortexCarriesARoleAndTheFlowerLightOpensItsWalls()
    {
        // Runs in --test mode, whose second map is the test level holding the vortex and the
        // flower wall.
        string output = Play.Run(Start + "key W\nwait 1s\nkey D\nwait 1s\nkey W\nwait 3s\nshow\nkey D\nwait 3s\nshow\nkey W\nwait 2s\nshow\nquit\n", "--test");
        string[] shows = Play.Shows(output);
        Assert.Contains("sound: vortex", shows[1]);
        Play.At(shows[1], "CatWhite", -710, 870);
        Play.At(shows[1], "CatBlack", 300, 870);
        Assert.Contains("sound: flowerwall", shows[2]);
        Play.At(shows[3], "CatWhite", -300, 1572, "RoleVerticalMove");
    }

    [Fact]
    public void FallingBehindTheCameraOpensTheRevivePanel()
    {
        // With no input, the roles fall behind the climbing camera: running after 10 s, revive
        // state with its panel after 20 s.
        string[] shows = Play.Shows(Play.Run(Start + "wait 10s\nshow\nwait 10s\nshow\nquit\n"));
        Assert.Contains("state: RunningState", shows[1]);
        Assert.Contains("state: ReviveState", shows[2]);
        Assert.Contains("shown: RevivePanel", shows[2]);
        Assert.Contains("role CatWhite: at", shows[2]);
        Assert.Contains("hidden", shows[2]);
    }
}
