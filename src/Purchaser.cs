/*
 * Runs in-app purchasing: Unity IAP handles the no-ads non-consumable, while coin packs are
 * started through SDKInsertMethod using their Google Play names. Start initializes Unity IAP once
 * per process, because the controller and the extension provider are static and shared by every
 * Purchaser. Results come back through the IStoreListener callbacks: ProcessPurchase sets
 * purchaseAD and saves for no-ads, and hands recognized consumable IDs to SDKMethodCallBack.
 * GetProduct supplies price labels built from inspector values.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Extension;
using System.Collections.Generic;

public class Purchaser : MonoBehaviour, IStoreListener
{
    /// <summary>
    /// Catalog IDs used by Unity IAP; each one is mapped to a store-specific name when it is
    /// registered in InitializePurchasing.
    /// </summary>
    private static string kProductIDNonConsumable = "NoAds";
    private static string kProductNameAppleNonConsumable = "NoAds";
    private static string kProductNameGooglePlayNonConsumable = "com.immersion.nevermeet.noads";

    private static string kProductIDConsumable_2 = "100";
    private static string kProductIDConsumable_5 = "500";
    private static string kProductIDConsumable_10 = "1000";
    private static string kProductIDConsumable_30 = "3000";
    private static string kProductNameGooglePlayNonConsumable_2 = "me.quavelor.nevermeet.200";
    private static string kProductNameGooglePlayNonConsumable_5 = "me.quavelor.nevermeet.500";
    private static string kProductNameGooglePlayNonConsumable_10 = "me.quavelor.nevermeet.1000";
    private static string kProductNameGooglePlayNonConsumable_30 = "me.quavelor.nevermeet.3000";
    /// <summary>
    /// These hold the same values as the consumable IDs above, so ProcessPurchase matches the
    /// products registered under those IDs.
    /// </summary>
    private static string kProductIDConsumable_2_Unity = "100";
    private static string kProductIDConsumable_5_Unity = "500";
    private static string kProductIDConsumable_10_Unity = "1000";
    private static string kProductIDConsumable_30_Unity = "3000";
    private static string kProductNameAppStoreConsumable_2_Unity = "com.nevermeet.1";
    private static string kProductNameAppStoreConsumable_5_Unity = "com.nevermeet.2";
    private static string kProductNameAppStoreConsumable_10_Unity = "com.nevermeet.3";
    private static string kProductNameAppStoreConsumable_30_Unity = "com.nevermeet.4";

    /// <summary>
    /// Static, so both outlive this component, and a second instance skips initialization.
    /// </summary>
    private static IStoreController m_StoreController;          // The Unity Purchasing system.
    private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.

    /// <summary>
    /// Prices shown by GetProduct, set in the inspector.
    /// </summary>
    public float product_01Value;
    public float product_02Value;
    public float product_03Value;
    public float product_04Value;

    private string s1, s2, s3;
    private string result;

    // Use this for initialization
    void Start()
    {
        // Until OnInitialized fires, the controller is still null, so another Start in that window
        // begins initialization again.
        if (m_StoreController == null)
        {
            InitializePurchasing();
        }
    }

    public void InitializePurchasing()
    {
        if (IsInitialized())
        {
            result = "fail";
            return;
        }

        // The standard module picks the store for the running platform.
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        // The no-ads product is mapped to both an Apple name and a Google Play name.
        builder.AddProduct(kProductIDNonConsumable, ProductType.NonConsumable, new IDs
        {
            { kProductNameAppleNonConsumable, AppleAppStore.Name },
            { kProductNameGooglePlayNonConsumable, GooglePlay.Name },
        });

        // Consumables are mapped only for Google Play; other stores fall back to the catalog ID
        // itself.
        builder.AddProduct(kProductIDConsumable_2, ProductType.Consumable, new IDs
        {
            { kProductNameGooglePlayNonConsumable_2, GooglePlay.Name },
        });
        
        builder.AddProduct(kProductIDConsumable_5, ProductType.Consumable, new IDs
        {
            { kProductNameGooglePlayNonConsumable_5, GooglePlay.Name },
        });
        
        builder.AddProduct(kProductIDConsumable_10, ProductType.Consumable, new IDs
        {
            { kProductNameGooglePlayNonConsumable_10, GooglePlay.Name },
        });
        
        builder.AddProduct(kProductIDConsumable_30, ProductType.Consumable, new IDs
        {
            { kProductNameGooglePlayNonConsumable_30, GooglePlay.Name },
        });
        
        // Returns before the store answers; the outcome arrives through OnInitialized or
        // OnInitializeFailed.
        UnityPurchasing.Initialize(this, builder);
    }

    private bool IsInitialized()
    {
        // Both values are set together in OnInitialized.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    public Dictionary<int,string[]> GetProduct()
    {
        Dictionary<int, string[]> dic = new Dictionary<int, string[]>();

        // Each entry is a three-slot array with only the last slot filled; product_01Value 0.99
        // maps key 1 to null, null, $0.99.
        dic.Add(1, new string[] { null, null, "$" + product_01Value });
        dic.Add(2, new string[] { null, null, "$" + product_02Value });
        dic.Add(3, new string[] { null, null, "$" + product_03Value });
        dic.Add(4, new string[] { null, null, "$" + product_04Value });

        return dic;
    }

    public void BuyConsumable()
    {

    }

    /// <summary>
    /// Only the no-ads product is bought through Unity IAP.
    /// </summary>
    public void BuyNonConsumable()
    {
        BuyProductID(kProductIDNonConsumable);
    }

    public void BuyConsumable_2()
    {
        // Coin packs bypass Unity IAP and go to the SDK pay flow with the Google Play product
        // name.
        SDKInsertMethod.Instance.StartPay(kProductNameGooglePlayNonConsumable_2);
    }

    public void BuyConsumable_5()
    {
        SDKInsertMethod.Instance.StartPay(kProductNameGooglePlayNonConsumable_5);
    }

    public void BuyConsumable_10()
    {
        SDKInsertMethod.Instance.StartPay(kProductNameGooglePlayNonConsumable_10);
    }

    public void BuyConsumable_30()
    {
        SDKInsertMethod.Instance.StartPay(kProductNameGooglePlayNonConsumable_30);
    }

    public void BuySubscription()
    {

    }

    void BuyProductID(string productId)
    {
        try
        {
            if (IsInitialized())
            {
                // WithID returns null for an ID that is not in the configured catalog, and the
                // next check handles that case.
                Product product = m_StoreController.products.WithID(productId);

                if (product != null && product.availableToPurchase)
                {
                    Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                    // The purchase completes asynchronously through ProcessPurchase or
                    // OnPurchaseFailed.
                    m_StoreController.InitiatePurchase(product);
                }
                else
                {
                    Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
                }
            }
            else
            {
                Debug.Log("BuyProductID FAIL. Not initialized.");
            }
        }
        catch (Exception e)
        {
            // Failures are only logged: no state changes, and the caller is not told.
            Debug.Log("BuyProductID: FAIL. Exception during purchase. " + e);
        }
    }


    public void RestorePurchases()
    {
        if (!IsInitialized())
        {
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

        // A restore is attempted only on iOS and macOS players, through the Apple extension.
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            Debug.Log("RestorePurchases started ...");

            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
            // The callback reports whether the restore request succeeded; restored items arrive
            // through ProcessPurchase.
            apple.RestoreTransactions((result) => {
                Debug.Log("RestorePurchases continuing: " + result +". If no further messages, no purchases available to restore.");
            });
        }
        else
        {
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        Debug.Log("OnInitialized: PASS");
        result = "OnInitialized: PASS";
        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;
    }


    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
        // A failed store setup clears the no-ads flag.
        GameRoot.instance.testData.purchaseAD = false;
        result = "OnInitializeFailed InitializationFailureReason:" + error;
    }
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        // Ordinal comparison, so IDs must match exactly, including case.
        if (String.Equals(args.purchasedProduct.definition.id, kProductIDNonConsumable, StringComparison.Ordinal))
        {
            GameRoot.instance.testData.purchaseAD = true;
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            // Saving here, before Complete is returned, stores the unlock before Unity IAP
            // finishes the transaction.
            DataProcess.SaveData();
            result = "ProcessPurchase: PASS. Product:";
        }
        else if (String.Equals(args.purchasedProduct.definition.id, kProductIDConsumable_2_Unity, StringComparison.Ordinal))
        {
            result = "ProcessPurchase: PASS. Product:";
            // Crediting the pack is left to the SDK callback, which is passed an empty string.
            SDKMethodCallBack.Instance.BuyConsumable_2SucceedCallback(String.Empty);
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
        }
        else if (String.Equals(args.purchasedProduct.definition.id, kProductIDConsumable_5_Unity, StringComparison.Ordinal))
        {
            result = "ProcessPurchase: PASS. Product:";
            SDKMethodCallBack.Instance.BuyConsumable_5SucceedCallback(String.Empty);
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
        }
        else if (String.Equals(args.purchasedProduct.definition.id, kProductIDConsumable_10_Unity, StringComparison.Ordinal))
        {
            result = "ProcessPurchase: PASS. Product:";
            SDKMethodCallBack.Instance.BuyConsumable_10SucceedCallback(String.Empty);
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
        }
        else if (String.Equals(args.purchasedProduct.definition.id, kProductIDConsumable_30_Unity, StringComparison.Ordinal))
        {
            result = "ProcessPurchase: PASS. Product:";
            SDKMethodCallBack.Instance.BuyConsumable_30SucceedCallback(String.Empty);
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
        }
        else
        {
            result = "ProcessPurchase: FAIL. Unrecognized product:";
            // An unrecognized product clears the no-ads flag.
            GameRoot.instance.testData.purchaseAD = false;
            Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
        }

        // Complete tells Unity IAP the purchase is fully handled, so it is finished and not
        // delivered again; every branch returns it, including unrecognized IDs.
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // Any failed purchase clears the no-ads flag, whichever product it was.
        GameRoot.instance.testData.purchaseAD = false;
        result = "OnPurchaseFailed: FAIL. Product: ";
        // Logs the store-specific ID rather than the catalog ID.
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }
}
