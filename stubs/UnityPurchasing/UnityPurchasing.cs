// Stands in for Unity IAP's store (UnityEngine.Purchasing.UnityPurchasing). A plain stand-in, not
// the store: it initialises at once with the builder's products, and EVERY purchase answers unpaid
// (OnPurchaseFailed, nothing granted) unless a test's own call to TestSetNextPurchasePaid has set
// the next one paid. A paid purchase gets a receipt naming the product and the app.
using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.Json;

namespace UnityEngine.Purchasing
{
    public static class UnityPurchasing
    {
        static bool nextPaid;
        static string nextReceiptApp;

        static UnityPurchasing()
        {
            Engine.Resetting += () =>
            {
                nextPaid = false;
                nextReceiptApp = null;
            };
        }

        /// <summary>
        /// For tests only (no host, scene or command calls it): makes the next purchase paid. Its
        /// receipt names receiptAppId as the app, or Application.bundleIdentifier when null.
        /// </summary>
        public static void TestSetNextPurchasePaid(string receiptAppId = null)
        {
            nextPaid = true;
            nextReceiptApp = receiptAppId;
        }

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            if (builder.Products.Count == 0)
            {
                listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
                return;
            }
            Store store = new Store(listener, new ProductCollection(builder.Products));
            listener.OnInitialized(store, store);
        }

        /// <summary>Takes the one-shot paid setting: the app the receipt names, or null when unpaid.</summary>
        static string TakePaid()
        {
            if (!nextPaid) return null;
            string app = nextReceiptApp ?? Application.bundleIdentifier;
            nextPaid = false;
            nextReceiptApp = null;
            return app;
        }

        /// <summary>The receipt text: a small JSON object.</summary>
        static string MakeReceipt(string productId, string transactionId, DateTime date, string app)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                using (Utf8JsonWriter json = new Utf8JsonWriter(stream))
                {
                    json.WriteStartObject();
                    json.WriteString("Store", "StandInStore");
                    json.WriteString("ProductID", productId);
                    json.WriteString("TransactionID", transactionId);
                    json.WriteString("PurchaseDate", date.ToString("o", CultureInfo.InvariantCulture));
                    json.WriteString("AppBundleID", app);
                    json.WriteEndObject();
                }
                return Encoding.UTF8.GetString(stream.ToArray());
            }
        }

        sealed class Store : IStoreController, IExtensionProvider, IAppleExtensions
        {
            readonly IStoreListener listener;

            public Store(IStoreListener listener, ProductCollection products)
            {
                this.listener = listener;
                this.products = products;
            }

            public ProductCollection products { get; private set; }

            public void InitiatePurchase(Product product)
            {
                if (product == null || products.WithID(product.definition.id) != product || !product.availableToPurchase)
                {
                    listener.OnPurchaseFailed(product, PurchaseFailureReason.ProductUnavailable);
                    return;
                }
                string app = TakePaid();
                if (app == null)
                {
                    Debug.Log("Store: purchase of " + product.definition.id + " not paid");
                    listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                    return;
                }
                string transactionId = Guid.NewGuid().ToString("N");
                product.receipt = MakeReceipt(product.definition.id, transactionId, DateTime.UtcNow, app);
                listener.ProcessPurchase(new PurchaseEventArgs(product));
            }

            public T GetExtension<T>() where T : IStoreExtension
            {
                return this is T ? (T)(object)this : default(T);
            }

            public void RestoreTransactions(Action<bool> callback)
            {
                if (callback != null) callback(true);
            }
        }
    }
}
