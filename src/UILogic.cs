/*
 * Static entry points for UI actions, each returning an int result code, usually 1 for done and 0
 * for refused or failed. The static constructor runs on first use of the class, finds the "SDK"
 * object and hooks its ad and purchase callbacks to private handlers, so later SDK events come
 * back here. Purchases and ads work in two steps: PurchaseItem and WatchAd store pending state in
 * static fields, and the callbacks read it when the SDK reports success or dismissal. Coin and
 * role changes act on GameRoot.instance.testData and are saved with DataProcess.SaveData.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Purchasing;

public class UILogic {

    public static SDKMethodCallBack sdkCallback;
    public static Purchaser sdkPurcher;

    private static string testEditorUrl = "http://www.studio.example/";
    private static string neverMeetGooglePlayUrl = "market://details?id=com.example.game";
    private static string neverMeetAppStoreUrl = "itms-apps://itunes.apple.com/WebObjects/MZStore.woa/wa/viewContentsUserReviews?id=APP_STORE_ID&onlyLatestVersion=true&pageNumber=0&sortOrdering=1&type=Purple+Software";
    private static bool soundEnableBool = true;

    /// <summary>
    /// Holds the coin amount of the latest PurchaseItem request. All four success handlers add this
    /// same value, so the amount comes from the caller, not from which product tier succeeded.
    /// </summary>
    private static int purchaseCoinNum = 0;
    /// <summary>
    /// Holds the reward the next ad dismissal grants. WatchAd sets it and WatchAdCompeletely reads
    /// it without resetting it, so it stays until the next WatchAd call.
    /// </summary>
    private static WatchAdConsequence watchAdConsequence = WatchAdConsequence.None;

    static UILogic(){
        // GameObject.Find returns null when no active object named "SDK" exists, and the
        // GetComponent call then throws inside the type initializer. That object must therefore be
        // active before UILogic is first used.
        sdkCallback = GameObject.Find("SDK").GetComponent<SDKMethodCallBack>();
        sdkPurcher = GameObject.Find("SDK").GetComponent<Purchaser>();
        sdkCallback.AdContentShow += WatchAdBegin;
        sdkCallback.AdContentDismiss += WatchAdCompeletely;
        sdkCallback.BuyConsumable_2Succeed += PurchaseItemOne;
        sdkCallback.BuyConsumable_5Succeed += PurchaseItemTwo;
        sdkCallback.BuyConsumable_10Succeed += PurchaseItemThree;
        sdkCallback.BuyConsumable_30Succeed += PurchaseItemFour;
    }

    public static void SelectRole(){
        Debug.Log("选择当前角色");
    }

    public static int ResumeGame(){
        GameRoot.instance.curState.OnReturn();
        return 1;
    }

    public static int StartNewGame(){
        // Maps, the main role, roleOff and fog are torn down before the state switch. roleOff and
        // fog are destroyed only when roleMain exists.
        MapMgr.ClearMaps();
        if(GameRoot.instance.roleMain != null){
            GameObject.Destroy(GameRoot.instance.roleMain.gameObject);
            GameObject.Destroy(GameRoot.instance.roleOff.gameObject);
            GameObject.Destroy(GameRoot.instance.fog.gameObject);
        }

        GameRoot.instance.curState.OnSwitch(GameStatus.Running);
        // curPanel is read only after OnSwitch and must then hold a RunningPanelCpnt, or
        // ResetLabel is called on null.
        Transform runningPanel = UIMgr.curPanel.transform;
        runningPanel.GetComponent<RunningPanelCpnt>().ResetLabel();
        return 1;
    }

    public static int PauseGame(){
        GameRoot.instance.GamePause();
        return 1;
    }

    public static int BackToHomeMenu(){
        MapMgr.ClearMaps();
        if(GameRoot.instance.roleMain != null){
            GameObject.Destroy(GameRoot.instance.roleMain.gameObject);
            GameObject.Destroy(GameRoot.instance.roleOff.gameObject);
            GameObject.Destroy(GameRoot.instance.fog.gameObject);
        }
        GameRoot.instance.GameMenu();
        return 1;
    }

    public static int OpenRate(){
        // Opens the store page for GameRoot's platform. windows and any other value open nothing,
        // yet the method still returns 1.
        switch (GameRoot.instance.platform)
        {
            case PlatForm.editor:
                Application.OpenURL(testEditorUrl);
                break;
            case PlatForm.windows:
                break;
            case PlatForm.iphone:
                Application.OpenURL(neverMeetAppStoreUrl);
                break;
            case PlatForm.android:
                Application.OpenURL(neverMeetGooglePlayUrl);
                break;
            default:
                break;
        }
        return 1;
    }

    public static int OpenFacebook(){
        return 0;
    }

    public static int PurchaseItem(PurchaseItem item, int coinNum = 0){
        if(Application.isEditor){
            Debug.Log("购买金币");
        }

        // Each of the four items maps to one consumable product, and the coin amount is stored
        // only for these. Any other item returns 0 and leaves purchaseCoinNum unchanged. For
        // example, PurchaseItem(Two, 500) followed by a BuyConsumable_5Succeed callback adds 500
        // coins.
        switch (item)
        {
            case global::PurchaseItem.One:
                sdkPurcher.BuyConsumable_2();
                purchaseCoinNum = coinNum;
                return 1;
            case global::PurchaseItem.Two:
                sdkPurcher.BuyConsumable_5();
                purchaseCoinNum = coinNum;
                return 1;
            case global::PurchaseItem.Three:
                sdkPurcher.BuyConsumable_10();
                purchaseCoinNum = coinNum;
                return 1;
            case global::PurchaseItem.Four:
                sdkPurcher.BuyConsumable_30();
                purchaseCoinNum = coinNum;
                return 1;
            default:
                break;
        }
        return 0;
    }

    private static void PurchaseItemOne(){
        GameRoot.instance.testData.coinNum += purchaseCoinNum;
    }

    private static void PurchaseItemTwo(){
        GameRoot.instance.testData.coinNum += purchaseCoinNum;
    }

    private static void PurchaseItemThree(){
        GameRoot.instance.testData.coinNum += purchaseCoinNum;
    }

    private static void PurchaseItemFour(){
        GameRoot.instance.testData.coinNum += purchaseCoinNum;
    }

    public static int OpenBillboard(){
        Debug.Log("打开排行榜");
        return 1;
    }

    public static int WatchAd(WatchAdConsequence consequence)
    {
        if(Application.isEditor){
            Debug.Log("观看广告");
        }
        // The consequence is stored before the ad starts because the dismissal callback reads it
        // later. The method returns 1 only when StartAdBuy reports true.
        watchAdConsequence = consequence;

        bool isPlaySuccessed = SDKInsertMethod.Instance.StartAdBuy();

        if (isPlaySuccessed)
        {
            return 1;
        }
        return 0;
    }

    static void WatchAdBegin(){
        // A timeScale of 0 stops time-scaled movement and animation while the ad is shown.
        // WatchAdCompeletely sets it back to 1.
        Time.timeScale = 0.0f;
        AudioMgr.Mute();
    }

    static void WatchAdCompeletely(){
        Time.timeScale = 1.0f;
        AudioMgr.UnMute();
        switch (watchAdConsequence)
        {
            case  WatchAdConsequence.None:
                break;
            case WatchAdConsequence.Revive:
                // Revive reactivates both roles and starts the camera's revive move, then
                // ResumeGame returns the current state through OnReturn.
                Revive();
                ResumeGame();
                break;
            case WatchAdConsequence.Coin:
                // The coin reward adds watchAdEarnGoldCount and saves at once.
                GameRoot.instance.testData.coinNum += GameRoot.instance.testData.watchAdEarnGoldCount;
                DataProcess.SaveData();
                break;
            default:
                break;
        }
    }

    public static int NoAd(){
        if(!GameRoot.instance.testData.purchaseAD){
            // This runs only while the no-ad item is not yet owned. It looks up the Purchaser on
            // "Canvas", not the one found on "SDK" in the static constructor.
            GameObject.Find("Canvas").GetComponent<Purchaser>().BuyNonConsumable();
            return 1;
        }
        return 0;
    }

    public static int IAP(){
        GameObject.Find("Canvas").GetComponent<Purchaser>().RestorePurchases();
        return 1;
    }

    public static int SoundSwitch(bool soundEnable){
        AudioMgr.SwitchSound(soundEnable);
        // Returns AudioMgr's state after the switch rather than the requested value: 1 for on, 0
        // for off.
        if(AudioMgr.isSoundOn)
            return 1;
        return 0;
    }

    /// <summary>
    /// 购买角色
    /// </summary>
    /// <returns><c>1</c>, if role was purchased, <c>0</c> if not purchased.</returns>
    /// <param name="role">Role info.</param>
    public static int PurchaseRole(RoleData role){
        // A price equal to the balance is allowed. For example, price 300 with 500 coins leaves
        // 200, unlocks the role and saves.
        if(role.price <= GameRoot.instance.testData.coinNum){
            GameRoot.instance.testData.coinNum -= role.price;
            role.enabled = 1;
            DataProcess.SaveData();
            return 1;
        }
        return 0;
    }

    /// <summary>
    /// 选择角色
    /// </summary>
    public static int SelectRole(RoleData role){
        if(role.enabled == 1){
            // Selecting a role that is already active returns 1 without saving. Otherwise every
            // role in roleList is cleared first, so the chosen role is the only active entry when
            // it belongs to that list.
            if(role.active == 0){
                for(int i= 0 ; i< GameRoot.instance.roleList.Count ; i++){
                    GameRoot.instance.roleList[i].active = 0;
                }
                role.active = 1;
                DataProcess.SaveData();
            }
            return 1;
        }
        else{
            Debug.Log("该角色未购买");
        }
        return 0;
    }

    public static int SwitchLanguage(SystemLanguage language)
    {
        // Chinese is stored and loaded as ChineseSimplified. Each registered text is then
        // refreshed by looking up its key in multiLangTextDict and the text in multiLangDict, and
        // a missing key throws.
        if(language == SystemLanguage.Chinese)
        {
            language = SystemLanguage.ChineseSimplified;
        }
        GameRoot.instance.testData.language = (int)language;
        UIMgr.multiLangDict = DataProcess.LoadMultiLang(language);
        for (int i = 0; i < UIMgr.textList.Count; i++)
        {
            UIMgr.textList[i].text = UIMgr.multiLangDict[UIMgr.multiLangTextDict[UIMgr.textList[i]]];
        }
        DataProcess.SaveData();
        // Returns the stored language as its int value.
        return GameRoot.instance.testData.language;
    }

    /// <summary>
    /// 复活
    /// </summary>
    public static int Revive () {
        GameRoot.instance.roleMain.gameObject.SetActive(true);
        GameRoot.instance.roleOff.gameObject.SetActive(true);
        GameRoot.instance.mainCamera.BeginReviveMove();
        return 1;
    }

    /// <summary>
    /// 游戏结算
    /// </summary>
    /// <returns><c>1</c>, if game was ended, <c>0</c> if not end.</returns>
    public static int EndGame () {
        GameRoot.instance.GameOver();
        return 1;
    }

    /// <summary>
    /// 购买复活
    /// </summary>
    /// <returns><c>1</c>, if revive was purchased, <c>0</c> if not purchased.</returns>
    public static int PurchaseRevive () {
        // Only coins are deducted here; this method does not call Revive.
        if(GameRoot.instance.testData.reviveRequestCoin <= GameRoot.instance.testData.coinNum){
            GameRoot.instance.testData.coinNum -= GameRoot.instance.testData.reviveRequestCoin;
            DataProcess.SaveData();
            return 1;
        }
        else
            Debug.Log("金币不够");
        return 0;
    }
}
