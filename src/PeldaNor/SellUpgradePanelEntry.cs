/*
 * Shows one row in the sell panel: the upgrade's localized name, its icon and its price. When its
 * button is pressed it invokes sellButtonClicked with the stored upgrade.
 */
using UnityEngine;
using UnityEngine.UI;

namespace PeldaNor
{
    public class SellUpgradePanelEntry : MonoBehaviour
    {
        [Header("Component")]
        [SerializeField]
        private Text nameLabel;
        [SerializeField]
        private Image image;
        [SerializeField]
        private Button buyButton;
        [SerializeField]
        private Text buyButtonLabel;

        /// <summary>
        /// This is a public UnityEvent, so the panel attaches its handler with AddListener after
        /// instantiating the row.
        /// </summary>
        public SellButtonClickedEvent sellButtonClicked = new SellButtonClickedEvent();

        private SellableUpgrade sellableUpgrade;

        private void Awake()
        {
            buyButton.onClick.AddListener(OnSellButtonClicked);
        }

        public void SetValue(SellableUpgrade sellableUpgrade)
        {
            this.sellableUpgrade = sellableUpgrade;

            nameLabel.text = LocalizationUtils.LocalizeOrKey(sellableUpgrade.Name);
            image.sprite = sellableUpgrade.Icon;
            // The price is shown through plain ToString, with no localized number formatting.
            buyButtonLabel.text = this.sellableUpgrade.Price.ToString();
            // enabled is this component's own MonoBehaviour flag, not a property of the upgrade.
            // The button is therefore interactable whenever the component is enabled at the time
            // of the call.
            buyButton.interactable = enabled;
        }

        private void OnSellButtonClicked()
        {
            sellButtonClicked.Invoke(sellableUpgrade);
        }

        public class SellButtonClickedEvent : UnityEngine.Events.UnityEvent<SellableUpgrade>
        {
            // This class is needed to create a UnityEvent with a parameter
        };
    }
}
