/*
 * Calls the rules behind the panels directly inside the test process, on the shared GameRoot and
 * its test data. The tests cover score accounting, the no-ads purchase, role and revive buying,
 * the leaderboard fill, language switching, coin packs, sound and table loading. Each test saves
 * the globals it changes (data fields, Debug.output, SDK handlers, Resources.root) and restores
 * them in finally, because every test in the collection shares one World. Panels come from prefabs
 * through Open and are destroyed with a frame step at the end. Log text is captured by swapping
 * Debug.output for a StringWriter.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

/// <summary>The rules the panels rest on, called in the test process.</summary>
[Collection("In-process game")]
public class PanelRuleTests
{
    /// <summary>
    /// Returns the live data object of the shared root, so every change a test makes to it must be
    /// undone in finally.
    /// </summary>
    static GameDataBase Data()
    {
        return World.Root.testData;
    }

    /// <summary>
    /// Instantiates the prefab under the root with worldPositionStays false, so it keeps its local
    /// layout. The panel then goes through one frame before the test reads it.
    /// </summary>
    static GameObject Open(string prefab)
    {
        GameObject panel = Object.Instantiate(Resources.Load<GameObject>("Prefab/UI/Panel/" + prefab));
        panel.transform.SetParent(World.Root.transform, false);
        World.Frames(1);
        return panel;
    }

    /// <summary>
    /// If the path is missing, Find returns null, so the test fails with a null reference right at
    /// the lookup.
    /// </summary>
    static string Text(Transform t, string path) { return t.Find(path).GetComponent<Text>().text; }

    static string[] Row(Transform row) { return new[] { Text(row, "Rank"), Text(row, "PlayerName"), Text(row, "Score") }; }

    [Fact]
    public void ScoreWeighsMetersCombosAndModeChangesAndOnlyANewBestIsKeptAndPosted()
    {
        GameDataBase d = Data();
        // Keeps the five fields to put back in finally, and the score already posted for board
        // 123, if there is one.
        var saved = new[] { d.meters, d.totalComboHit, d.changeModeNum, d.topScore, d.totalScore };
        int posted;
        bool hadPost = AndroidActivity.bestScores.TryGetValue("123", out posted);
        TextWriter output = Debug.output;
        var log = new StringWriter();
        Debug.output = log;
        try
        {
            d.topScore = 2000;
            d.meters = 57; d.totalComboHit = 3; d.changeModeNum = 2;
            // Worked case: 57 meters give 570, 3 combo hits give 1200 and 2 mode changes give 600,
            // making 2370. That beats the best of 2000, so it becomes both totalScore and topScore
            // and is posted to board 123.
            Assert.Equal(570 + 1200 + 600, GameRoot.instance.AccountScore());
            Assert.Equal(2370, d.totalScore);
            Assert.Equal(2370, d.topScore);
            Assert.Contains("[SDK] PutLBoard 123, 2370", log.ToString());

            // Clears the captured log so the next check sees only the second scoring.
            log.GetStringBuilder().Clear();
            d.meters = 10; d.totalComboHit = 0; d.changeModeNum = 0;
            // 10 meters alone give 100, which is below the best of 2370, so topScore stays and
            // nothing is posted.
            Assert.Equal(100, GameRoot.instance.AccountScore());
            Assert.Equal(2370, d.topScore);
            Assert.DoesNotContain("PutLBoard", log.ToString());
        }
        finally
        {
            Debug.output = output;
            d.meters = saved[0]; d.totalComboHit = saved[1]; d.changeModeNum = saved[2]; d.topScore = saved[3]; d.totalScore = saved[4];
            // Puts back the earlier posted score, or removes the entry this test created.
            if (hadPost) AndroidActivity.bestScores["123"] = posted; else AndroidActivity.bestScores.Remove("123");
        }
    }

    [Fact]
    public void NoAdsBoughtPaidIsSavedAndASecondClickShowsTheTipInsteadOfBuyingAgain()
    {
        GameDataBase d = Data();
        bool purchaseAD = d.purchaseAD;
        GameObject panel = Open("MenuPanel");
        try
        {
            MenuPanelCpnt menu = panel.GetComponent<MenuPanelCpnt>();
            d.purchaseAD = false;
            // Saves purchaseAD as false first, so LoadData can only read true later if the
            // purchase itself saved it.
            DataProcess.SaveData();
            // Only this first click gets a paid answer. The flag is set back to unpaid at once, so
            // the second click cannot succeed through another paid answer.
            StandInStore.AnswerPaid = true;
            Assert.True(menu.btnNoAds.Click());
            StandInStore.AnswerPaid = false;
            Assert.True(d.purchaseAD);
            Assert.False(menu.adsPurchasedTip.activeSelf);
            // Clears the flag in memory and reloads it; reading true back proves the paid state
            // reached the saved data.
            d.purchaseAD = false;
            DataProcess.LoadData();
            Assert.True(d.purchaseAD);

            // With purchaseAD already true, the click shows the tip and keeps the flag set.
            Assert.True(menu.btnNoAds.Click());
            Assert.True(menu.adsPurchasedTip.activeSelf);
            Assert.True(d.purchaseAD);
        }
        finally
        {
            StandInStore.AnswerPaid = false;
            d.purchaseAD = purchaseAD;
            Object.Destroy(panel);
            World.Frames(1);
        }
    }

    [Fact]
    public void RoleIsBoughtOnlyWithEnoughCoinsAndOnlyAnOwnedRoleBecomesTheOneActive()
    {
        GameDataBase d = Data();
        List<RoleData> roles = GameRoot.instance.roleList;
        // The role list can still be empty in this process. In that case the test loads the table
        // and clears it again afterwards; otherwise it restores each role's enabled and active
        // flags.
        bool loaded = roles.Count == 0;
        if (loaded) DataProcess.LoadRoleCsv();
        var saved = roles.Select(r => new[] { r.enabled, r.active }).ToList();
        int coins = d.coinNum;
        try
        {
            // Needs at least one free role and one priced role in the table; First throws
            // otherwise.
            RoleData free = roles.First(r => r.price == 0), locked = roles.First(r => r.price > 0);
            // Starts from a known state in which only the free role is owned and active.
            foreach (RoleData r in roles) { r.enabled = 0; r.active = 0; }
            free.enabled = 1; free.active = 1;

            // One coin short: PurchaseRole returns 0 and changes neither the coins nor ownership.
            // SelectRole then refuses the unowned role, and the free role stays active.
            d.coinNum = locked.price - 1;
            Assert.Equal(0, UILogic.PurchaseRole(locked));
            Assert.Equal(locked.price - 1, d.coinNum);
            Assert.Equal(0, locked.enabled);
            Assert.Equal(0, UILogic.SelectRole(locked));
            Assert.Equal(0, locked.active);
            Assert.Equal(1, free.active);

            // At the exact price the purchase spends every coin. Selecting the role it now owns
            // makes it the only active role.
            d.coinNum = locked.price;
            Assert.Equal(1, UILogic.PurchaseRole(locked));
            Assert.Equal(0, d.coinNum);
            Assert.Equal(1, locked.enabled);
            Assert.Equal(1, UILogic.SelectRole(locked));
            Assert.Equal(1, locked.active);
            Assert.Equal(new[] { locked }, roles.Where(r => r.active == 1));
        }
        finally
        {
            d.coinNum = coins;
            if (loaded) roles.Clear();
            else for (int i = 0; i < roles.Count; i++) { roles[i].enabled = saved[i][0]; roles[i].active = saved[i][1]; }
        }
    }

    [Fact]
    public void ReviveIsBoughtOnlyWithEnoughCoins()
    {
        GameDataBase d = Data();
        int coins = d.coinNum;
        try
        {
            // Tests the boundary from both sides: one coin below reviveRequestCoin is refused and
            // keeps the coins, while the exact amount succeeds and leaves zero.
            d.coinNum = d.reviveRequestCoin - 1;
            Assert.Equal(0, UILogic.PurchaseRevive());
            Assert.Equal(d.reviveRequestCoin - 1, d.coinNum);

            d.coinNum = d.reviveRequestCoin;
            Assert.Equal(1, UILogic.PurchaseRevive());
            Assert.Equal(0, d.coinNum);
        }
        finally { d.coinNum = coins; }
    }

    /// <summary>
    /// Builds a board answer in the SDK's JSON shape. myValue is the player's own entry, and
    /// otherValues lists the other names ranked from 1, with scores 1000, 900, 800 and so on,
    /// falling by 100.
    /// </summary>
    static string Board(string me, int rank, int score, params string[] others)
    {
        string Entry(string name, int n, int s) =>
            "{\"location\":\"FR\",\"appid\":\"123\",\"bid\":\"123\",\"displayName\":\"" + name + "\",\"numId\":" + n + ",\"score\":" + s + ",\"unid\":" + n + "}";
        return "{\"myValue\":" + Entry(me, rank, score) + ",\"otherValues\":["
            + string.Join(",", others.Select((name, i) => Entry(name, i + 1, 1000 - 100 * i))) + "]}";
    }

    [Fact]
    public void LeaderboardShowsMyRankTheTopThreeAndOneRowPerFurtherEntryAndAShorterAnswerReplacesThem()
    {
        Data();
        TextWriter output = Debug.output;
        var log = new StringWriter();
        Debug.output = log;
        GameObject panel = Open("LeaderboardPanel");
        Transform t = panel.transform;
        // Entries after the third become rows under this scroll content.
        Transform content = t.Find("4To50/Scroll View/Viewport/Content");
        GameObject sdk = World.Sdk.gameObject;
        try
        {
            // Sends the answer by method name to the SDK object; the frame step lets the panel
            // handle it.
            sdk.SendMessage("GetQueryForBoardWorldResult", Board("Me", 9, 420, "Ann", "Bob", "Cid", "Dee", "Eve", "Fay", "Gus"));
            World.Frames(1);
            Assert.Equal(new[] { "9.", "Me", "420" }, Row(t.Find("myRank")));
            Assert.Equal(new[] { "1.", "Ann", "1000" }, Row(t.Find("1st")));
            Assert.Equal(new[] { "2.", "Bob", "900" }, Row(t.Find("2nd")));
            Assert.Equal(new[] { "3.", "Cid", "800" }, Row(t.Find("3rd")));
            // Seven other entries: the first three fill 1st to 3rd, and the remaining four become
            // rows ranked 4 to 7 with scores 700, 600, 500 and 400.
            Assert.Equal(4, content.childCount);
            string[] names = { "Dee", "Eve", "Fay", "Gus" };
            for (int i = 0; i < 4; i++)
                Assert.Equal(new[] { (i + 4) + ".", names[i], (1000 - 100 * (i + 3)).ToString() }, Row(content.GetChild(i)));
            // Rows for the 4th..6th entries fit the original 270; the 7th adds one deltaHeight.
            Assert.Equal(270 + 90, content.GetComponent<RectTransform>().sizeDelta.y);

            // A shorter answer with four others must leave a single row instead of keeping the
            // four old ones, and the content height returns to 270.
            sdk.SendMessage("GetQueryForBoardWorldResult", Board("Zed", 12, 50, "Hal", "Ivy", "Jon", "Kim"));
            World.Frames(1);
            Assert.Equal(new[] { "12.", "Zed", "50" }, Row(t.Find("myRank")));
            Assert.Equal("Hal", Text(t, "1st/PlayerName"));
            Assert.Equal("Jon", Text(t, "3rd/PlayerName"));
            Assert.Equal(1, content.childCount);
            Assert.Equal(new[] { "4.", "Kim", "700" }, Row(content.GetChild(0)));
            Assert.Equal(270, content.GetComponent<RectTransform>().sizeDelta.y);
            Assert.DoesNotContain("[Exception]", log.ToString());
        }
        finally
        {
            Debug.output = output;
            // The panel never unsubscribes; detach it so later board answers don't reach the destroyed panel.
            var fill = panel.GetComponent<LeaderboardDataFill>();
            MethodInfo M(string name) => typeof(LeaderboardDataFill).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic);
            SDKMethodCallBack.Instance.QueryForBoardWorldResult -= (SDKMethodCallBack.QueryForBoardWorldHandler)M("QueryForBoardWorld").CreateDelegate(typeof(SDKMethodCallBack.QueryForBoardWorldHandler), fill);
            SDKMethodCallBack.Instance.QueryForBoardLocationResult -= (SDKMethodCallBack.QueryForBoardLocationHandler)M("QueryForBoardLocation").CreateDelegate(typeof(SDKMethodCallBack.QueryForBoardLocationHandler), fill);
            SDKMethodCallBack.Instance.QueryForBoardFriendsResult -= (SDKMethodCallBack.QueryForBoardFriendsHandler)M("QueryForBoardFriends").CreateDelegate(typeof(SDKMethodCallBack.QueryForBoardFriendsHandler), fill);
            Object.Destroy(panel);
            World.Frames(1);
        }
    }

    [Fact]
    public void LanguageSwitchRelabelsEveryRegisteredTextAndStoresChineseAsSimplified()
    {
        GameDataBase d = Data();
        int language = d.language;
        // Starts from English, so the new panel's first frame fills in English text.
        UILogic.SwitchLanguage(SystemLanguage.English);
        GameObject panel = new GameObject("LangPanel");
        panel.transform.SetParent(World.Root.transform, false);
        Text Child(string name)
        {
            GameObject go = new GameObject(name);
            go.transform.SetParent(panel.transform, false);
            Text text = go.AddComponent<Text>();
            text.text = "unset";
            return text;
        }
        // Two children are named by text ids and one is not. Only the id-named ones are
        // relabelled, so Plain keeps "unset".
        Text perfect = Child("IDS_PERFECTMOVE"), mode = Child("IDS_CHANGEMODE"), plain = Child("Plain");
        panel.AddComponent<Panel>();
        try
        {
            World.Frames(1);
            Assert.Equal("Perfect Move", perfect.text);
            Assert.Equal("Mode Change", mode.text);

            // Asking for Chinese stores and returns ChineseSimplified.
            Assert.Equal((int)SystemLanguage.ChineseSimplified, UILogic.SwitchLanguage(SystemLanguage.Chinese));
            Assert.Equal((int)SystemLanguage.ChineseSimplified, d.language);
            Assert.Equal("完美移动", perfect.text);
            Assert.Equal("模式切换", mode.text);

            UILogic.SwitchLanguage(SystemLanguage.French);
            Assert.Equal("Mouvement parfait", perfect.text);
            Assert.Equal("Changement de mode", mode.text);
            Assert.Equal("unset", plain.text);
        }
        finally
        {
            // The texts sit in static UIMgr collections. Left there, later language switches would
            // still reach these destroyed texts.
            foreach (Text text in new[] { perfect, mode })
            {
                UIMgr.textList.Remove(text);
                UIMgr.multiLangTextDict.Remove(text);
            }
            UILogic.SwitchLanguage((SystemLanguage)language);
            Object.Destroy(panel);
            World.Frames(1);
        }
    }

    [Fact]
    public void PaidPackCreditsItsCoinsAndAnUnpaidAnswerCreditsNothing()
    {
        GameDataBase d = Data();
        int coins = d.coinNum;
        // Sets the fourth pack's price to 30 so its label can be checked as $30; the old price is
        // restored in finally.
        float price = UILogic.sdkPurcher.product_04Value;
        UILogic.sdkPurcher.product_04Value = 30;
        int refused = 0;
        // Counts the refusals the SDK callback reports; the handler is removed in finally.
        SDKMethodCallBack.BuyConsumable_falseHandler onRefused = () => refused++;
        UILogic.sdkCallback.BuyConsumable_false += onRefused;
        TextWriter output = Debug.output;
        var log = new StringWriter();
        Debug.output = log;
        GameObject panel = Open("ShopPanel");
        try
        {
            ShopPanel shop = panel.GetComponent<ShopPanel>();
            Assert.Equal("$30", shop.btnPurchaseItemFour.GetComponent<ButtonCoinPurchase>().textContent.text);

            d.coinNum = 5;
            AndroidActivity.AnswerPaid = true;
            int expected = 5;
            // Starting from 5 coins, each paid pack adds its own CoinPurchaseCount to the running
            // total. Two frames let the answer reach the coin count.
            foreach (Button pack in new[] { shop.btnPurchaseItemOne, shop.btnPurchaseItemTwo, shop.btnPurchaseItemThree, shop.btnPurchaseItemFour })
            {
                Assert.True(pack.Click());
                World.Frames(2);
                expected += pack.GetComponent<ButtonCoinPurchase>().CoinPurchaseCount;
                Assert.Equal(expected, d.coinNum);
            }
            Assert.Equal(expected.ToString(), shop.textCoin.text);

            // An unpaid answer leaves the coins unchanged and raises the refusal event exactly
            // once.
            AndroidActivity.AnswerPaid = false;
            Assert.True(shop.btnPurchaseItemTwo.Click());
            World.Frames(2);
            Assert.Equal(expected, d.coinNum);
            Assert.Equal(1, refused);
            Assert.DoesNotContain("[Exception]", log.ToString());
        }
        finally
        {
            AndroidActivity.AnswerPaid = false;
            Debug.output = output;
            UILogic.sdkCallback.BuyConsumable_false -= onRefused;
            UILogic.sdkPurcher.product_04Value = price;
            d.coinNum = coins;
            Object.Destroy(panel);
            World.Frames(1);
        }
    }

    /// <summary>Music asked for while the sound is off starts when the sound is turned back on.</summary>
    [Fact]
    public void SoundTurnedOnPlaysTheMusicAskedForWhileItWasOff()
    {
        Data();
        try
        {
            // Menu music is playing before the sound goes off. Asking for failure music while the
            // sound is off keeps the menu clip as the last one looped, and turning the sound on
            // starts the failure clip.
            AudioMgr.PlayMenuBGM();
            AudioMgr.SwitchSound(false);
            AudioMgr.PlayFailurBGM();
            Assert.Same(AudioMgr.GetAudioClip(AudioCategory.menuBGM), AudioSource.lastLooped);
            AudioMgr.SwitchSound(true);
            Assert.Same(AudioMgr.GetAudioClip(AudioCategory.failurBGM), AudioSource.lastLooped);
        }
        finally { AudioMgr.SwitchSound(true); }
    }

    /// <summary>The role and text tables as a spreadsheet saves them: each may end with a line
    /// break, and a quoted text keeps its commas.</summary>
    [Fact]
    public void TablesMayEndWithALineBreakAndQuotedTextsKeepTheirCommas()
    {
        Data();
        List<RoleData> roles = GameRoot.instance.roleList;
        var saved = roles.ToList();
        string root = Resources.root;
        // Points resource loading at a fresh folder that holds only the two tables written below.
        Resources.root = Play.NewDataFolder();
        Directory.CreateDirectory(Path.Combine(Resources.root, "CSV"));
        // The role table uses CRLF line ends and ends with a line break, which must not produce a
        // third role.
        File.WriteAllText(Path.Combine(Resources.root, "CSV", "Role.csv"), "id,name,usable,price\r\n1,Cat,1,0\r\n2,Panda,1,800\r\n");
        // Quoted cells contain commas, and they must stay whole instead of being split into extra
        // columns.
        File.WriteAllText(Path.Combine(Resources.root, "CSV", "Multilanguage.csv"),
            "IDS,FR,EN\nIDS_A,\"Bonjour, le monde\",\"Hello, world, again\"\nIDS_B,Oui,Yes\n");
        try
        {
            roles.Clear();
            DataProcess.LoadRoleCsv();
            Assert.Equal(new[] { "Cat", "Panda" }, roles.Select(r => r.name));
            Dictionary<string, string> texts = DataProcess.LoadMultiLang(SystemLanguage.English);
            Assert.Contains("Hello, world, again", texts["IDS_A"]);
            Assert.Equal("Yes", texts["IDS_B"]);
        }
        finally
        {
            // Restores the root folder and the original role objects.
            Resources.root = root;
            roles.Clear();
            roles.AddRange(saved);
        }
    }
}
