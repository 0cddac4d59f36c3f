// Stand-ins for the outside services the game talks to. None reaches a network: there is no ad
// network here, the store answers every purchase unpaid (only a test's own call may make it pay),
// and analytics events are written to the log.
//  - UnityEngine.Advertisements: the Unity Ads SDK (no ad is ever ready; a show fails).
//  - GoogleMobileAds.Api: in GoogleMobileAds/, compiled with the game as the SDK's sources were.
//  - ChartboostSDK: the Chartboost SDK's component and locations (it never initializes and every
//    cache request fails: no network).
//  - UnityEngine.Purchasing: Unity IAP (products registered at a placeholder price; purchases
//    declined).
//  - UnityEngine.Analytics: Unity Analytics (events logged).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static void Initialize(string gameId, bool testMode)
        {
            Debug.Log("Advertisement: initialized for game " + gameId + "; no ad network is reachable");
        }

        /// <summary>
        /// Always false in this stub, whereas Unity Ads reports whether the placement has an ad
        /// loaded.
        /// </summary>
        public static bool IsReady(string placementId) { return false; }

        public static void Show(string placementId, ShowOptions options)
        {
            // Reports Failed at once and shows nothing, whereas Unity Ads calls back only once the
            // ad has played, been skipped or failed to show.
            if (options != null && options.resultCallback != null) options.resultCallback(ShowResult.Failed);
        }
    }
}

namespace ChartboostSDK
{
    public class CBLocation
    {
        private readonly string _name;
        private CBLocation(string name) { _name = name; }
        public static readonly CBLocation Default = new CBLocation("Default");
        public override string ToString() { return _name; }
    }

    public enum CBImpressionError { InternetUnavailable }

    /// <summary>The SDK's component: with no network it never initializes, has no ads and fails every load.</summary>
    public class Chartboost : MonoBehaviour
    {
        public static event Action<bool> didInitialize;
        public static event Action<CBLocation> didCacheRewardedVideo;
        public static event Action<CBLocation, int> didCompleteRewardedVideo;
        public static event Action<CBLocation> didDismissRewardedVideo;
        public static event Action<CBLocation> didCacheInterstitial;
        public static event Action<CBLocation> didDismissInterstitial;
        public static event Action<CBLocation, CBImpressionError> didFailToLoadRewardedVideo;
        public static event Action<CBLocation, CBImpressionError> didFailToLoadInterstitial;

        private void OnEnable()
        {
            if (didInitialize != null) didInitialize(false);
        }

        public static bool hasRewardedVideo(CBLocation location) { return false; }
        public static bool hasInterstitial(CBLocation location) { return false; }
        public static void cacheRewardedVideo(CBLocation location)
        {
            if (didFailToLoadRewardedVideo != null) didFailToLoadRewardedVideo(location, CBImpressionError.InternetUnavailable);
        }

        public static void cacheInterstitial(CBLocation location)
        {
            if (didFailToLoadInterstitial != null) didFailToLoadInterstitial(location, CBImpressionError.InternetUnavailable);
        }
        public static void showRewardedVideo(CBLocation location) { }
        public static void showInterstitial(CBLocation location) { }
    }
}

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable, Subscription }
    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }
    public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }
    public enum PurchaseProcessingResult { Complete, Pending }

    public class ProductDefinition
    {
        public ProductDefinition(string id, ProductType type) { this.id = id; this.type = type; }
        public string id { get; private set; }
        public ProductType type { get; private set; }
    }

    public class ProductMetadata
    {
        public string localizedPriceString { get; internal set; }
    }

    public class Product
    {
        internal Product(ProductDefinition definition) { this.definition = definition; metadata = new ProductMetadata { localizedPriceString = "" }; }
        public ProductDefinition definition { get; private set; }
        public ProductMetadata metadata { get; private set; }
        public bool availableToPurchase { get; internal set; }
    }

    public class ProductCollection
    {
        internal readonly List<Product> Products = new List<Product>();
        public Product WithID(string id) { return Products.FirstOrDefault(p => p.definition.id == id); }
    }

    public class PurchaseEventArgs
    {
        internal PurchaseEventArgs(Product product) { purchasedProduct = product; }
        public Product purchasedProduct { get; private set; }
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IStoreExtension { }

    public interface IAppleExtensions : IStoreExtension
    {
        void RestoreTransactions(Action<bool> callback);
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : IStoreExtension;
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
    }

    public class StandardPurchasingModule
    {
        private static readonly StandardPurchasingModule Module = new StandardPurchasingModule();
        public static StandardPurchasingModule Instance() { return Module; }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> Definitions = new List<ProductDefinition>();
        private ConfigurationBuilder() { }
        public static ConfigurationBuilder Instance(StandardPurchasingModule module) { return new ConfigurationBuilder(); }
        public ConfigurationBuilder AddProduct(string id, ProductType type) { Definitions.Add(new ProductDefinition(id, type)); return this; }
    }

    /// <summary>
    /// The store: it registers the products, each at a placeholder price (there is no store listing
    /// here), and answers every purchase unpaid. Only a test's own call to
    /// <see cref="PayNextPurchaseForTest"/> makes the next purchase go through, and only a test's
    /// own call to <see cref="SetUnavailableForTest"/> makes the store unreachable.
    /// </summary>
    public static class UnityPurchasing
    {
        private const string PlaceholderPrice = "0.00";
        private static bool _payNext;
        private static bool _unavailable;

        public static void PayNextPurchaseForTest() { _payNext = true; }
        public static void SetUnavailableForTest(bool unavailable) { _unavailable = unavailable; }

        /// <summary>
        /// Calls the listener back before returning, whereas Unity IAP initializes asynchronously
        /// and answers later.
        /// </summary>
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            if (_unavailable)
            {
                listener.OnInitializeFailed(InitializationFailureReason.PurchasingUnavailable);
                return;
            }
            var store = new Store(listener);
            foreach (var definition in builder.Definitions)
            {
                var product = new Product(definition) { availableToPurchase = true };
                product.metadata.localizedPriceString = PlaceholderPrice;
                store.products.Products.Add(product);
            }
            listener.OnInitialized(store, store);
        }

        private class Store : IStoreController, IExtensionProvider
        {
            private readonly IStoreListener _listener;
            public Store(IStoreListener listener) { _listener = listener; products = new ProductCollection(); }
            public ProductCollection products { get; private set; }

            public void InitiatePurchase(Product product)
            {
                Debug.Log("Store: purchase of " + product.definition.id + (_payNext ? " paid (test)" : " declined: not paid"));
                if (!_payNext)
                {
                    _listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                    return;
                }
                _payNext = false;
                _listener.ProcessPurchase(new PurchaseEventArgs(product));
            }

            /// <summary>
            /// Gives the default value, which is null for these interface types, for every
            /// extension, whereas Unity IAP hands back the running store's own extension object.
            /// </summary>
            public T GetExtension<T>() where T : IStoreExtension { return default(T); }
        }
    }
}

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult { Ok, NotInitialized, AnalyticsDisabled }

    public static class Analytics
    {
        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            // Writes the event to the log instead of sending it, and reports Ok whatever the state
            // of the service.
            Debug.Log("Analytics: " + customEventName + " {" + string.Join(", ", eventData.Select(p => p.Key + ": " + p.Value).ToArray()) + "}");
            return AnalyticsResult.Ok;
        }
    }
}
