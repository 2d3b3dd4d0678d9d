// Stand-in for Unity IAP (UnityEngine.Purchasing): a store with the products the game adds, where no purchase is paid unless a test approves it.
using System;
using System.Collections.Generic;
using UnityEngine.Purchasing.Extension;

namespace UnityEngine.Purchasing
{
    /// <summary>
    /// The module argument is ignored in this stub, unlike Unity IAP, which builds the
    /// configuration from the modules it is given.
    /// </summary>
    public enum ProductType
    {
        Consumable,
        NonConsumable
    }

    public enum InitializationFailureReason
    {
        PurchasingUnavailable
    }

    public enum PurchaseFailureReason
    {
        PurchasingUnavailable
    }

    public enum PurchaseProcessingResult
    {
        Complete,
        Pending
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IStoreExtension
    {
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : IStoreExtension;
    }

    public interface IAppleExtensions : IStoreExtension
    {
        void RestoreTransactions(Action<bool> callback);
    }

    public class ProductDefinition
    {
        public string id { get; }

        public ProductDefinition(string id)
        {
            this.id = id;
        }
    }

    /// <summary>The stand-in store knows no titles or prices: the title is the id, the price empty.</summary>
    public class ProductMetadata
    {
        public string localizedTitle { get; }
        public string localizedPriceString { get; }

        public ProductMetadata(string localizedTitle, string localizedPriceString)
        {
            this.localizedTitle = localizedTitle;
            this.localizedPriceString = localizedPriceString;
        }
    }

    public class Product
    {
        public ProductDefinition definition { get; }
        public ProductMetadata metadata { get; }
        public bool availableToPurchase { get; }

        public Product(string id)
        {
            definition = new ProductDefinition(id);
            metadata = new ProductMetadata(id, string.Empty);
            availableToPurchase = true;
        }
    }

    public class ProductCollection
    {
        private readonly Dictionary<string, Product> products = new Dictionary<string, Product>();

        internal ProductCollection(IEnumerable<string> ids)
        {
            foreach (string id in ids)
            {
                products[id] = new Product(id);
            }
        }

        /// <summary>Null for an id the store was not configured with.</summary>
        public Product WithID(string id)
        {
            Product product;
            return id != null && products.TryGetValue(id, out product) ? product : null;
        }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; }

        internal PurchaseEventArgs(Product purchasedProduct)
        {
            this.purchasedProduct = purchasedProduct;
        }
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        public static StandardPurchasingModule Instance()
        {
            return new StandardPurchasingModule();
        }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<string> productIds = new List<string>();

        public static ConfigurationBuilder Instance(IPurchasingModule module)
        {
            return new ConfigurationBuilder();
        }

        /// <summary>
        /// The product type is ignored in this stub, unlike Unity IAP, which keeps it in the
        /// product's definition.
        /// </summary>
        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            productIds.Add(id);
            return this;
        }
    }

    public static class UnityPurchasing
    {
        /// <summary>
        /// Test-only: when true, InitiatePurchase counts as paid and hands the product to
        /// ProcessPurchase. Nothing but a test sets it; otherwise every purchase fails.
        /// </summary>
        public static bool StandInApprovePurchases = false;

        /// <summary>Initialises at once with every product the builder was given.</summary>
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            StandInStore store = new StandInStore(listener, new ProductCollection(builder.productIds));
            listener.OnInitialized(store, store);
        }

        private class StandInStore : IStoreController, IExtensionProvider, IAppleExtensions
        {
            private readonly IStoreListener listener;

            public ProductCollection products { get; }

            public StandInStore(IStoreListener listener, ProductCollection products)
            {
                this.listener = listener;
                this.products = products;
            }

            public void InitiatePurchase(Product product)
            {
                if (StandInApprovePurchases)
                {
                    // The listener's result is dropped in this stub, unlike Unity IAP, which keeps
                    // a Pending purchase open until it is confirmed.
                    listener.ProcessPurchase(new PurchaseEventArgs(product));
                }
                else
                {
                    listener.OnPurchaseFailed(product, PurchaseFailureReason.PurchasingUnavailable);
                }
            }

            public T GetExtension<T>() where T : IStoreExtension
            {
                // Every extension type resolves to this store, unlike Unity IAP, which returns the
                // platform's own extension; asking for a type this class does not implement throws
                // InvalidCastException.
                return (T)(IStoreExtension)this;
            }

            /// <summary>Nothing was ever paid, so there is nothing to restore.</summary>
            public void RestoreTransactions(Action<bool> callback)
            {
                callback(true);
            }
        }
    }
}
