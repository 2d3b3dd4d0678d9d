/*
 * Shows one ship upgrade as a row: name with unit type, icon, price and ship stats read from
 * components on the upgrade's prefab. A click on the buy button goes out through buyButtonClicked
 * carrying the stored upgrade. SetValue fills the whole row once, and UpdateValue later changes
 * only whether the button can be clicked.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace PeldaNor
{
    /// <summary>
    ///   Describes a ship upgrade in the UpgradeShipPanel.
    /// </summary>
    public class UpgradeShipPanelEntry : MonoBehaviour
    {
        [Header("Component")]
        [SerializeField] Text nameLabel;
        [SerializeField] Image image;
        [SerializeField] Text armorLabel;
        [SerializeField] Text healthLabel;
        [SerializeField] Text energyLabel;
        [SerializeField] Text energyRechargeAmountLabel;
        [SerializeField] Text energyRechargeFrequencyLabel;
        [SerializeField] Button buyButton;
        [SerializeField] Text buyButtonLabel;
        /// <summary>
        /// The owning panel listens here to handle purchases of this row's upgrade.
        /// </summary>
        public BuyButtonClicked buyButtonClicked = new BuyButtonClicked();
        private ShipUpgrade upgrade;
        /// <summary>
        /// Localization keys whose text serves as a format string; each stat value fills its first
        /// placeholder.
        /// </summary>
        private const string KEY_SHIP_ARMOR = "ShipUpgrade/ArmorAttribute";
        private const string KEY_SHIP_HEALTH = "ShipUpgrade/HealthAttribute";
        private const string KEY_SHIP_ENERGY = "ShipUpgrade/EnergyAttribute";
        private const string KEY_SHIP_ENERGY_RECHARGE_AMOUNT = "ShipUpgrade/EnergyRechargeAmountAttribute";
        private const string KEY_SHIP_ENERGY_RECHARGE_FREQUENCY = "ShipUpgrade/EnergyRechargeFrequencyAttribute";

        public class BuyButtonClicked : UnityEvent<ShipUpgrade>
        {
        };

        void Awake()
        {
            buyButton.onClick.AddListener(OnBuyButtonClicked);
        }

        /// <summary>
        /// The upgrade is stored before SetValues, which reads every stat from it.
        /// </summary>
        public void SetValue(ShipUpgrade upgrade, bool enabled)
        {
            this.upgrade = upgrade;
            buyButtonLabel.text = upgrade.Price.ToString();
            buyButton.interactable = enabled;
            SetValues();
        }

        /// <summary>
        /// The prefab needs energy, recharge, unit, armor and health components. GetComponent
        /// returns null for a missing one, and the field read after it then throws.
        /// </summary>
        private void SetValues()
        {
            EnergyComponent energyComponent = upgrade.Prefab.GetComponent<EnergyComponent>();
            RechargeOverTimeComponent rechargeOverTimeComponent = upgrade.Prefab.GetComponent<RechargeOverTimeComponent>();
            // The recharge amount and frequency both come from this one configuration object.
            AmountOverTimeUnitEffectConfiguration amountOverTimeUnitEffectConfiguration = rechargeOverTimeComponent.configuration;
            // The result is the localized name followed by the localized unit type in parentheses,
            // for example "Name (Type)".
            nameLabel.text = LocalizationUtils.LocalizeOrKey(upgrade.Name) + " (" + LocalizationUtils.LocalizeOrKey(upgrade.Prefab.GetComponent<UnitComponent>().unitType) + ")";
            image.sprite = upgrade.Icon;
            armorLabel.text = string.Format(LocalizationUtils.LocalizeOrKey(KEY_SHIP_ARMOR), upgrade.Prefab.GetComponent<ArmorComponent>().armor);
            healthLabel.text = string.Format(LocalizationUtils.LocalizeOrKey(KEY_SHIP_HEALTH), upgrade.Prefab.GetComponent<HealthComponent>().maxHealth);
            energyLabel.text = string.Format(LocalizationUtils.LocalizeOrKey(KEY_SHIP_ENERGY), energyComponent.maxEnergy);
            energyRechargeAmountLabel.text = string.Format(LocalizationUtils.LocalizeOrKey(KEY_SHIP_ENERGY_RECHARGE_AMOUNT), amountOverTimeUnitEffectConfiguration.amount);
            energyRechargeFrequencyLabel.text = string.Format(LocalizationUtils.LocalizeOrKey(KEY_SHIP_ENERGY_RECHARGE_FREQUENCY), amountOverTimeUnitEffectConfiguration.frequency);
        }

        /// <summary>
        /// Leaves the text as it is and changes only whether the button can be clicked.
        /// </summary>
        public void UpdateValue(bool enabled)
        {
            buyButton.interactable = enabled;
        }

        private void OnBuyButtonClicked()
        {
            buyButtonClicked.Invoke(upgrade);
        }
    }
}
