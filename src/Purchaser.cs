/*
 * Sets up Unity IAP with three consumable products and credits the shared catDollars balance when
 * a purchase completes. The controller and extension provider are static, so Start initializes the
 * store only while none exists. OnInitialized stores them, and IsInitialized requires both. The
 * Buy methods pass an ID to BuyProductID, which starts an asynchronous purchase; the store then
 * calls ProcessPurchase, which maps the ID to a fixed amount.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;


public class Purchaser : MonoBehaviour, IStoreListener
{
    /// <summary>
    /// Static so a later instance reuses an already initialized store instead of initializing
    /// again.
    /// </summary>
    private static IStoreController m_StoreController;          
    private static IExtensionProvider m_StoreExtensionProvider; 

    
    /// <summary>
    /// These IDs are registered with the store and matched exactly in ProcessPurchase; the amount
    /// credited is set in ProcessPurchase, not by these strings.
    /// </summary>
    public static string PRODUCT_10000CatDollars = "catdollar2000";

    public static string PRODUCT_30000CatDollars = "catdollar6500";

    public static string PRODUCT_75000CatDollars = "catdollar13000";


    private void Start()
    {
        if (m_StoreController == null)
        {
            InitializePurchasing();
        }
    }

    public void InitializePurchasing()
    {
        if (IsInitialized())
        {
            return;
        }
     
        // The products are registered as consumables so each can be bought again; Initialize later
        // answers through OnInitialized or OnInitializeFailed.
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        builder.AddProduct(PRODUCT_10000CatDollars, ProductType.Consumable);
        builder.AddProduct(PRODUCT_30000CatDollars, ProductType.Consumable);
        builder.AddProduct(PRODUCT_75000CatDollars, ProductType.Consumable);
       



        UnityPurchasing.Initialize(this, builder);
    }


    private bool IsInitialized()
    {
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }



    public void Buy10000CatDollar()
    {
        BuyProductID(PRODUCT_10000CatDollars);

    }

    public void Buy30000CatDollar()
    {
        BuyProductID(PRODUCT_30000CatDollars);

    }

    public void Buy75000CatDollar()
    {
        BuyProductID(PRODUCT_75000CatDollars);


    }





    void BuyProductID(string productId)
    {

        // Before OnInitialized has run, a purchase request is only logged and dropped.
        if (IsInitialized())
        {
            Product product = m_StoreController.products.WithID(productId);

            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
 
                // The result arrives later through ProcessPurchase or OnPurchaseFailed.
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

    
     public void RestorePurchases()
    {

        if (!IsInitialized())
        {
      
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

     
        // Only iPhone and macOS players take this path; other platforms log and return.
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
         
            Debug.Log("RestorePurchases started ...");

            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
          
            // The callback only logs; any restored transactions come back through ProcessPurchase.
            apple.RestoreTransactions((result) => {
          
                Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
     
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

        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;

    }


    public void OnInitializeFailed(InitializationFailureReason error)
    {
      
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }

    /// <summary>
    /// The comparison is ordinal, so IDs must match exactly, case included. Complete is returned
    /// for every product, unknown ones included, which tells the store the transaction is finished
    /// and need not be delivered again.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_10000CatDollars, StringComparison.Ordinal))
        {
            DataCtrl.instance.data.catDollars += 10000;
        }
        else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_30000CatDollars, StringComparison.Ordinal))
        {
            DataCtrl.instance.data.catDollars += 30000;
        }

        else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_75000CatDollars, StringComparison.Ordinal))
        {
            DataCtrl.instance.data.catDollars += 75000;
        }
        else
        {
            Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
        }

        return PurchaseProcessingResult.Complete;
    }

    /// <summary>
    /// Only logs the failure; the balance is left unchanged.
    /// </summary>
    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }



}
