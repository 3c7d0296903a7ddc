// Stand-in for Unity IAP (UnityEngine.Purchasing) as src/Purchaser.cs uses it; own code, called
// members only. There is no store: initialization always succeeds with the products the builder
// was given, purchases are declined unless a test sets StandInStore.AnswerPaid, and restoring
// finds nothing. Callbacks run synchronously (Unity would call them later).
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Purchasing.Extension;

namespace UnityEngine.Purchasing {
    /// <summary>
    /// Knobs of the stand-in store (not part of Unity IAP).
    /// </summary>
    public static class StandInStore {
        /// <summary>
        /// TEST-ONLY. False (the default): every InitiatePurchase is declined through
        /// IStoreListener.OnPurchaseFailed with PurchaseFailureReason.PaymentDeclined. True: the
        /// purchase goes through and IStoreListener.ProcessPurchase is called. Only a test may set
        /// this, for its own purchase; set it back to false afterwards.
        /// </summary>
        public static bool AnswerPaid;
    }

    public enum ProductType {
        Consumable,
        NonConsumable,
        Subscription
    }

    public enum PurchaseProcessingResult {
        Complete,
        Pending
    }

    public enum PurchaseFailureReason {
        PurchasingUnavailable,
        ExistingPurchasePending,
        ProductUnavailable,
        SignatureInvalid,
        UserCancelled,
        PaymentDeclined,
        DuplicateTransaction,
        Unknown
    }

    public enum InitializationFailureReason {
        PurchasingUnavailable,
        NoProductsAvailable,
        AppNotKnown
    }

    /// <summary>Store name constants used as keys in IDs.</summary>
    public static class GooglePlay {
        public const string Name = "GooglePlay";
    }

    public static class AppleAppStore {
        public const string Name = "AppleAppStore";
    }

    /// <summary>
    /// Store-specific product ids, keyed by store name. Filled with collection initializers:
    /// new IDs { { "com.example.item", GooglePlay.Name } }.
    /// </summary>
    public class IDs : IEnumerable<KeyValuePair<string, string>> {
        private readonly Dictionary<string, string> byStore = new Dictionary<string, string>();

        public void Add (string id, params string[] stores) {
            foreach (string store in stores) byStore[store] = id;
        }

        internal string IdFor (string store) {
            string id;
            return byStore.TryGetValue(store, out id) ? id : null;
        }

        public IEnumerator<KeyValuePair<string, string>> GetEnumerator () {
            return byStore.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator () {
            return GetEnumerator();
        }
    }

    public class ProductDefinition {
        public ProductDefinition (string id, string storeSpecificId, ProductType type) {
            this.id = id;
            this.storeSpecificId = storeSpecificId;
            this.type = type;
        }

        public string id { get; private set; }
        public string storeSpecificId { get; private set; }
        public ProductType type { get; private set; }
    }

    public class Product {
        public Product (ProductDefinition definition) {
            this.definition = definition;
            availableToPurchase = true;
        }

        public ProductDefinition definition { get; private set; }
        public bool availableToPurchase { get; set; }
    }

    public class ProductCollection {
        private readonly List<Product> products;

        internal ProductCollection (List<Product> products) {
            this.products = products;
        }

        /// <summary>The product with this id (not store-specific id), or null.</summary>
        public Product WithID (string id) {
            foreach (Product product in products)
                if (product.definition.id == id) return product;
            return null;
        }
    }

    public class PurchaseEventArgs {
        public PurchaseEventArgs (Product purchasedProduct) {
            this.purchasedProduct = purchasedProduct;
        }

        public Product purchasedProduct { get; private set; }
    }

    public interface IStoreListener {
        void OnInitialized (IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed (InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase (PurchaseEventArgs e);
        void OnPurchaseFailed (Product i, PurchaseFailureReason p);
    }

    public interface IStoreController {
        ProductCollection products { get; }
        void InitiatePurchase (Product product);
    }

    public interface IStoreExtension {
    }

    public interface IExtensionProvider {
        T GetExtension<T> () where T : IStoreExtension;
    }

    public interface IAppleExtensions : IStoreExtension {
        /// <summary>Calls back with whether restoring ran; restored purchases go to ProcessPurchase.</summary>
        void RestoreTransactions (Action<bool> callback);
    }

    public class StandardPurchasingModule : IPurchasingModule {
        private static readonly StandardPurchasingModule instance = new StandardPurchasingModule();

        private StandardPurchasingModule () {
        }

        /// <summary>The store whose ids become storeSpecificId (the game registers Google Play ids).</summary>
        internal string StoreName { get { return GooglePlay.Name; } }

        public static StandardPurchasingModule Instance () {
            return instance;
        }
    }

    public class ConfigurationBuilder {
        private readonly IPurchasingModule module;
        internal readonly List<ProductDefinition> definitions = new List<ProductDefinition>();

        private ConfigurationBuilder (IPurchasingModule module) {
            this.module = module;
        }

        public static ConfigurationBuilder Instance (IPurchasingModule first, params IPurchasingModule[] rest) {
            if (first == null) throw new ArgumentNullException("first");
            return new ConfigurationBuilder(first);
        }

        /// <summary>
        /// Adds (or replaces) a product. Its storeSpecificId is the id given for the module's store
        /// in storeIDs, or id itself when there is none.
        /// </summary>
        public ConfigurationBuilder AddProduct (string id, ProductType type, IDs storeIDs) {
            if (id == null) throw new ArgumentNullException("id");
            StandardPurchasingModule standard = module as StandardPurchasingModule;
            string storeId = storeIDs != null && standard != null ? storeIDs.IdFor(standard.StoreName) : null;
            definitions.RemoveAll(d => d.id == id);
            definitions.Add(new ProductDefinition(id, storeId ?? id, type));
            return this;
        }
    }

    public static class UnityPurchasing {
        /// <summary>
        /// Builds the store from the builder's products and reports to the listener:
        /// OnInitialized when there is at least one product, otherwise
        /// OnInitializeFailed(NoProductsAvailable).
        /// </summary>
        public static void Initialize (IStoreListener listener, ConfigurationBuilder builder) {
            if (listener == null) throw new ArgumentNullException("listener");
            if (builder == null) throw new ArgumentNullException("builder");
            if (builder.definitions.Count == 0) {
                listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
                return;
            }
            List<Product> products = new List<Product>();
            foreach (ProductDefinition definition in builder.definitions)
                products.Add(new Product(definition));
            StandInStoreController controller = new StandInStoreController(listener, new ProductCollection(products));
            listener.OnInitialized(controller, new StandInExtensionProvider());
        }
    }

    internal class StandInStoreController : IStoreController {
        private readonly IStoreListener listener;

        internal StandInStoreController (IStoreListener listener, ProductCollection products) {
            this.listener = listener;
            this.products = products;
        }

        public ProductCollection products { get; private set; }

        public void InitiatePurchase (Product product) {
            if (product == null || !product.availableToPurchase || products.WithID(product.definition.id) != product) {
                listener.OnPurchaseFailed(product, PurchaseFailureReason.ProductUnavailable);
                return;
            }
            if (StandInStore.AnswerPaid)
                listener.ProcessPurchase(new PurchaseEventArgs(product));
            else
                listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
        }
    }

    internal class StandInExtensionProvider : IExtensionProvider, IAppleExtensions {
        public T GetExtension<T> () where T : IStoreExtension {
            if (this is T) return (T)(object)this;
            return default(T);
        }

        // Nothing was ever bought here, so the restore "succeeds" without restoring anything.
        public void RestoreTransactions (Action<bool> callback) {
            if (callback != null) callback(true);
        }
    }
}

namespace UnityEngine.Purchasing.Extension {
    /// <summary>A store module handed to ConfigurationBuilder.Instance.</summary>
    public interface IPurchasingModule {
    }
}
