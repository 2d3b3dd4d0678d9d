/*
 * Connects the game to Unity IAP as its store listener. On platforms other than iPhone, the
 * constructor registers every repository product and starts asynchronous initialization. The
 * outcome arrives in OnInitialized or OnInitializeFailed and is announced on the event bus.
 * Purchases go out through BuyProduct and come back either through ProcessPurchase, which applies
 * the matching repository product and tells the player, or through OnPurchaseFailed.
 * storeController and extensionProvider stay null until initialization succeeds.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Extension;

namespace PeldaNor
{
    public class PremiumService : IStoreListener
    {
        public const string PRODUCT_ID_10k_CREDITS = "sz_10k_credits";
        public const string PRODUCT_ID_25k_CREDITS = "sz_25k_credits";
        public const string PRODUCT_ID_100k_CREDITS = "sz_100k_credits";
        public const string PRODUCT_ID_NO_ADS = "sz_no_ads";

        private const string KEY_PRODUCT_PURCHASED = "PremiumService/ProductPurchasedMessage";
        private const string KEY_PRODUCT_PURCHASED_ERROR = "PremiumService/ProductPurchasedErrorMessage";
        private const string KEY_PRODUCT_PURCHASED_FAILED = "PremiumService/PurchasedFailedMessage";

        private readonly IPremiumRepository premiumRepository;
        private readonly GameEventBus gameEventBus;
        private IStoreController storeController;
        private IExtensionProvider extensionProvider;

        public PremiumService(IPremiumRepository premiumRepository, GameEventBus gameEventBus)
        {
            this.premiumRepository = premiumRepository;
            this.gameEventBus = gameEventBus;

            // On iPhone no initialization is started, so IsEnabled stays false and the store
            // controller stays null.
            if (Application.platform != RuntimePlatform.IPhonePlayer)
            {
                ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

                foreach (IPremiumProduct premiumProduct in premiumRepository.GetProducts())
                {
                    builder.AddProduct(premiumProduct.Id, premiumProduct.ProductType);
                }

                UnityPurchasing.Initialize(this, builder);
            }
        }

        /// <summary>
        /// True only after OnInitialized has stored both references.
        /// </summary>
        public bool IsEnabled()
        {
            return this.storeController != null && this.extensionProvider != null;
        }

        /// <summary>
        /// Requires a successful initialization first; before that, storeController is null and
        /// this throws NullReferenceException.
        /// </summary>
        public Product GetProduct(string id)
        {
            return this.storeController.products.WithID(id);
        }

        public void BuyProduct(String productId)
        {
            // Same precondition as GetProduct. Unknown or unavailable products are ignored without
            // a message. The purchase result is reported later through ProcessPurchase or
            // OnPurchaseFailed.
            Product product = this.storeController.products.WithID(productId);
            if (product != null && product.availableToPurchase)
            {
                this.storeController.InitiatePurchase(product);
                Debug.Log("Purchasing product asynchronously: '" + product.definition.id + "'");
            }
        }

        public bool CanRestorePurchases()
        {
            return Application.platform == RuntimePlatform.IPhonePlayer ||
                Application.platform == RuntimePlatform.OSXPlayer;
        }

        /// <summary>
        /// Uses the Apple extension, so it runs only on iPhone and macOS players. The callback only
        /// logs; any restored purchases are delivered through ProcessPurchase.
        /// </summary>
        public void RestorePurchases()
        {
            if (CanRestorePurchases())
            {
                Debug.Log("RestorePurchases Started");

                IAppleExtensions apple = this.extensionProvider.GetExtension<IAppleExtensions>();
                apple.RestoreTransactions((result) =>
                {
                    Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
                });
            }
            else
            {
                Debug.Log("RestorePurchases not supported on this platform. Current = " + Application.platform);
            }
        }

        public void OnInitialized(IStoreController storeController, IExtensionProvider extensionProvider)
        {
            this.storeController = storeController;
            this.extensionProvider = extensionProvider;
            this.gameEventBus.PremiumShopInitializedEvent.Invoke(new PremiumShopInitializedEventData { enabled = this.IsEnabled() });
            Debug.Log("PremiumService Initialized");
        }

        public void OnInitializeFailed(InitializationFailureReason error)
        {
            // Reports the current IsEnabled value, which is false unless an earlier initialization
            // succeeded.
            this.gameEventBus.PremiumShopInitializedEvent.Invoke(new PremiumShopInitializedEventData { enabled = this.IsEnabled() });
            Debug.Log("PremiumService Initialization Failed: " + error.ToString());
        }

        /// <summary>
        /// Returns Pending unless the product was applied. A purchase whose id the repository does
        /// not know (KeyNotFoundException), or whose Apply throws, stays unfinished in the store.
        /// result is set to Complete right after Apply, so a failure while raising the event or
        /// notifying the player still returns Complete, although the catch also shows the error
        /// message.
        /// </summary>
        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs arguments)
        {
            PurchaseProcessingResult result = PurchaseProcessingResult.Pending;

            try
            {
                IPremiumProduct product = this.premiumRepository.GetProduct(arguments.purchasedProduct.definition.id);
                product.Apply();

                result = PurchaseProcessingResult.Complete;
                this.gameEventBus.PremiumProductBoughtEvent.Invoke(new PremiumProductBoughtEventData { productId = product.Id });
                // The localized text is used as a format string and filled with the store's
                // localized product title.
                this.NotifyPlayer(String.Format(LocalizationUtils.LocalizeOrKey(KEY_PRODUCT_PURCHASED), arguments.purchasedProduct.metadata.localizedTitle), NotificationSeverity.Information);
            }
            catch (Exception e)
            {
                this.NotifyPlayer(String.Format(LocalizationUtils.LocalizeOrKey(KEY_PRODUCT_PURCHASED_ERROR), arguments.purchasedProduct.metadata.localizedTitle + " " + e.Message), NotificationSeverity.Warning);
                Debug.Log(e);
            }

            return result;
        }

        public void OnPurchaseFailed(Product product, PurchaseFailureReason error)
        {
            this.NotifyPlayer(String.Format(LocalizationUtils.LocalizeOrKey(KEY_PRODUCT_PURCHASED_FAILED), error.ToString()), NotificationSeverity.Warning);
        }

        private void NotifyPlayer(String message, NotificationSeverity severity)
        {
            // Every message to the player goes through the event bus as a text notification with a
            // duration value of 2.5.
            this.gameEventBus.NotificationEvent.Invoke(new TextNotification(message, 2.5f, severity));
        }
    }
}
