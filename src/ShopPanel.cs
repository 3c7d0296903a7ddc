/*
 * Runs the shop screen, where the player buys coin packs or watches an ad for coins, and shows ad
 * availability and the coin count. Init hooks each pack button to UILogic with the count from its
 * ButtonCoinPurchase, subscribes log-only handlers to the SDK's ad and purchase events, and fills
 * the button labels from the product table. Each time the panel is enabled it rechecks the network
 * and ad readiness, flashes a notice for two seconds if either check fails, and reloads the
 * labels. Update copies the coin total to the screen every frame.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 商店界面
/// </summary>
public class ShopPanel : Panel
{
    public Text textCoin; //数值内容：广告购买基础金额
    public Button btnBack; //返回按钮
    public Button btnPurchaseAd; //广告购买按钮
    public Button btnPurchaseItemOne; //商品1
    public Button btnPurchaseItemTwo; //商品2
    public Button btnPurchaseItemThree; //商品3
    public Button btnPurchaseItemFour; //商品4
    public Image adsAvailable;//广告可用
    public Image adsNotAvailable;//广告不可用
    [SerializeField]
    private GameObject InvalidTip;
    /// <summary>
    /// Keyed 1 to 4 for the four packs. Element 2 of each entry is the label shown on its button,
    /// so those keys and that index must exist or the lookups throw.
    /// </summary>
    Dictionary<int, string[]> productDict;  //商品ID字典

    protected override void InitMenu()
    {
        base.InitMenu();

        //返回按钮添加监听方法
        btnBack.onClick.AddListener(() => 
        {
            lastPanel.gameObject.SetActive(true);
            gameObject.SetActive(false);
        });

        //广告购买添加监听方法
        btnPurchaseAd.onClick.AddListener(PurchaseAd);

        //商品购买添加监听方法
        btnPurchaseItemOne.onClick.AddListener(() => 
        {
            // The count is read at click time from the button's component, so changing it in the
            // scene changes what the pack passes.
            UILogic.PurchaseItem(PurchaseItem.One, btnPurchaseItemOne.GetComponent<ButtonCoinPurchase>().CoinPurchaseCount);
        });
        btnPurchaseItemTwo.onClick.AddListener(() =>
        {
            UILogic.PurchaseItem(PurchaseItem.Two, btnPurchaseItemTwo.GetComponent<ButtonCoinPurchase>().CoinPurchaseCount);
        });
        btnPurchaseItemThree.onClick.AddListener(() =>
        {
            UILogic.PurchaseItem(PurchaseItem.Three, btnPurchaseItemThree.GetComponent<ButtonCoinPurchase>().CoinPurchaseCount);
        });
        btnPurchaseItemFour.onClick.AddListener(() =>
        {
            UILogic.PurchaseItem(PurchaseItem.Four, btnPurchaseItemFour.GetComponent<ButtonCoinPurchase>().CoinPurchaseCount);
        });

        //广告观看成功添加监听事件
        UILogic.sdkCallback.AdContentDismiss += PurchaseAdSucceed;
        //金币购买成功添加监听事件
        UILogic.sdkCallback.BuyConsumable_2Succeed += PurchaseItemSucceed;
        // All four pack sizes share one success handler, which cannot tell which pack was bought.
        UILogic.sdkCallback.BuyConsumable_5Succeed += PurchaseItemSucceed;
        UILogic.sdkCallback.BuyConsumable_10Succeed += PurchaseItemSucceed;
        UILogic.sdkCallback.BuyConsumable_30Succeed += PurchaseItemSucceed;
        //金币购买失败添加监听事件
        UILogic.sdkCallback.BuyConsumable_false += PurchaseItemFail;

        // Labels are set here and again in OnEnable, so a change in the product table shows up the
        // next time the panel opens.
        productDict = UILogic.sdkPurcher.GetProduct();
        btnPurchaseItemOne.GetComponent<ButtonCoinPurchase>().textContent.text = productDict[1][2];
        btnPurchaseItemTwo.GetComponent<ButtonCoinPurchase>().textContent.text = productDict[2][2];
        btnPurchaseItemThree.GetComponent<ButtonCoinPurchase>().textContent.text = productDict[3][2];
        btnPurchaseItemFour.GetComponent<ButtonCoinPurchase>().textContent.text = productDict[4][2];
    }

    void OnEnable()
    {
        // DetectPurchaseEnable fails only when offline. DetectAdsEnable also fails when no ad is
        // ready and on platforms other than iOS and Android, so on those platforms the notice
        // appears at every opening.
        if (!DetectAdsEnable() || !DetectPurchaseEnable())
        {
            InvalidTip.SetActive(true);
            StartCoroutine(HideInvalidTip());
        }
        // The icons follow the same rules as DetectAdsEnable, except that on other platforms no
        // branch runs and the icons keep their last state.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            adsAvailable.gameObject.SetActive(false);
            adsNotAvailable.gameObject.SetActive(true);
        }
        else if(Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if (UnityAds.Instance.isADSReady())
            {
                adsAvailable.gameObject.SetActive(true);
                adsNotAvailable.gameObject.SetActive(false);
            }
            else
            {
                adsAvailable.gameObject.SetActive(false);
                adsNotAvailable.gameObject.SetActive(true);
            }
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            if (SDKInsertMethod.Instance.IsAdBuyEnabled())
            {
                adsAvailable.gameObject.SetActive(true);
                adsNotAvailable.gameObject.SetActive(false);
            }
            else
            {
                adsAvailable.gameObject.SetActive(false);
                adsNotAvailable.gameObject.SetActive(true);
            }
        }
        productDict = UILogic.sdkPurcher.GetProduct();
        btnPurchaseItemOne.GetComponent<ButtonCoinPurchase>().textContent.text = productDict[1][2];
        btnPurchaseItemTwo.GetComponent<ButtonCoinPurchase>().textContent.text = productDict[2][2];
        btnPurchaseItemThree.GetComponent<ButtonCoinPurchase>().textContent.text = productDict[3][2];
        btnPurchaseItemFour.GetComponent<ButtonCoinPurchase>().textContent.text = productDict[4][2];
    }

    /// <summary>
    /// Runs as a coroutine on this panel, so disabling the panel within the two seconds stops it
    /// and the notice stays on.
    /// </summary>
    IEnumerator HideInvalidTip()
    {
        yield return new WaitForSeconds(2);
        InvalidTip.SetActive(false);
    }

    /// <summary>
    /// 检测广告是否可用
    /// </summary>
    bool DetectAdsEnable()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            return false;
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if (UnityAds.Instance.isADSReady())
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            if (SDKInsertMethod.Instance.IsAdBuyEnabled())
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// 检测商品是否可用
    /// </summary>
    bool DetectPurchaseEnable()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// 返回
    /// </summary>
    void Back()
    {
        lastPanel.gameObject.SetActive(true);
        gameObject.SetActive(false);
    }


    /// <summary>
    /// 内容广告
    /// </summary>
    void PurchaseAd()
    {
        // Only a result of 0 is handled here. Completion is reported later through the
        // AdContentDismiss handler, which only logs.
        var result = UILogic.WatchAd(WatchAdConsequence.Coin);
        if (result == 0)
        {
            Debug.Log("广告观看失败");
        }
    }

    /// <summary>
    /// 广告购买成功（金币广告）
    /// </summary>
    private void PurchaseAdSucceed()
    {
        Debug.Log("广告观看完毕");
    }

    /// <summary>
    /// 金币购买成功
    /// </summary>
    private void PurchaseItemSucceed()
    {
        Debug.Log("金币购买成功");
    }

    /// <summary>
    /// 金币购买失败
    /// </summary>
    void PurchaseItemFail()
    {
        Debug.Log("金币购买失败");
    }

    /// <summary>
    /// 显示文本信息
    /// </summary>

    void Update()
    {
        // Refreshed every frame, so any change to the coin total shows without this panel being
        // told.
        textCoin.text = GameRoot.instance.testData.coinNum.ToString();
    }
}
