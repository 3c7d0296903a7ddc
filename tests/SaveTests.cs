/*
 * Checks the save in two ways. SaveTests plays two processes on one data folder: the first earns
 * coins and a best score, buys a role and switches the language, and the second boots and checks
 * those came back. SaveLineTests calls DataProcess directly on World.Root's testData. It
 * overwrites each field, saves, zeroes the fields, loads and compares, and then restores the
 * snapshot in finally, because testData is shared with later in-process tests.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>The save file (persistentDataPath/log) written by DataProcess.SaveData and read
/// back by DataProcess.LoadData at the next boot.</summary>
public class SaveTests
{
    [Fact]
    public void CoinsBestScoreRoleAndLanguageSurviveARestart()
    {
        string data = Play.NewDataFolder();
        // Watches the ad twice, drags the role list 300 units to the left, buys the role shown,
        // then switches the language in settings and shows.
        string first = Play.Run("wait 4s\nclick BtnStart\nwait 30\nkey W\nwait 3s\nkey Escape\nwait 5\nclick BtnHome\nwait 30\n"
            + "click BtnWatchAd\nwait 1s\nclick BtnWatchAd\nwait 1s\ndrag RoleContainer -300\nwait 1s\nclick BtnRolePurchase\nwait 1s\n"
            + "click BtnSetting\nwait 5\nclick BtnLanguage\nwait 5\nclick BtnSettingBack\nwait 5\nshow\nquit\n", "", data);
        Assert.Contains("RoleName: 熊猫", first);
        string[] s = Play.Shows(first);
        int coins = Play.Number(s[1], "coins"), best = Play.Number(s[1], "best");
        Assert.True(coins > 0 && best > 0, s[1]);

        // The first show comes before start, so coins and best can only come from the loaded save.
        string next = Play.Run("wait 4s\nshow\nclick BtnStart\nwait 5\nshow\nquit\n", "", data);
        s = Play.Shows(next);
        Assert.Equal(coins, Play.Number(s[1], "coins"));
        Assert.Equal(best, Play.Number(s[1], "best"));
        Assert.Contains("IDS_START: 开始", s[1]);
        Assert.Contains("role PandaWhite", s[2]);
    }
}

/// <summary>The save file's lines, called in the test process.</summary>
[Collection("In-process game")]
public class SaveLineTests
{
    /// <summary>Every field SaveData writes (topMeter and the no-ads flag are on no screen) comes
    /// back through LoadData, each line encrypted; SaveData keeps the higher of meters and topMeter.</summary>
    [Fact]
    public void SaveDataLinesAreEncryptedAndLoadDataReadsEveryFieldBack()
    {
        GameRoot root = World.Root;
        GameDataBase d = root.testData;
        // roleList is empty unless an earlier test loaded it; index 0 is the cat and index 1 the
        // panda.
        if (root.roleList.Count == 0) DataProcess.LoadRoleCsv();
        RoleData cat = root.roleList[0], panda = root.roleList[1];
        var saved = (d.topScore, d.topMeter, d.coinNum, d.playedNum, d.purchaseAD, d.language, d.tipClickedBool, d.meters, d.totalScore,
            cat.enabled, cat.active, panda.enabled, panda.active);
        try
        {
            // meters (57) is above topMeter (40), so SaveData writes 57 and LoadData brings
            // topMeter back as 57.
            d.topScore = 4321; d.totalScore = 1200; d.topMeter = 40; d.meters = 57; d.coinNum = 1006; d.playedNum = 12;
            d.purchaseAD = true; d.language = (int)SystemLanguage.ChineseSimplified; d.tipClickedBool = true;
            cat.enabled = 1; cat.active = 0; panda.enabled = 1; panda.active = 1;
            DataProcess.SaveData();
            // Each line must consist wholly of 16-digit uppercase hex groups.
            Assert.All(File.ReadAllLines(Application.persistentDataPath + "/log"), line => Assert.Matches("^([0-9A-F]{16})+$", line));

            // Every checked field is zeroed or inverted, so only LoadData can give back the saved
            // values; meters and totalScore are left as they are and not checked.
            d.topScore = d.topMeter = d.coinNum = d.playedNum = d.language = 0;
            d.purchaseAD = d.tipClickedBool = false;
            cat.enabled = panda.enabled = 0; cat.active = 1; panda.active = 0;
            DataProcess.LoadData();
            Assert.Equal(new object[] { 4321, 57, 1006, 12, true, (int)SystemLanguage.ChineseSimplified, true },
                new object[] { d.topScore, d.topMeter, d.coinNum, d.playedNum, d.purchaseAD, d.language, d.tipClickedBool });
            // The role flags are compared as ints, after a cast.
            Assert.Equal(new[] { 1, 0, 1, 1 }, new[] { cat.enabled, cat.active, panda.enabled, panda.active }.Select(b => (int)b));

            // The tutorial's save of the play count keeps the rest of the save.
            d.playedNum = 13;
            // SaveLearningData writes the new play count of 13; the coins zeroed afterwards still
            // load as 1006.
            DataProcess.SaveLearningData();
            d.coinNum = d.playedNum = 0;
            DataProcess.LoadData();
            Assert.Equal(new[] { 1006, 13 }, new[] { d.coinNum, d.playedNum });
        }
        finally
        {
            (d.topScore, d.topMeter, d.coinNum, d.playedNum, d.purchaseAD, d.language, d.tipClickedBool, d.meters, d.totalScore,
                cat.enabled, cat.active, panda.enabled, panda.active) = saved;
        }
    }
}
