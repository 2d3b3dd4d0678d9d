/*
 * Shows one unit upgrade as a row: its name with a colored tier, icon, price and one description
 * line for each text in the upgrade's description. A buy button click is passed on through
 * buyButtonClicked with the stored upgrade. The panel fills the row with SetValue and later
 * changes only the button state.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace PeldaNor
{
    /// <summary>
    ///   Describes a unit upgrade in the UpgradeUnitPanel.
    /// </summary>
    public class UpgradeUnitPanelEntry : MonoBehaviour
    {
        [Header("Component")]
        [SerializeField] Text nameLabel;
        [SerializeField] Image image;
        [SerializeField] RectTransform descriptionPanel;
        [SerializeField] Button buyButton;
        [SerializeField] Text buyButtonLabel;
        [Header("Configuration")]
        [SerializeField] Color tierColor;
        /// <summary>
        /// A template Text that is copied once for each description line.
        /// </summary>
        [SerializeField] Text descriptionLabel;
        public BuyButtonClicked buyButtonClicked = new BuyButtonClicked();
        private UnitUpgrade unitUpgrade;

        public class BuyButtonClicked : UnityEvent<UnitUpgrade>
        {
            private int unitUpgradeId;
        };

        void Awake()
        {
            buyButton.onClick.AddListener(OnBuyButtonClicked);
        }

        /// <summary>
        /// Clearing descriptionPanel first stops earlier description lines from staying if SetValue
        /// runs again.
        /// </summary>
        public void SetValue(UnitUpgrade unitUpgrade, bool enabled)
        {
            this.unitUpgrade = unitUpgrade;
            GameUtils.ClearChildren(descriptionPanel.gameObject);
            // ToHtmlStringRGB gives six hex digits without alpha, so pure red becomes
            // <color="#FF0000">, which wraps the tier in rich text.
            nameLabel.text = LocalizationUtils.LocalizeOrKey(unitUpgrade.Name) + " <color=\"#" + ColorUtility.ToHtmlStringRGB(tierColor) + "\">" + LocalizationUtils.LocalizeOrKey(unitUpgrade.Tier, true) + "</color>";
            image.sprite = unitUpgrade.Icon;
            buyButtonLabel.text = unitUpgrade.Price.ToString();
            buyButton.interactable = enabled;
            SetDescription();
        }

        /// <summary>
        /// Description and DescriptionModifier are read as parallel arrays: line i uses modifier i,
        /// so the modifiers need at least as many items as the descriptions.
        /// </summary>
        private void SetDescription()
        {
            for (int i = 0; i < unitUpgrade.Description.Length; i++)
            {
                Text instance = Instantiate(descriptionLabel, descriptionPanel.transform, false);
                instance.text = string.Format(LocalizationUtils.LocalizeOrKey(unitUpgrade.Description[i]), unitUpgrade.DescriptionModifier[i]);
            }
        }

        public void UpdateValue(bool enabled)
        {
            buyButton.interactable = enabled;
        }

        private void OnBuyButtonClicked()
        {
            buyButtonClicked.Invoke(unitUpgrade);
        }
    }
}
