/*
 * Presents the in-app purchase shop: three credit packs and a no-ads product, each shown through a
 * PremiumShopDialogEntry, plus back and restore buttons. Awake wires the buttons and subscribes to
 * the premium events on the game event bus. Start fills the entries only if the premium service is
 * already enabled, and a later shop-initialized event with enabled set fills them again. Each
 * entry gets a localized title and description and the store's localized price, and it is hidden
 * if the store has no purchasable product for its id. Selecting an entry passes its product id to
 * the premium service, and buying no-ads locks that entry's button.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;

namespace PeldaNor
{
    public class PremiumShopDialog : MonoBehaviour
    {
        /// <summary>
        /// The credit title and description are format strings that receive the formatted credit
        /// amount as their only argument.
        /// </summary>
        private const string KEY_ADD_CREDITS_PRODUCT_TITLE = "PremiumShopDialog/AddCreditsProductTitle";
        private const string KEY_ADD_CREDITS_PRODUCT_DESCRIPTION = "PremiumShopDialog/AddCreditsProductDescription";
        private const string KEY_NO_ADS_PRODUCT_TITLE = "PremiumShopDialog/NoAdsProductTitle";
        private const string KEY_NO_ADS_PRODUCT_DESCRIPTION = "PremiumShopDialog/NoAdsProductDescription";

        [Header("Component")]
        [SerializeField]
        private Button backButton;
        [SerializeField]
        private Button restoreButton;
        [SerializeField]
        private PremiumShopDialogEntry entry10kCredits;
        [SerializeField]
        private PremiumShopDialogEntry entry25kCredits;
        [SerializeField]
        private PremiumShopDialogEntry entry100kCredits;
        [SerializeField]
        private PremiumShopDialogEntry entryNoAds;

        private void Awake()
        {
            backButton.onClick.AddListener(OnBackButtonClicked);
            restoreButton.onClick.AddListener(OnRestoreButtonClicked);
            // Restore visibility is decided once, here, and is not checked again when the shop
            // initializes later.
            restoreButton.gameObject.SetActive(Context.PremiumService.CanRestorePurchases());
            Context.GameEventBus.PremiumShopInitializedEvent.Subscribe(OnPremiumShopInitialized);
            Context.GameEventBus.PremiumProductBoughtEvent.Subscribe(OnPremiumProductBought);
        }

        private void Start()
        {
            UpdateButtons();
        }

        private void OnDestroy()
        {
            Context.GameEventBus.PremiumShopInitializedEvent.Unsubscribe(OnPremiumShopInitialized);
            Context.GameEventBus.PremiumProductBoughtEvent.Unsubscribe(OnPremiumProductBought);
            // UpdateButtons adds these handlers, so they are removed here together with the bus
            // subscriptions.
            entry10kCredits.onPremiumProductSelected -= OnPremiumProductSelected;
            entry25kCredits.onPremiumProductSelected -= OnPremiumProductSelected;
            entry100kCredits.onPremiumProductSelected -= OnPremiumProductSelected;
            entryNoAds.onPremiumProductSelected -= OnPremiumProductSelected;
        }

        /// <summary>
        /// Runs from Start and again on each enabled shop-initialized event. While the service is
        /// disabled, the entries are left untouched and get no selection handler.
        /// </summary>
        private void UpdateButtons()
        {
            if (Context.PremiumService.IsEnabled())
            {
                // The credit amounts only feed the displayed text. For example, 25000 goes through
                // FormatInt into both the title and the description.
                SetAddCreditsValues(entry10kCredits, PremiumService.PRODUCT_ID_10k_CREDITS, 10000);
                SetAddCreditsValues(entry25kCredits, PremiumService.PRODUCT_ID_25k_CREDITS, 25000);
                SetAddCreditsValues(entry100kCredits, PremiumService.PRODUCT_ID_100k_CREDITS, 100000);
                SetNoAdsValue(entryNoAds);

                entry10kCredits.onPremiumProductSelected += OnPremiumProductSelected;
                entry25kCredits.onPremiumProductSelected += OnPremiumProductSelected;
                entry100kCredits.onPremiumProductSelected += OnPremiumProductSelected;
                entryNoAds.onPremiumProductSelected += OnPremiumProductSelected;
            }
        }

        private void SetAddCreditsValues(PremiumShopDialogEntry entry, string id, int credits)
        {
            // The title is upper-cased and the description is not. The price is empty when the
            // store does not know the id. ValidateProduct runs after filling, so an unavailable
            // product is still hidden even though it holds values.
            entry.SetValue(
                id,
                string.Format(LocalizationUtils.LocalizeOrKey(KEY_ADD_CREDITS_PRODUCT_TITLE), LocalizationUtils.FormatInt(credits)).ToUpper(),
                string.Format(LocalizationUtils.LocalizeOrKey(KEY_ADD_CREDITS_PRODUCT_DESCRIPTION), LocalizationUtils.FormatInt(credits)),
                GetProductPrice(id)
            );
            ValidateProduct(entry, id);
        }

        private void SetNoAdsValue(PremiumShopDialogEntry entry)
        {
            // On WebGL the no-ads entry is hidden outright and is never filled or validated.
            if (Application.platform != RuntimePlatform.WebGLPlayer)
            {
                entry.SetValue(
                    PremiumService.PRODUCT_ID_NO_ADS,
                    LocalizationUtils.LocalizeOrKey(KEY_NO_ADS_PRODUCT_TITLE).ToUpper(),
                    LocalizationUtils.LocalizeOrKey(KEY_NO_ADS_PRODUCT_DESCRIPTION),
                    GetProductPrice(PremiumService.PRODUCT_ID_NO_ADS)
                );
                // SetValue has just re-enabled buying. This call locks the button again when the
                // player's progression already records NoAds.
                entryNoAds.CanBuy(!Context.PlayerService.Session().GetPlayerProgression().Premium.NoAds);
                ValidateProduct(entry, PremiumService.PRODUCT_ID_NO_ADS);
            }
            else
            {
                entry.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Hides the entry when the store returns no product or the product is not
        /// availableToPurchase. Nothing here shows an entry again once it is hidden.
        /// </summary>
        private void ValidateProduct(PremiumShopDialogEntry entry, string id) 
        {
            Product product = Context.PremiumService.GetProduct(id);
            if (product == null || !product.availableToPurchase)
            {
                entry.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Returns an empty string for unknown ids. ValidateProduct hides those entries anyway.
        /// </summary>
        private string GetProductPrice(string id)
        {
            Product product = Context.PremiumService.GetProduct(id);
            return product != null ? product.metadata.localizedPriceString : string.Empty;
        }

        /// <summary>
        /// Show and Hide only toggle the dialog's active state and log an analytics event. No shop
        /// data is refreshed here.
        /// </summary>
        public void Show()
        {
            gameObject.SetActive(true);
            AnalyticsTracker.TrackEvent("PremiumShopDialog Show");
        }

        public void Hide()
        {
            gameObject.SetActive(false);
            AnalyticsTracker.TrackEvent("PremiumShopDialog Hide");
        }

        private void OnBackButtonClicked()
        {
            Hide();
        }

        private void OnRestoreButtonClicked()
        {
            Context.PremiumService.RestorePurchases();
        }

        private void OnPremiumProductSelected(string productId)
        {
            Context.PremiumService.BuyProduct(productId);
        }

        /// <summary>
        /// A shop that initializes as disabled is ignored, and the entries keep whatever state they
        /// had.
        /// </summary>
        private void OnPremiumShopInitialized(PremiumShopInitializedEventData eventData)
        {
            if (eventData.enabled)
            {
                UpdateButtons();
            }
        }

        private void OnPremiumProductBought(PremiumProductBoughtEventData eventData)
        {
            // Only no-ads is treated as a one-time purchase here. The credit packs stay buyable
            // after they are bought.
            if (eventData.productId == PremiumService.PRODUCT_ID_NO_ADS)
            {
                entryNoAds.CanBuy(false);
            }
        }
    }
}
