/*
 * Runs the shop as a dialog with four tabs: ship upgrades, ship loadout upgrades, unit upgrades
 * and selling upgrades. Awake creates each tab's panel once under a shared content area and hides
 * it, wires the tab buttons, and subscribes to currency changes so the credits label stays
 * current. When a tab is chosen, SetCurrentPanel swaps the visible panel and asks it to rebuild
 * its content, and SetActiveButton restyles the tab buttons to match. Show always opens on the
 * unit upgrade tab, and the back button only hides the dialog.
 */
using UnityEngine;
using UnityEngine.UI;

namespace PeldaNor
{
    /// <summary>
    ///   Displays the shop.
    /// </summary>
    public class ShopDialog : MonoBehaviour
    {
        /// <summary>
        /// contentPanel is the parent of the four tab panels created in Awake; each button below
        /// has a matching label, and the click handlers and SetActiveButton always pass them
        /// together.
        /// </summary>
        [Header("Component")]
        [SerializeField] RectTransform contentPanel;
        [SerializeField] Button shipUpgradeButton;
        [SerializeField] Text shipUpgradeButtonLabel;
        [SerializeField] Button shipLoadoutUpgradeButton;
        [SerializeField] Text shipLoadoutUpgradeButtonLabel;
        [SerializeField] Button unitUpgradeButton;
        [SerializeField] Text unitUpgradeButtonLabel;
        [SerializeField] Button sellUpgradeButton;
        [SerializeField] Text sellUpgradeButtonLabel;
        [SerializeField] Button backButton;
        [SerializeField] Text creditsLabel;
        /// <summary>
        /// Two sprite and text color pairs: SetActiveButton gives the selected pair to the current
        /// tab and the normal pair to the other three.
        /// </summary>
        [Header("Configuration")]
        [SerializeField] Sprite normalButtonSprite;
        [SerializeField] Color normalButtonTextColor;
        [SerializeField] Sprite selectedButtonSprite;
        [SerializeField] Color selectedButtonTextColor;
        /// <summary>
        /// The four panel instances are created once in Awake and reused; currentPanel is whichever
        /// one is shown and stays null until the first Show.
        /// </summary>
        private UpgradeShipPanel instancedUpgradeShipPanel;
        private UpgradeShipLoadoutPanel instancedUpgradeShipLoadoutPanel;
        private UpgradeUnitPanel instancedUpgradeUnitPanel;
        private SellUpgradePanel instancedSellUpgradePanel;
        private Panel currentPanel;

        /// <summary>
        /// Base for tab contents. SetCurrentPanel calls LoadPanel every time a tab is chosen,
        /// before activating it, so each panel rebuilds from current shop and player data.
        /// </summary>
        public abstract class Panel : MonoBehaviour
        {
            public abstract void LoadPanel();
        }

        /// <summary>
        /// Each prefab is created under contentPanel without keeping world position, so it lays out
        /// relative to the dialog. It is then deactivated so that only the panel chosen by
        /// SetCurrentPanel shows.
        /// </summary>
        void Awake()
        {
            Context.GameEventBus.PlayerCurrencyUpdatedEvent.Subscribe(OnPlayerCurrencyUpdated);
            shipUpgradeButton.onClick.AddListener(OnShipUpgradeButtonClicked);
            shipLoadoutUpgradeButton.onClick.AddListener(OnShipLoadoutUpgradeButtonClicked);
            unitUpgradeButton.onClick.AddListener(OnUnitUpgradeButtonClicked);
            sellUpgradeButton.onClick.AddListener(this.OnSellUpgradeButtonClicked);
            backButton.onClick.AddListener(OnBackButtonClicked);
            instancedUpgradeShipPanel = Instantiate(Context.UiPrefabRepository.upgradeShipPanel, contentPanel, false);
            instancedUpgradeShipPanel.gameObject.SetActive(false);
            instancedUpgradeShipLoadoutPanel = Instantiate(Context.UiPrefabRepository.upgradeShipLoadoutPanel, contentPanel, false);
            instancedUpgradeShipLoadoutPanel.gameObject.SetActive(false);
            instancedSellUpgradePanel = Instantiate(Context.UiPrefabRepository.sellUpgradePanel, contentPanel, false);
            instancedSellUpgradePanel.gameObject.SetActive(false);
            instancedUpgradeUnitPanel = Instantiate(Context.UiPrefabRepository.upgradeUnitPanel, contentPanel, false);
            instancedUpgradeUnitPanel.gameObject.SetActive(false);
        }

        /// <summary>
        /// Pairs with the subscription in Awake so the event bus stops calling UpdateCurrency on a
        /// destroyed dialog.
        /// </summary>
        void OnDestroy()
        {
            Context.GameEventBus.PlayerCurrencyUpdatedEvent.Unsubscribe(OnPlayerCurrencyUpdated);
        }

        /// <summary>
        /// If the dialog has never been active, activating it first runs Awake, so the panels exist
        /// before SetCurrentPanel uses them.
        /// </summary>
        public void Show()
        {
            gameObject.SetActive(true);
            UpdateCurrency();
            SetCurrentPanel(instancedUpgradeUnitPanel);
            SetActiveButton(unitUpgradeButton, unitUpgradeButtonLabel);
            AnalyticsTracker.TrackEvent("ShopDialog Show");
        }

        void UpdateCurrency()
        {
            creditsLabel.text = Context.PlayerService.Session().GetPlayerProgression().Currency.GetCurrentCredits().ToString();
        }

        /// <summary>
        /// The current panel stays active inside the hidden dialog; the next Show switches back to
        /// the unit tab anyway.
        /// </summary>
        public void Hide()
        {
            gameObject.SetActive(false);
            AnalyticsTracker.TrackEvent("ShopDialog Hide");
        }

        /// <summary>
        /// Handles a null currentPanel on the first call. Choosing the tab that is already shown
        /// deactivates it, reloads it and reactivates it, so it is rebuilt.
        /// </summary>
        void SetCurrentPanel(Panel panel)
        {
            if (this.currentPanel != null)
            {
                this.currentPanel.gameObject.SetActive(false);
            }
            this.currentPanel = panel;
            this.currentPanel.LoadPanel();
            this.currentPanel.gameObject.SetActive(true);
        }

        /// <summary>
        /// All four tabs are reset to the normal style first, so only the given pair ends up
        /// highlighted, whichever tab was highlighted before.
        /// </summary>
        void SetActiveButton(Button button, Text label)
        {
            this.shipUpgradeButton.image.sprite = normalButtonSprite;
            this.shipLoadoutUpgradeButton.image.sprite = normalButtonSprite;
            this.unitUpgradeButton.image.sprite = normalButtonSprite;
            this.sellUpgradeButton.image.sprite = normalButtonSprite;
            this.shipUpgradeButtonLabel.color = normalButtonTextColor;
            this.shipLoadoutUpgradeButtonLabel.color = normalButtonTextColor;
            this.unitUpgradeButtonLabel.color = normalButtonTextColor;
            this.sellUpgradeButtonLabel.color = normalButtonTextColor;
            button.image.sprite = this.selectedButtonSprite;
            label.color = this.selectedButtonTextColor;
        }

        private void OnPlayerCurrencyUpdated(PlayerCurrencyUpdatedEventData eventData)
        {
            UpdateCurrency();
        }

        private void OnShipUpgradeButtonClicked()
        {
            SetCurrentPanel(instancedUpgradeShipPanel);
            SetActiveButton(shipUpgradeButton, shipUpgradeButtonLabel);
        }

        private void OnShipLoadoutUpgradeButtonClicked()
        {
            SetCurrentPanel(instancedUpgradeShipLoadoutPanel);
            SetActiveButton(shipLoadoutUpgradeButton, shipLoadoutUpgradeButtonLabel);
        }

        private void OnUnitUpgradeButtonClicked()
        {
            SetCurrentPanel(instancedUpgradeUnitPanel);
            SetActiveButton(unitUpgradeButton, unitUpgradeButtonLabel);
        }

        private void OnSellUpgradeButtonClicked()
        {
            SetCurrentPanel(instancedSellUpgradePanel);
            SetActiveButton(sellUpgradeButton, sellUpgradeButtonLabel);
        }

        private void OnBackButtonClicked()
        {
            Hide();
        }
    }
}
