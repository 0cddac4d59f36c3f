/*
 * Connects the game to Unity IAP with one non-consumable ad-removal product and three consumable
 * hint packs, and is registered as the store listener in Start. Initialization is asynchronous:
 * OnInitialized stores the controller, reads localized prices into public fields and UI labels,
 * caches the ad price in PlayerPrefs for the next Start, and raises IapInitialized. Purchases go
 * from the public buttons through PurchaseProduct to the controller. The store then calls
 * ProcessPurchase, which matches the product id, updates and saves GameData.ProfileData, and
 * refreshes the hint UI. Restoring runs only on Apple platforms and at most once per PlayerPrefs
 * store.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public class IapManager : SingletonMonoBehaviour<IapManager>, IStoreListener
{
    /// <summary>
    /// These ids are both registered with the builder and matched ordinally in ProcessPurchase, so
    /// a change must be made consistently in both places.
    /// </summary>
    private const string DisableAdsProductKey = "com.belrora.handybot.purchasing.disableads";
    private const string Hints10ProductKey = "com.belrora.handybot.purchasing.hints10";
    private const string Hints25ProductKey = "com.belrora.handybot.purchasing.hints25";
    private const string Hints50ProductKey = "com.belrora.handybot.purchasing.hints50";

    /// <summary>
    /// Each price shows the placeholder "BUY" until the store reports a price. The ad price can
    /// instead come from the PlayerPrefs cache in Start.
    /// </summary>
    public string DisableAdsLocalizedPrice = "BUY";
    public string Hints10Price = "BUY";
    public string Hints25Price = "BUY";
    public string Hints50Price = "BUY";

    /// <summary>
    /// Both stay null until OnInitialized. GetHintsPrice and GetDisableAdsPrice use controller
    /// without a check, so call them only once IsInitialized is true.
    /// </summary>
    private IStoreController controller;
    private IExtensionProvider extensions;

    /// <summary>
    /// Receive the hint pack prices in OnInitialized and must be assigned in the inspector before
    /// then.
    /// </summary>
    [SerializeField]
    private Text hintsText10;
    [SerializeField]
    private Text hintsText25;
    [SerializeField]
    private Text hintsText50;

    /// <summary>
    /// Set to true only in OnInitialized and never reset; PurchaseProduct and RestorePurchases test
    /// it.
    /// </summary>
    public bool IsInitialized { get; private set; }

    public event Action DisableAdsPurchaseSuccessful;
    public event Action IapInitialized;

    void Start()
    {
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        builder.AddProduct(DisableAdsProductKey, ProductType.NonConsumable);
        builder.AddProduct(Hints10ProductKey, ProductType.Consumable);
        builder.AddProduct(Hints25ProductKey, ProductType.Consumable);
        builder.AddProduct(Hints50ProductKey, ProductType.Consumable);

        if (PlayerPrefs.HasKey("DisableAdsPrice"))
        {
            DisableAdsLocalizedPrice = PlayerPrefs.GetString("DisableAdsPrice");
        }

        // Results arrive later through OnInitialized or OnInitializeFailed.
        UnityPurchasing.Initialize(this, builder);
    }

    /// <summary>
    /// After a failure IsInitialized stays false, so purchase and restore requests are ignored.
    /// </summary>
    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("OnInitializeFailed: " + error);
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        IsInitialized = true;

        this.controller = controller;
        this.extensions = extensions;

        DisableAdsLocalizedPrice = GetDisableAdsPrice();
        Hints10Price = GetHintsPrice(10);
        Hints25Price = GetHintsPrice(25);
        Hints50Price = GetHintsPrice(50);

        hintsText10.text = Hints10Price;
        hintsText25.text = Hints25Price;
        hintsText50.text = Hints50Price;


        if (PlayerPrefs.HasKey("DisableAdsPrice") || !PlayerPrefs.GetString("DisableAdsPrice").Equals(DisableAdsLocalizedPrice))
        {
            PlayerPrefs.SetString("DisableAdsPrice", DisableAdsLocalizedPrice);
            PlayerPrefs.Save();
        }

        if (IapInitialized != null)
        {
            IapInitialized();
        }

        Debug.Log("OnInitialized: OK");
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {

    }

    /// <summary>
    /// Each id is compared separately, and every matching branch saves the profile right away.
    /// Returning Complete tells Unity IAP the purchase is finished, so it is not delivered again.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        if (string.Equals(e.purchasedProduct.definition.id, DisableAdsProductKey, StringComparison.Ordinal))
        {
            GameData.ProfileData.AdsDisabled = true;
            GameData.ProfileData.SaveToFile();
            if (DisableAdsPurchaseSuccessful != null)
            {
                DisableAdsPurchaseSuccessful();
            }
        }

        if (string.Equals(e.purchasedProduct.definition.id, Hints10ProductKey, StringComparison.Ordinal))
        {
            Debug.Log("Kupuiłem 10");
            // For example, a balance of 3 hints becomes 13. The buy popup and fade panel image are
            // then hidden, and the hint button label is refreshed.
            GameData.ProfileData.HintsCount += 10;
            GameData.ProfileData.SaveToFile();

            AdsPopupBehaviour.Instance.HideBuyHintsPopup();
            ScreenFadePanelBehaviour.Instance.gameObject.GetComponent<Image>().enabled = false;
            HintFullButtonBehaviour.SetHintsCount();
        }

        if (string.Equals(e.purchasedProduct.definition.id, Hints25ProductKey, StringComparison.Ordinal))
        {
            GameData.ProfileData.HintsCount += 25;
            GameData.ProfileData.SaveToFile();

            AdsPopupBehaviour.Instance.HideBuyHintsPopup();
            ScreenFadePanelBehaviour.Instance.gameObject.GetComponent<Image>().enabled = false;
            HintFullButtonBehaviour.SetHintsCount();
        }

        if (string.Equals(e.purchasedProduct.definition.id, Hints50ProductKey, StringComparison.Ordinal))
        {
            GameData.ProfileData.HintsCount += 50;
            GameData.ProfileData.SaveToFile();

            AdsPopupBehaviour.Instance.HideBuyHintsPopup();
            ScreenFadePanelBehaviour.Instance.gameObject.GetComponent<Image>().enabled = false;
            HintFullButtonBehaviour.SetHintsCount();
        }

        return PurchaseProcessingResult.Complete;
    }

    /// <summary>
    /// Returns early if the store is not ready, if restore already ran, or if there is no
    /// connection. The flag is written right after the restore request starts, whatever its
    /// outcome. Restored purchases come back through ProcessPurchase.
    /// </summary>
    public void RestorePurchases(bool buyIfNotRestored = false)
    {
        if (!IsInitialized)
        {
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

        if (PlayerPrefs.HasKey("PurchasesRestored") || !AdsManager.Instance._connectionAvailable) return;

        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer)
        {
            Debug.Log("RestorePurchases started ...");

            var apple = extensions.GetExtension<IAppleExtensions>();
            apple.RestoreTransactions((result) =>
            {
                Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");

            });

            // Only the key's presence is checked, so the stored value 0 does not matter.
            PlayerPrefs.SetInt("PurchasesRestored", 0);
            PlayerPrefs.Save();
        }
        else
        {
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }

    public void PurchaseDisableAds()
    {
        PurchaseProduct(DisableAdsProductKey);
    }

    public void Purhase10Helps()
    {
        Debug.Log("Kupuję 10");
        PurchaseProduct(Hints10ProductKey);
    }

    public void Purhase25Helps()
    {
        PurchaseProduct(Hints25ProductKey);
    }

    public void Purhase50Helps()
    {
        PurchaseProduct(Hints50ProductKey);
    }

    /// <summary>
    /// Maps 10, 25 or 50 to its product and returns the store's localized price if that product is
    /// available, otherwise a fixed fallback. For example, GetHintsPrice(25) with the product
    /// unavailable returns "1.99"; any other count returns an empty string.
    /// </summary>
    public string GetHintsPrice(int hints)
    {
        if (hints == 10)
        {
            var product = controller.products.WithID(Hints10ProductKey);
            if (product != null && product.availableToPurchase)
            {
                return product.metadata.localizedPriceString;
            }
            return "0.99";
        }
        else if (hints == 25)
        {
            var product = controller.products.WithID(Hints25ProductKey);
            if (product != null && product.availableToPurchase)
            {
                return product.metadata.localizedPriceString;
            }
            return "1.99";
        }
        else if (hints == 50)
        {
            var product = controller.products.WithID(Hints50ProductKey);
            if (product != null && product.availableToPurchase)
            {
                return product.metadata.localizedPriceString;
            }
            return "2.99";
        }
        return string.Empty;
    }

    /// <summary>
    /// Unlike the hint packs, an unavailable product gives an empty string, not a fixed fallback.
    /// </summary>
    public string GetDisableAdsPrice()
    {
        var product = controller.products.WithID(DisableAdsProductKey);
        if (product != null && product.availableToPurchase)
        {
            return product.metadata.localizedPriceString;
        }

        return string.Empty;
    }

    /// <summary>
    /// Does nothing if the store is not ready or the product is missing or unavailable. Otherwise
    /// the result arrives through ProcessPurchase or OnPurchaseFailed.
    /// </summary>
    void PurchaseProduct(string productId)
    {
        if (IsInitialized)
        {
            Product product = controller.products.WithID(productId);

            if (product != null && product.availableToPurchase)
            {
                controller.InitiatePurchase(product);
            }
        }
    }

}
