/*
 * Game-over panel that wires its buttons to UILogic, UIMgr and SDK calls once through InitMenu,
 * then refreshes its displays each time it is enabled. OnEnable reads the score, best score and ad
 * reward from GameRoot data, and decides between the watch-ad button and the invalid-ads tip from
 * network reachability and then the platform's ad source. Buttons that open another panel pass
 * this panel to UIMgr and deactivate it, so OnEnable runs again whenever it is reactivated. Update
 * rewrites the coin count every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class OverPanelCpnt : Panel
{
    public Text textBest;//最高分
    public Button btnReturn;//重试
    public Button btnGoldPurchase;//购买金币
    public Button btnWatchAd;//看广告
    [SerializeField]
    GameObject AdsInvalidTip;//广告失效提示

    public Button btnBillboard;//排行榜
    public Button btnSetting;//设置
    [SerializeField]
    Button btnInstructive;//游戏说明

    [SerializeField]
    Image tipRedPoint;
    public Text totalScore;//总得分
    public Text textCoin;//金币数
    public Text watchAdEarnGoldCount;//看广告获得的金币数
    public Text txtBestScore;//最高得分

    public Animator animLackOfCoin;

    [SerializeField]
    Animator earnCoinEffect;

    public bool btnNoAdsSwitch = true;

    protected override void InitMenu()
    {
        base.InitMenu();
        if (btnReturn)
        {
            btnReturn.onClick.AddListener(RestartGame);
        }
        if (btnGoldPurchase)
        {
            btnGoldPurchase.onClick.AddListener(PurchaseGold);
        }
        if (btnWatchAd)
        {
            btnWatchAd.onClick.AddListener(WatchAd);
        }
        if (btnBillboard)
        {
            btnBillboard.onClick.AddListener(OpenLeaderboardPage);
            // The login callback is subscribed only when the leaderboard button exists, because
            // the login prompt is only requested from OpenLeaderboardPage.
            SDKMethodCallBack.Instance.UserLoginResult += UserLogin;
        }
        if (btnSetting)
        {
            btnSetting.onClick.AddListener(OpenSettingPanel);
        }
        if (btnInstructive)
        {
            btnInstructive.onClick.AddListener(OpenInstructivePanel);
        }
    }
    private void OnEnable()
    {
        if (tipRedPoint)
        {
            // The red point stays visible until the instructions panel has been opened once, which
            // sets tipClickedBool in OpenInstructivePanel.
            tipRedPoint.gameObject.SetActive(!GameRoot.instance.testData.tipClickedBool);
        }
        if (totalScore)
        {
            totalScore.text = GameRoot.instance.AccountScore().ToString();
        }
        if (watchAdEarnGoldCount)
        {
            watchAdEarnGoldCount.text = GameRoot.instance.testData.watchAdEarnGoldCount.ToString();
        }
        if (txtBestScore)
        {
            // textBest's own text serves as the label prefix; for example, "Best" and a topScore
            // of 120 give "Best 120".
            txtBestScore.text = textBest.text + " " + GameRoot.instance.testData.topScore;
        }
        if (animLackOfCoin)
        {
            // Playing at normalized time 1 jumps the coin-shortage animation to its end, so the
            // panel opens on its final frame instead of running it.
            animLackOfCoin.Play("coinsNotEnough", 0, 1);
        }
        // No network hides the ad button on every platform; otherwise iOS asks UnityAds and
        // Android asks the SDK, and any other platform leaves both objects as they were.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            btnWatchAd.gameObject.SetActive(false);
            AdsInvalidTip.SetActive(true);
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if (UnityAds.Instance.isADSReady())
            {
                btnWatchAd.gameObject.SetActive(true);
                AdsInvalidTip.SetActive(false);
            }
            else
            {
                btnWatchAd.gameObject.SetActive(false);
                AdsInvalidTip.SetActive(true);
            }
        }
        else if(Application.platform == RuntimePlatform.Android)
        {
            if (SDKInsertMethod.Instance.IsAdBuyEnabled())
            {
                btnWatchAd.gameObject.SetActive(true);
                AdsInvalidTip.SetActive(false);
            }
            else
            {
                btnWatchAd.gameObject.SetActive(false);
                AdsInvalidTip.SetActive(true);
            }
        }
    }
    void WatchAd()
    {
        // Code 1 means the coin reward was granted, so the sound and coin effect play; code 0 only
        // logs, and other codes do nothing.
        int resultCode = UILogic.WatchAd(WatchAdConsequence.Coin);
        if (resultCode == 1)
        {
            //看广告第一个奖励，金币
            Debug.Log("广告观看完毕");
            AudioMgr.PlaySFX(AudioCategory.watchAdSFX);
            earnCoinEffect.Play("earnCoins", 0, 0f);
        }
        else if (resultCode == 0)
        {
            Debug.Log("广告观看失败");
        }
    }
    void HomeMenu()
    {
        UILogic.BackToHomeMenu();
    }
    void OpenLeaderboardPage()
    {
        // Code 1 asks for a login; the leaderboard is then opened by UserLogin when a successful
        // login result arrives.
        int resultCode = UILogic.OpenBillboard();
        if(resultCode == 1)
        {
            SDKInsertMethod.Instance.ShowLogin();
        }
    }


    void UserLogin(bool LoginResult)
    {
        if(LoginResult)
        {
            UIMgr.ShowLeaderboardPanel(this);
            gameObject.SetActive(false);
        }
    }
    void OpenRatePage()
    {
        UILogic.OpenRate();
    }
    void RestartGame()
    {
        UILogic.StartNewGame();
    }
    void PurchaseGold()
    {
        UIMgr.ShowShopPanel(this);
        gameObject.SetActive(false);
    }
    void Update()
    {
        textCoin.text = GameRoot.instance.testData.coinNum.ToString();
    }
    void OpenSettingPanel()
    {
        UIMgr.ShowSettingPanel(this);
        gameObject.SetActive(false);
    }
    void OpenInstructivePanel()
    {
        if(!GameRoot.instance.testData.tipClickedBool)
        {
            // The flag is saved only on the first opening, so later openings skip the save and the
            // red point stays hidden on every later OnEnable.
            GameRoot.instance.testData.tipClickedBool = true;
            DataProcess.SaveData();
        }
        UIMgr.ShowInstructivePanel(this);
        gameObject.SetActive(false);
    }
}
