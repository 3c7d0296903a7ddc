/*
 * Plays whole runs through Play.Run scripts and checks the printed shows and the log for the
 * panels around a run. Start waits for the menu, clicks start and lets the run begin. Fall adds a
 * 20-second wait, after which these scripts expect the revive panel. Over pauses, goes home and
 * lands in the game-over state, and most later scripts build on it. Each test reads shows by
 * index, where index 1 is the first show in the script.
 */
using System.Text.RegularExpressions;
using Xunit;

/// <summary>The panels around a run, played from their buttons in the example.</summary>
public class PanelTests
{
    const string Start = "wait 4s\nclick BtnStart\nwait 30\n";
    const string Fall = "wait 20s\n";
    /// <summary>
    /// The pause test shows that going home from the pause menu ends in OverState, so Over gives
    /// each later script the over panel.
    /// </summary>
    const string Over = Start + "wait 1s\nkey Escape\nclick BtnHome\nwait 5\n";

    [Fact]
    public void ReviveByAdOrCoinsOrCloseIntoGameOver()
    {
        // First run: with too few coins the coin revive plays the not-enough sound, and the shop
        // opens from the revive panel. After the ad revive, the role is back running in its idle
        // pose.
        string[] shows = Play.Shows(Play.Run(Start + Fall + "click BtnReviveCoins\nwait 3\nshow\nclick BtnReviveShop\nwait 3\nshow\n"
            + "click BtnShopBack\nwait 3\nclick BtnReviveAd\nwait 5\nshow\nquit\n"));
        Assert.Contains("shown: RevivePanel", shows[1]);
        Assert.Contains("IDS_COINS_NOT_ENOUGH plays coinsNotEnough", shows[1]);
        Assert.Contains("shown: ShopPanel", shows[2]);
        Assert.Contains("state: RunningState", shows[3]);
        Assert.Matches(@"role CatWhite: at \(-?\d+, \d+\) RoleIdle", shows[3]);

        // Second run: closing revive leads to game over. An ad and a restart then give enough
        // coins for the coin revive, after which coins read 450.
        shows = Play.Shows(Play.Run(Start + Fall + "click BtnReviveClose\nwait 3\nshow\nclick BtnWatchAd\nwait 5\nclick BtnRestart\n" + Fall
            + "click BtnReviveCoins\nwait 5\nshow\nquit\n"));
        Assert.Contains("state: OverState", shows[1]);
        Assert.Contains("state: RunningState", shows[2]);
        Assert.Contains("coins: 450", shows[2]);
        Assert.DoesNotContain("hidden", shows[2]);
    }

    [Fact]
    public void PauseResumesRestartsOrGoesHome()
    {
        string[] shows = Play.Shows(Play.Run(Start + "wait 1s\nkey Escape\nwait 30\nshow\nclick BtnResume\nwait 1s\nshow\n"
            + "click BtnPause\nwait 3\nclick BtnPauseRestart\nwait 3\nshow\nkey Escape\nwait 3\nclick BtnHome\nwait 3\nshow\nquit\n"));
        // Reads the camera height from a show. After resuming, the run must have moved it up by
        // more than 40, and a restart brings it back below 20.
        int camera(string show) => int.Parse(Regex.Match(show, @"camera y: (\d+)").Groups[1].Value);
        Assert.Contains("state: PauseState", shows[1]);
        Assert.Contains("shown: PausePanel", shows[1]);
        Assert.Contains("state: RunningState", shows[2]);
        Assert.True(camera(shows[2]) > camera(shows[1]) + 40);
        Assert.Contains("state: RunningState", shows[3]);
        Assert.True(camera(shows[3]) < 20);
        Assert.Contains("state: OverState", shows[4]);
        Assert.Contains("shown: OverPanel", shows[4]);
    }

    [Fact]
    public void GameOverScoresAndOpensEveryPanel()
    {
        string output = Play.Run(Over + "show\nclick BtnWatchAd\nwait 5\nclick BtnHelp\nwait 3\nshow\nclick BtnHelpBack\nwait 3\nshow\n"
            + "click BtnSetting\nwait 3\nshow\nclick BtnSettingBack\nwait 3\nclick BtnShop\nwait 3\nshow\nclick BtnShopBack\nwait 3\n"
            + "click BtnRestart\nwait 3\nshow\nquit\n");
        string[] shows = Play.Shows(output);
        // The test expects no combo or mode-change points in this run, so both total and best are
        // meters times 10, and that score is posted.
        int meters = int.Parse(Regex.Match(shows[1], @"meters: (\d+)").Groups[1].Value);
        Assert.Contains("TotalScore: " + meters * 10, shows[1]);
        Assert.Contains("BestScore: Best " + meters * 10, shows[1]);
        Assert.Contains("[SDK] PutLBoard 123, " + meters * 10, output);
        // RedPoint appears on the over panel before the ad and help visits, and is gone when the
        // test comes back from help.
        Assert.Contains("images: Icon, RedPoint", shows[1]);
        Assert.Contains("shown: ItemPanel", shows[2]);
        Assert.Contains("coins: 500", shows[2]);
        Assert.Contains("shown: OverPanel", shows[3]);
        Assert.DoesNotContain("RedPoint", shows[3]);
        Assert.Contains("shown: SettingPanel", shows[4]);
        Assert.Contains("shown: ShopPanel", shows[5]);
        Assert.Contains("state: RunningState", shows[6]);
    }

    [Fact]
    public void RolePickerBuysAndSelectsALockedRole()
    {
        // Dragging the role strip reaches a locked role priced 800, which fails for lack of coins.
        // Two ads then pay for it, leaving 200 coins, and the restarted run uses the Panda roles.
        string[] shows = Play.Shows(Play.Run(Over + "drag RoleContainer -400\nwait 1s\nclick BtnRolePurchase\nwait 3\nshow\n"
            + "click BtnWatchAd\nwait 3\nclick BtnWatchAd\nwait 3\nclick BtnRolePurchase\nwait 3\nshow\nclick BtnRestart\nwait 3\nshow\nquit\n"));
        Assert.Contains("Price: 800", shows[1]);
        Assert.Contains("IDS_COINS_NOT_ENOUGH plays coinsNotEnough", shows[1]);
        Assert.Contains("coins: 200", shows[2]);
        Assert.Contains("RoleName: Panda", shows[2]);
        Assert.Contains("role PandaWhite: at", shows[3]);
        Assert.Contains("role PandaBlack: at", shows[3]);
    }

    [Fact]
    public void SettingsToggleSoundCycleLanguagesRateAndGoBack()
    {
        string output = Play.Run(Over + "click BtnSetting\nwait 3\nclick BtnSound\nclick BtnLanguage\nwait 3\nshow\nclick BtnLanguage\nwait 3\nshow\n"
            + "click BtnSettingRate\nclick BtnSettingBack\nwait 3\nshow\nquit\n");
        string[] shows = Play.Shows(output);
        Assert.Contains("(sound off)", shows[1]);
        // The language button cycles from Chinese to French. After going back, the over panel no
        // longer shows the English Restart label.
        Assert.Contains("IDS_SETTINGS: 设置", shows[1]);
        Assert.Contains("IDS_SETTINGS: Réglages", shows[2]);
        Assert.Contains("[OpenURL] http", output);
        Assert.Contains("shown: OverPanel", shows[3]);
        Assert.DoesNotContain("IDS_RESTART: Restart", shows[3]);
    }

    [Fact]
    public void ShopShowsPricesAnswersUnpaidAndPaysForAnAd()
    {
        // Pack 1 gets an unpaid answer, which the log's failure line shows, while the shop's ad
        // still pays, so coins read 500.
        string output = Play.Run(Over + "click BtnShop\nwait 3\nshow\nclick BtnPack1\nwait 3\nclick BtnShopWatchAd\nwait 5\nclick BtnShopBack\nwait 3\nshow\nquit\n");
        string[] shows = Play.Shows(output);
        Assert.Contains("Price: $0.99", shows[1]);
        Assert.Contains("Price: $19.99", shows[1]);
        Assert.Contains("[SDK] StartPay", output);
        Assert.Contains("金币购买失败", output);
        Assert.Contains("shown: OverPanel", shows[2]);
        Assert.Contains("coins: 500", shows[2]);
    }

    [Fact]
    public void LeaderboardSignsInAndFillsFromTheBoard()
    {
        string output = Play.Run(Over + "click BtnLeaderboard\nwait 5\nshow\nclick BtnWorld\nclick BtnCountry\nclick BtnFriends\nwait 3\n"
            + "click BtnLeaderboardBack\nwait 3\nshow\nquit\n");
        string[] shows = Play.Shows(output);
        int score = int.Parse(Regex.Match(output, @"PutLBoard 123, (\d+)").Groups[1].Value);
        // Sign-in must be logged before the panel shows. The panel then lists the local player at
        // rank 1 with the score that was posted.
        Assert.True(output.IndexOf("[SDK] ShowLogin") < output.IndexOf("shown: LeaderboardPanel"));
        Assert.Contains("Rank: 1.\n  PlayerName: Local Player\n  Score: " + score, shows[1]);
        Assert.Contains("[SDK] QueryForBoardWorld 123", output);
        Assert.Contains("[SDK] QueryForBoardFriends 123", output);
        Assert.Contains("shown: OverPanel", shows[2]);
    }
}
