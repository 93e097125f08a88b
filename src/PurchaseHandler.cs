using UnityEngine;
using UnityEngine.Purchasing;
using System;

// Deriving the Purchaser class from IStoreListener enables it to receive messages from Unity Purchasing.
public class PurchaseHandler : MonoBehaviour, IStoreListener
{
    public static PurchaseHandler Instance;

    public static string kProductIDGold1 = "goldConsumable1";
    public static string kProductIDGold2 = "goldConsumable2";
    public static string kProductIDGold3 = "goldConsumable3";
    public static string kProductIDGold4 = "goldConsumable4";
    public static string kProductIDGold5 = "goldConsumable5";
    public static string kProductIDGold6 = "goldConsumable6";

    // Use when building GooglePlayStore PackageName Appbundle ID
    private static string kProductNameGooglePlayGold1 = "kr.co.lanvomex.sleighchamp.gold1";
    private static string kProductNameGooglePlayGold2 = "kr.co.lanvomex.sleighchamp.gold2";
    private static string kProductNameGooglePlayGold3 = "kr.co.lanvomex.sleighchamp.gold3";
    private static string kProductNameGooglePlayGold4 = "kr.co.lanvomex.sleighchamp.gold4";
    private static string kProductNameGooglePlayGold5 = "kr.co.lanvomex.sleighchamp.gold5";
    private static string kProductNameGooglePlayGold6 = "kr.co.lanvomex.sleighchamp.gold6";


    // Unity Purchasing 시스템 참조
    private static IStoreController m_StoreController;          // The Unity Purchasing system.
    private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.

    /// <summary>
    /// Filled with localized prices in OnInitialized; indices 0..5 follow the BuyItem id order, so
    /// the array needs at least six slots.
    /// </summary>
    public string[] price;

    /// <summary>
    /// Only one callback is held. Each BuyItem replaces it, so later asynchronous results go to the
    /// most recent caller.
    /// </summary>
    private Action<string, bool> purchaseAction;


    /// <summary>
    /// Keeps a single instance: a second one, or any created while StartFlag.isStart is false,
    /// destroys its own GameObject.
    /// </summary>
    void Awake()
    {
        if (Instance != null || StartFlag.isStart == false)
            Destroy(gameObject);
        else
            Instance = this;
    }
    // Start()는 Unity Purchasing의 초기화를 위해 한 번만 호출됩니다. 
    void Start()
    {
        // If we haven't set up the Unity Purchasing reference
        if (m_StoreController == null)
        {
            // Begin to configure our connection to Purchasing
            InitializePurchasing();
        }
    }

    /// <summary>
    /// Registers the six gold products as consumables and starts async setup. The controller
    /// references are static, so once connected, later instances skip this.
    /// </summary>
    public void InitializePurchasing()
    {

        // If we have already connected to Purchasing ...
        if (IsInitialized())
        {
            // ... we are done here.
            return;
        }

        // Create a builder, first passing in a suite of Unity provided stores.
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        // Add a product to sell / restore by way of its identifier, associating the general identifier
        // with its store-specific identifiers.
        builder.AddProduct(kProductIDGold1, ProductType.Consumable, new IDs() { { kProductNameGooglePlayGold1, "AppleAppStore" }, { kProductNameGooglePlayGold1, "GooglePlay" }, });
        builder.AddProduct(kProductIDGold2, ProductType.Consumable, new IDs() { { kProductNameGooglePlayGold2, "AppleAppStore" }, { kProductNameGooglePlayGold2, "GooglePlay" }, });
        builder.AddProduct(kProductIDGold3, ProductType.Consumable, new IDs() { { kProductNameGooglePlayGold3, "AppleAppStore" }, { kProductNameGooglePlayGold3, "GooglePlay" }, });
        builder.AddProduct(kProductIDGold4, ProductType.Consumable, new IDs() { { kProductNameGooglePlayGold4, "AppleAppStore" }, { kProductNameGooglePlayGold4, "GooglePlay" }, });
        builder.AddProduct(kProductIDGold5, ProductType.Consumable, new IDs() { { kProductNameGooglePlayGold5, "AppleAppStore" }, { kProductNameGooglePlayGold5, "GooglePlay" }, });
        builder.AddProduct(kProductIDGold6, ProductType.Consumable, new IDs() { { kProductNameGooglePlayGold6, "AppleAppStore" }, { kProductNameGooglePlayGold6, "GooglePlay" }, });

        // Kick off the remainder of the set-up with an asynchrounous call, passing the configuration 
        // and this class' instance. Expect a response either in OnInitialized or OnInitializeFailed.
        UnityPurchasing.Initialize(this, builder);
    }

    public bool IsInitialized()
    {
        // Only say we are initialized if both the Purchasing references are set.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    /// <summary>
    /// Ids 0..5 map to gold products 1..6. Any other id reports "No item" with false at once.
    /// Failures before the store is reached arrive synchronously; success comes later through
    /// ProcessPurchase.
    /// </summary>
    public void BuyItem(int id, Action<string, bool> handler = null)
    {
        this.purchaseAction = handler;

        bool isOpen = false;
        switch (id)
        {
            case 0:
                isOpen = true;
                // Buy the consumable product using its general identifier. Expect a response either through ProcessPurchase or OnPurchaseFailed asynchronously.
                BuyProductID(kProductIDGold1);
                break;

            case 1:
                isOpen = true;
                // Buy the consumable product using its general identifier. Expect a response either through ProcessPurchase or OnPurchaseFailed asynchronously.
                BuyProductID(kProductIDGold2);
                break;

            case 2:
                isOpen = true;
                // Buy the consumable product using its general identifier. Expect a response either through ProcessPurchase or OnPurchaseFailed asynchronously.
                BuyProductID(kProductIDGold3);
                break;

            case 3:
                isOpen = true;
                // Buy the consumable product using its general identifier. Expect a response either through ProcessPurchase or OnPurchaseFailed asynchronously.
                BuyProductID(kProductIDGold4);
                break;

            case 4:
                isOpen = true;
                // Buy the consumable product using its general identifier. Expect a response either through ProcessPurchase or OnPurchaseFailed asynchronously.
                BuyProductID(kProductIDGold5);
                break;

            case 5:
                isOpen = true;
                // Buy the consumable product using its general identifier. Expect a response either through ProcessPurchase or OnPurchaseFailed asynchronously.
                BuyProductID(kProductIDGold6);
                break;
        }
        if (isOpen == false)
        {
            if (this.purchaseAction != null)
                this.purchaseAction("No item", false);
        }
    }


    /// <summary>
    /// A purchase is started only when the product exists and is available; otherwise the handler
    /// gets a failure message before this returns.
    /// </summary>
    void BuyProductID(string productId)
    {
        // If Purchasing has been initialized ...
        if (IsInitialized())
        {
            // ... look up the Product reference with the general product identifier and the Purchasing system's products collection.
            Product product = m_StoreController.products.WithID(productId);

            // If the look up found a product for this device's store and that product is ready to be sold ... 
            if (product != null && product.availableToPurchase)
            {
                // ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed asynchronously.
                m_StoreController.InitiatePurchase(product);
            }
            else
            {
                if (this.purchaseAction != null)
                    this.purchaseAction("FAIL. Not purchasing product", false);
            }
        }
        else
        {
            if (this.purchaseAction != null)
                this.purchaseAction("FAIL. Not initialized", false);
        }
    }


    // Restore purchases previously made by this customer. Some platforms automatically restore purchases. Apple currently requires explicit purchase restoration for IAP.
    public void RestorePurchases()
    {
        // If Purchasing has not yet been set up ...
        if (!IsInitialized())
        {
            // ... stop restoring. Consider either waiting longer, or retrying initialization.
            return;
        }

        // If we are running on an Apple device ... 
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            // Fetch the Apple store-specific subsystem.
            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
            // Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
            // the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
            apple.RestoreTransactions((result) =>
            {
            });
        }
        // Otherwise ...
        else
        {
            // We are not running on an Apple device. No work is necessary to restore purchases.
        }
    }


    //  
    // --- IStoreListener
    //

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        // Overall Purchasing system, configured with products for this application.
        m_StoreController = controller;

        // Store specific subsystem, for accessing device-specific store features.
        m_StoreExtensionProvider = extensions;

        // Reads each price by general product id, in the same order as the BuyItem ids.
        price[0] = controller.products.WithID(kProductIDGold1).metadata.localizedPriceString;
        price[1] = controller.products.WithID(kProductIDGold2).metadata.localizedPriceString;
        price[2] = controller.products.WithID(kProductIDGold3).metadata.localizedPriceString;
        price[3] = controller.products.WithID(kProductIDGold4).metadata.localizedPriceString;
        price[4] = controller.products.WithID(kProductIDGold5).metadata.localizedPriceString;
        price[5] = controller.products.WithID(kProductIDGold6).metadata.localizedPriceString;
    }

    /// <summary>
    /// Failure is not retried here. IsInitialized stays false, so every later buy reports "Not
    /// initialized".
    /// </summary>
    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // Purchasing set-up has not succeeded.
    }

    /// <summary>
    /// The handler receives the general product id, with true for the six gold ids and false
    /// otherwise. Complete is returned in every case, including when no handler is set.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        // A consumable product has been purchased by this user.
        if (String.Equals(args.purchasedProduct.definition.id, kProductIDGold1, StringComparison.Ordinal))
        {
            if (this.purchaseAction != null)
                this.purchaseAction(args.purchasedProduct.definition.id, true);
        }
        // Or ... a consumable product has been purchased by this user.
        else if (String.Equals(args.purchasedProduct.definition.id, kProductIDGold2, StringComparison.Ordinal))
        {
            if (this.purchaseAction != null)
                this.purchaseAction(args.purchasedProduct.definition.id, true);
        }
        // Or ... a consumable product has been purchased by this user.
        else if (String.Equals(args.purchasedProduct.definition.id, kProductIDGold3, StringComparison.Ordinal))
        {
            if (this.purchaseAction != null)
                this.purchaseAction(args.purchasedProduct.definition.id, true);
        }
        // Or ... a consumable product has been purchased by this user.
        else if (String.Equals(args.purchasedProduct.definition.id, kProductIDGold4, StringComparison.Ordinal))
        {
            if (this.purchaseAction != null)
                this.purchaseAction(args.purchasedProduct.definition.id, true);
        }
        // Or ... a consumable product has been purchased by this user.
        else if (String.Equals(args.purchasedProduct.definition.id, kProductIDGold5, StringComparison.Ordinal))
        {
            if (this.purchaseAction != null)
                this.purchaseAction(args.purchasedProduct.definition.id, true);
        }
        // Or ... a consumable product has been purchased by this user.
        else if (String.Equals(args.purchasedProduct.definition.id, kProductIDGold6, StringComparison.Ordinal))
        {
            if (this.purchaseAction != null)
                this.purchaseAction(args.purchasedProduct.definition.id, true);
        }
        // Or ... an unknown product has been purchased by this user.
        else
        {
            if (this.purchaseAction != null)
                this.purchaseAction(args.purchasedProduct.definition.id, false);
        }

        // Return a flag indicating whether this product has completely been received, or if the application needs 
        // to be reminded of this purchase at next app launch. Use PurchaseProcessingResult.Pending when still 
        // saving purchased products to the cloud, and when that save is delayed. 
        return PurchaseProcessingResult.Complete;
    }



    /// <summary>
    /// Reports the store-specific id, not the general id that ProcessPurchase passes, so handlers
    /// comparing ids must expect either form.
    /// </summary>
    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
        // this reason with the user to guide their troubleshooting actions.
        if (this.purchaseAction != null)
            this.purchaseAction(product.definition.storeSpecificId, false);
    }


}
