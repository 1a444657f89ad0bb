// Stand-in for the in-app purchase service (UnityEngine.Purchasing): billing is not rebuilt.
// A plain stand-in: it initializes with the configured products and answers every purchase as
// unpaid (OnPurchaseFailed). Only a test's own call to StandInStore.ApproveForTest approves one.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable }
    // The stand-in always initializes, so it names no reason for a failure.
    public enum InitializationFailureReason { }
    public enum PurchaseFailureReason { Unpaid }
    public enum PurchaseProcessingResult { Complete }

    public class StandardPurchasingModule
    {
        public static StandardPurchasingModule Instance() => new StandardPurchasingModule();
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> products = new List<ProductDefinition>();
        public static ConfigurationBuilder Instance(StandardPurchasingModule module) => new ConfigurationBuilder();

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products.Add(new ProductDefinition(id));
            return this;
        }
    }

    public class ProductDefinition
    {
        internal ProductDefinition(string id) { this.id = id; storeSpecificId = id; }
        public string id { get; }
        public string storeSpecificId { get; }
    }

    public class Product
    {
        internal Product(ProductDefinition definition) { this.definition = definition; }
        public ProductDefinition definition { get; }
        /// <summary>
        /// Every product is purchasable in this stub, while the real store sets this from what the
        /// platform store reports for the product.
        /// </summary>
        public bool availableToPurchase => true;
    }

    public class ProductCollection
    {
        internal readonly List<Product> all;
        internal ProductCollection(IEnumerable<Product> products) { all = products.ToList(); }
        public Product WithID(string id) => all.FirstOrDefault(p => p.definition.id == id);
    }

    public class PurchaseEventArgs
    {
        internal PurchaseEventArgs(Product product) { purchasedProduct = product; }
        public Product purchasedProduct { get; }
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IAppleExtensions
    {
        void RestoreTransactions(Action<bool> callback);
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>();
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
    }

    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            StandInStore.Current = new StandInStore(listener, builder.products.Select(d => new Product(d)));
            // OnInitialized is called before Initialize returns, while the real service
            // initializes asynchronously and calls the listener later.
            listener.OnInitialized(StandInStore.Current, StandInStore.Current);
        }
    }

    /// <summary>The stand-in's store: nothing is ever paid, so nothing is restored either.</summary>
    public sealed class StandInStore : IStoreController, IExtensionProvider, IAppleExtensions
    {
        internal static StandInStore Current;
        readonly IStoreListener listener;

        internal StandInStore(IStoreListener listener, IEnumerable<Product> products)
        {
            this.listener = listener;
            this.products = new ProductCollection(products);
        }

        public ProductCollection products { get; }
        public void InitiatePurchase(Product product) => listener.OnPurchaseFailed(product, PurchaseFailureReason.Unpaid);
        public T GetExtension<T>() => (T)(object)this;
        public void RestoreTransactions(Action<bool> callback) => callback(true);

        /// <summary>For a test's own call only: the store approves this product's purchase.</summary>
        public static PurchaseProcessingResult ApproveForTest(string productId) =>
            Current.listener.ProcessPurchase(new PurchaseEventArgs(Current.products.WithID(productId)));
    }
}
