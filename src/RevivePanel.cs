/*
 * Revive offer with four choices: paying coins, watching an ad, opening the shop, or closing to
 * end the game. OnEnable repeats the network and platform check that chooses between the ad button
 * and the invalid-ads tip, and recomputes the displayed score. Update keeps the coin count
 * current.
 */
using UnityEngine;
using UnityEngine.UI;

public class RevivePanel : Panel
{
    [SerializeField]
    Button btnPurchaseRevive;//金币购买
    [SerializeField]
    Button btnAdsRevive;//免费复活
    [SerializeField]
    Button btnClose;
    [SerializeField]
    Text txtCoin;
    [SerializeField]
    Animator animLackOfCoin;
    [SerializeField]
    Button btnOpenShop;
    [SerializeField]
    GameObject AdsInvalidTip;//广告失效提示
    [SerializeField]
    Text txtScore;
    protected override void InitMenu()
    {
        base.InitMenu();
        // These four buttons are used without null checks, so all of them must be assigned in the
        // Inspector.
        btnPurchaseRevive.onClick.AddListener(PurchaseRevive);
        btnAdsRevive.onClick.AddListener(AdsRevive);
        btnClose.onClick.AddListener(ClosePanelGameOver);
        // The shop button hands this panel to UIMgr and hides it, so OnEnable runs again and
        // refreshes the ad state whenever the panel is reactivated.
        btnOpenShop.onClick.AddListener(delegate
        {
            UIMgr.ShowShopPanel(this);
            gameObject.SetActive(false);
        });
    }
    private void OnEnable()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            btnAdsRevive.gameObject.SetActive(false);
            AdsInvalidTip.SetActive(true);
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if (UnityAds.Instance.isADSReady())
            {
                btnAdsRevive.gameObject.SetActive(true);
                AdsInvalidTip.SetActive(false);
            }
            else
            {
                btnAdsRevive.gameObject.SetActive(false);
                AdsInvalidTip.SetActive(true);
            }
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            if (SDKInsertMethod.Instance.IsAdBuyEnabled())
            {
                btnAdsRevive.gameObject.SetActive(true);
                AdsInvalidTip.SetActive(false);
            }
            else
            {
                btnAdsRevive.gameObject.SetActive(false);
                AdsInvalidTip.SetActive(true);
            }
        }

        if (txtScore)
        {
            // Score is combo hits (saved plus current combo) times the combo multiplier, plus mode
            // changes times their multiplier, plus meters times the meter multiplier; for example,
            // (8+2)*10 + 3*50 + 200*1 = 450.
            txtScore.text = 
            (
                (
                GameRoot.instance.testData.totalComboHit + GameRoot.instance.comboNum
                ) * GameRoot.instance.testData.comboMultipleNum
                +
                GameRoot.instance.testData.changeModeNum * GameRoot.instance.testData.changeModeMultipleNum
                +
                GameRoot.instance.testData.meters * GameRoot.instance.testData.meterMultipleNum
            ).ToString();
        }
    }
    private void Update()
    {
        txtCoin.text = GameRoot.instance.testData.coinNum.ToString();
    }
    void PurchaseRevive()
    {
        // Code 1 revives the player and resumes the run; code 0 means too few coins and replays
        // the shortage animation from its start.
        int resultCode = UILogic.PurchaseRevive();
        if (resultCode == 1)
        {
            //让玩家复活
            UILogic.Revive();
            UILogic.ResumeGame();
        }
        else if (resultCode == 0)
        {
            Debug.Log("金币不够，购买复活失败");
            animLackOfCoin.Play("coinsNotEnough", 0, 0f);
        }
    }

    void AdsRevive()
    {
        // The result is only logged here, and any code other than 1 counts as a failure.
        int resultCode = UILogic.WatchAd(WatchAdConsequence.Revive);
        if (resultCode == 1)
        {
            Debug.Log("观看广告成功");
        }
        else
        {
            Debug.Log("观看广告失败");
        }
    }

    void ClosePanelGameOver()
    {
        //结束游戏
        UILogic.EndGame();
    }
}
