/*
 * Sells in-app products through Unity IAP and grants their rewards. Start applies the saved
 * one-time purchase flags to their buttons, then starts store initialization. OnInitialized keeps
 * the controller and extension provider in static fields, and every buy or restore call checks
 * them through IsInitialized before it touches the store. Each public Buy method calls mb.AllClose
 * and passes a product ID to BuyProductID. The store later calls ProcessPurchase, which validates
 * the receipt on the device, matches the ID with ordinal comparison, and either saves an unlock
 * flag or passes a ruby amount to pf.CountPlus.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;
using SmartLocalization;
using CodeStage.AntiCheat.ObscuredTypes;

namespace CompleteProject
{
    public class Purchaser : MonoBehaviour, IStoreListener
    {
        /// <summary>
        /// Buttons for the three non-consumable products. Each is disabled by its own Check method
        /// once that product's saved flag is true.
        /// </summary>
        public Button noAdsBtn, rubyPackageBtn, rubyPackage3000Btn;
        /// <summary>
        /// Awake deactivates this object on every launch.
        /// </summary>
        public GameObject iosRestoreBtn;

        public Prefs pf;
        public AdMob am;
        public MainButton mb;

        /// <summary>
        /// Both handles are static, so they outlive this component. Start clears them before
        /// initializing again, so IsInitialized stays false until OnInitialized runs.
        /// </summary>
        private static IStoreController m_StoreController;
        private static IExtensionProvider m_StoreExtensionProvider;

        public Text[] inappText;

        /// <summary>
        /// These IDs are registered in InitializePurchasing, requested in BuyProductID and compared
        /// ordinally in ProcessPurchase, so a change here must keep all three uses consistent.
        /// </summary>
        public static string noads = "noads";
        public static string rubypackage = "rubypackage";
        public static string rubypackage3000 = "rubypackage3000";
        public static string ruby100 = "ruby100";
        public static string ruby500 = "ruby500";
        public static string ruby1000 = "ruby1000";
        public static string ruby2000 = "ruby2000";
        public static string ruby4000 = "ruby4000";
        public static string ruby8000 = "ruby8000";


        private static string kProductNameAppleSubscription = "com.unity3d.subscription.new";
        private static string kProductNameGooglePlaySubscription = "com.unity3d.subscription.original";


        /// <summary>
        /// Writes fixed price labels into the nine inappText slots instead of reading prices from
        /// store metadata. The array therefore needs at least nine entries, or Awake throws
        /// IndexOutOfRangeException.
        /// </summary>
        private void Awake()
        {
            inappText[0].text = "5,500원";
            inappText[1].text = "33,000원";
            inappText[2].text = "99,000원";
            inappText[3].text = "1,100원";
            inappText[4].text = "5,500원";
            inappText[5].text = "11,000원";
            inappText[6].text = "22,000원";
            inappText[7].text = "44,000원";
            inappText[8].text = "88,000원";
            iosRestoreBtn.SetActive(false);
        }

        /// <summary>
        /// Nulling the static handles makes the following check pass, so UnityPurchasing.Initialize
        /// runs again on each Start. The Check calls run first, so bought items are disabled even
        /// when the store never initializes.
        /// </summary>
        void Start()
        {
            m_StoreController = null;
            m_StoreExtensionProvider = null;
            NoAdsCheck();
            RubyPackageCheck();
            RubyPackage3000Check();
            if (m_StoreController == null) { InitializePurchasing(); }
        }

        /// <summary>
        /// Disables the button only when the saved flag is true and never re-enables it, so a false
        /// flag leaves the button as it was set in the scene.
        /// </summary>
        public void NoAdsCheck()//광고제거 체크
        {

            bool temp = ObscuredPrefs.GetBool("NoAdsBuy", false);

            if (true == temp)
            {
                noAdsBtn.interactable = false;

            }
        }

        /// <summary>
        /// Same pattern as NoAdsCheck for the RubyPackage flag.
        /// </summary>
        public void RubyPackageCheck()
        {

            bool temp = ObscuredPrefs.GetBool("RubyPackage", false);

            if (true == temp)
            {
                rubyPackageBtn.interactable = false;

            }
        }


        /// <summary>
        /// Same pattern for the RubyPackage3000 flag. ProcessPurchase calls it right after setting
        /// the flag, so the button turns off without a restart.
        /// </summary>
        public void RubyPackage3000Check()
        {

            bool temp = ObscuredPrefs.GetBool("RubyPackage3000", false);

            if (true == temp)
            {
                rubyPackage3000Btn.interactable = false;
            }
        }

        /// <summary>
        /// Each Buy method calls mb.AllClose before the store request. The purchase itself finishes
        /// later, in ProcessPurchase or OnPurchaseFailed.
        /// </summary>
        public void NoAdsBuy()
        {
            mb.AllClose();
            BuyProductID(noads);
        }

        public void RubyPackageBuy()
        {
            mb.AllClose();
            BuyProductID(rubypackage);
        }

        public void RubyPackage3000Buy()
        {
            mb.AllClose();
            BuyProductID(rubypackage3000);

            
        }

        public void Ruby100Buy()
        {
            mb.AllClose();
            BuyProductID(ruby100);


        }

        public void Ruby500Buy()
        {
            mb.AllClose();
            BuyProductID(ruby500);


        }

        public void Ruby1000Buy()
        {
            mb.AllClose();
            BuyProductID(ruby1000);


        }

        public void Ruby2000Buy()
        {
            mb.AllClose();
            BuyProductID(ruby2000);


        }

        public void Ruby4000Buy()
        {
            mb.AllClose();
            BuyProductID(ruby4000);


        }

        public void Ruby8000Buy()
        {
            mb.AllClose();
            BuyProductID(ruby8000);


        }




        /// <summary>
        /// Registers six consumable ruby IDs and three non-consumable IDs, then passes this object
        /// to UnityPurchasing.Initialize as the listener. The result arrives later through
        /// OnInitialized or OnInitializeFailed. If both handles are already set, the method returns
        /// early, so repeated calls do not initialize twice.
        /// </summary>
        public void InitializePurchasing()
        {
            if (IsInitialized())
            {
                return;
            }
            var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

            builder.AddProduct(ruby100, ProductType.Consumable);
            builder.AddProduct(ruby500, ProductType.Consumable);
            builder.AddProduct(ruby1000, ProductType.Consumable);
            builder.AddProduct(ruby2000, ProductType.Consumable);
            builder.AddProduct(ruby4000, ProductType.Consumable);
            builder.AddProduct(ruby8000, ProductType.Consumable);
            builder.AddProduct(noads, ProductType.NonConsumable);
            builder.AddProduct(rubypackage, ProductType.NonConsumable);
            builder.AddProduct(rubypackage3000, ProductType.NonConsumable);

            UnityPurchasing.Initialize(this, builder);
        }

        /// <summary>
        /// True only after OnInitialized has stored both handles.
        /// </summary>
        private bool IsInitialized()
        {
            return m_StoreController != null && m_StoreExtensionProvider != null;
        }


        /// <summary>
        /// Looks the ID up in the controller's product collection. A missing ID gives null and an
        /// unavailable product is refused. Those cases, and a call made before initialization, only
        /// log and start no purchase.
        /// </summary>
        private void BuyProductID(string productId)
        {
            if (IsInitialized())
            {
                Product product = m_StoreController.products.WithID(productId);

                if (product != null && product.availableToPurchase)
                {
                    Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));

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
        /// <summary>
        /// On iOS or macOS asks the Apple extension to replay past transactions. Restored
        /// non-consumables come back through ProcessPurchase, so their unlock flags are set again
        /// there. Other platforms only log.
        /// </summary>
        public void RestorePurchases()
        {
            if (!IsInitialized())
            {
                Debug.Log("RestorePurchases FAIL. Not initialized.");
                return;
            }
            if (Application.platform == RuntimePlatform.IPhonePlayer ||
                Application.platform == RuntimePlatform.OSXPlayer)
            {
                Debug.Log("RestorePurchases started ...");

                var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
                // The callback only reports whether the restore request succeeded; it grants
                // nothing itself.
                apple.RestoreTransactions((result) => {
                    Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
                    
                   
                });
            }
            else
            {
                Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
            }
        }

        /// <summary>
        /// Unity IAP calls this once products are retrieved. Storing both handles is what lets
        /// BuyProductID and RestorePurchases proceed.
        /// </summary>
        public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
        {
            
            m_StoreController = controller;

            
            m_StoreExtensionProvider = extensions;
        }

        /// <summary>
        /// Both handles stay null, so later buy and restore calls only log that the store is not
        /// initialized.
        /// </summary>
        public void OnInitializeFailed(InitializationFailureReason error)
        {
            Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
        }

        /// <summary>
        /// Unity IAP calls this for each purchase, including restored ones.
        /// </summary>
        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
        {

            bool validPurchase = true; 

            // Checks the receipt on the device against the Google Play and Apple data and the
            // app's bundle identifier. Validate throws IAPSecurityException for a rejected
            // receipt, and that catch is the only place validPurchase becomes false.
            var validator = new CrossPlatformValidator(GooglePlayTangle.Data(), AppleTangle.Data(), Application.bundleIdentifier);
            try
            {
                var result = validator.Validate(args.purchasedProduct.receipt);

                Debug.Log("Receipt is valid. Contents:");
                // A receipt can hold several entries; each one is only logged.
                foreach (IPurchaseReceipt productReceipt in result)
                {
                    Debug.Log(productReceipt.productID);
                    Debug.Log(productReceipt.purchaseDate);
                    Debug.Log(productReceipt.transactionID);
                }
            }
            catch (IAPSecurityException)
            {
                Debug.Log("Invalid receipt, not unlocking content");
                validPurchase = false;
                mb.AllClose();
            }

            if (validPurchase)
            {
                validPurchase = false;

                // Only the first branch whose ID matches runs. The non-consumable branches save
                // their flag with ObscuredPrefs.Save so the unlock survives a restart. They then
                // rerun their Check method to disable the button at once.
                if (String.Equals(args.purchasedProduct.definition.id, noads, StringComparison.Ordinal))
                {
                    Debug.Log("광고스킵");
                    ObscuredPrefs.SetBool("NoAdsBuy", true);
                    ObscuredPrefs.Save();
                    NoAdsCheck();
                    am.AdmobStop();
                    mb.RubyResultPopupOn();
                }

                else if (String.Equals(args.purchasedProduct.definition.id, rubypackage, StringComparison.Ordinal))
                {
                    ObscuredPrefs.SetBool("RubyPackage", true);
                    ObscuredPrefs.Save();
                    RubyPackageCheck();
                    // Passes 18000 with the key RUBY to pf.CountPlus, then calls
                    // pf.RubyTextUpdate.
                    pf.CountPlus("RUBY", 18000);
                    mb.RubyResultPopupOn();
                    pf.RubyTextUpdate();
                }

                else if (String.Equals(args.purchasedProduct.definition.id, rubypackage3000, StringComparison.Ordinal))
                {

                    ObscuredPrefs.SetBool("RubyPackage3000", true);
                    RubyPackage3000Check();
                    mb.RubyResultPopupOn();
                    pf.CountPlus("RUBY", 6000);
                    ObscuredPrefs.Save();
                    pf.RubyTextUpdate();
                }

                else if (String.Equals(args.purchasedProduct.definition.id, ruby100, StringComparison.Ordinal))
                {
                    mb.RubyResultPopupOn();
                    pf.CountPlus("RUBY", 110);
                    pf.RubyTextUpdate();
                }

                else if (String.Equals(args.purchasedProduct.definition.id, ruby500, StringComparison.Ordinal))
                {
                    mb.RubyResultPopupOn();
                    pf.CountPlus("RUBY", 600);
                    pf.RubyTextUpdate();
                }

                else if (String.Equals(args.purchasedProduct.definition.id, ruby1000, StringComparison.Ordinal))
                {
                    mb.RubyResultPopupOn();
                    pf.CountPlus("RUBY", 1300);
                    pf.RubyTextUpdate();
                }

                else if (String.Equals(args.purchasedProduct.definition.id, ruby2000, StringComparison.Ordinal))
                {
                    mb.RubyResultPopupOn();
                    pf.CountPlus("RUBY", 2800);
                    pf.RubyTextUpdate();
                }

                else if (String.Equals(args.purchasedProduct.definition.id, ruby4000, StringComparison.Ordinal))
                {
                    mb.RubyResultPopupOn();
                    pf.CountPlus("RUBY", 6000);
                    pf.RubyTextUpdate();
                }

                else if (String.Equals(args.purchasedProduct.definition.id, ruby8000, StringComparison.Ordinal))
                {
                    mb.RubyResultPopupOn();
                    pf.CountPlus("RUBY", 12800);
                    pf.RubyTextUpdate();
                }

                else
                {
                    Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
                }

            }
            // Every path returns Complete, including an invalid receipt and an unknown ID. Unity
            // IAP then treats the transaction as finished and does not deliver it again.
            return PurchaseProcessingResult.Complete;
        }

        /// <summary>
        /// Only logs the store-specific ID and the reason; no flag or balance changes.
        /// </summary>
        public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
        {
          
            Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
           
        }
    }
}
