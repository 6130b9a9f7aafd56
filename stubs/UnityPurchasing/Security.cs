// Stands in for Unity IAP's receipt validation (UnityEngine.Purchasing.Security) and the store's
// generated key classes GooglePlayTangle and AppleTangle. A plain stand-in: no key is made or
// needed; the validator reads the stand-in store's receipt and checks that it names this app.
using System;
using System.Globalization;
using System.Text.Json;

namespace UnityEngine.Purchasing.Security
{
    public interface IPurchaseReceipt
    {
        string productID { get; }
        DateTime purchaseDate { get; }
        string transactionID { get; }
    }

    public class IAPSecurityException : Exception
    {
        public IAPSecurityException()
        {
        }

        public IAPSecurityException(string message) : base(message)
        {
        }
    }

    public class CrossPlatformValidator
    {
        readonly string appBundleId;

        public CrossPlatformValidator(byte[] googlePublicKey, byte[] appleRootCert, string appBundleId)
        {
            this.appBundleId = appBundleId;
        }

        /// <summary>
        /// Reads the receipt; throws IAPSecurityException when it is unreadable or not for this app,
        /// otherwise returns its one purchase.
        /// </summary>
        public IPurchaseReceipt[] Validate(string receipt)
        {
            if (string.IsNullOrEmpty(receipt)) throw new IAPSecurityException("Empty receipt");
            string app, productId, transactionId, date;
            try
            {
                using (JsonDocument doc = JsonDocument.Parse(receipt))
                {
                    JsonElement root = doc.RootElement;
                    app = root.GetProperty("AppBundleID").GetString();
                    productId = root.GetProperty("ProductID").GetString();
                    transactionId = root.GetProperty("TransactionID").GetString();
                    date = root.GetProperty("PurchaseDate").GetString();
                }
            }
            catch (Exception e) when (e is JsonException || e is InvalidOperationException || e is System.Collections.Generic.KeyNotFoundException)
            {
                throw new IAPSecurityException("Unreadable receipt");
            }
            if (app != appBundleId) throw new IAPSecurityException("Receipt is for another app: " + app);
            DateTime purchaseDate;
            if (productId == null || transactionId == null ||
                !DateTime.TryParse(date, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out purchaseDate))
                throw new IAPSecurityException("Unreadable receipt");
            return new IPurchaseReceipt[] { new Receipt(productId, purchaseDate, transactionId) };
        }

        sealed class Receipt : IPurchaseReceipt
        {
            public Receipt(string productID, DateTime purchaseDate, string transactionID)
            {
                this.productID = productID;
                this.purchaseDate = purchaseDate;
                this.transactionID = transactionID;
            }

            public string productID { get; private set; }
            public DateTime purchaseDate { get; private set; }
            public string transactionID { get; private set; }
        }
    }

    /// <summary>Stands in for the store's generated Google Play key class: no key.</summary>
    public static class GooglePlayTangle
    {
        public static byte[] Data()
        {
            return new byte[0];
        }
    }

    /// <summary>Stands in for the store's generated Apple key class: no key.</summary>
    public static class AppleTangle
    {
        public static byte[] Data()
        {
            return new byte[0];
        }
    }
}
