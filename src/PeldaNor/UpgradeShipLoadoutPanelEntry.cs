/*
 * Shows one ship loadout upgrade as a row: its name, icon, price and the turret stats read from
 * the upgrade's prefab. A click on the buy button is passed on through buyButtonClicked with the
 * stored upgrade, and the parent panel decides what to do. The parent sets the content once with
 * SetValue and later changes only the button state through UpdateValue.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace PeldaNor
{
    /// <summary>
    ///   Describes a ship loadout upgrade in the UpgradeShipLoadoutPanel.
    /// </summary>
    public class UpgradeShipLoadoutPanelEntry : MonoBehaviour
    {
        [Header("Component")]
        [SerializeField] Text nameLabel;
        [SerializeField] Image image;
        [SerializeField] Text weaponDamageLabel;
        [SerializeField] Text weaponCooldownLabel;
        [SerializeField] Text weaponLinearSpeedLabel;
        [SerializeField] Text weaponEnergyCostLabel;
        [SerializeField] Text rotationSpeedLabel;
        [SerializeField] Button buyButton;
        [SerializeField] Text buyButtonLabel;
        /// <summary>
        /// The parent panel subscribes here; the event carries the upgrade this row shows.
        /// </summary>
        public BuyButtonClicked buyButtonClicked = new BuyButtonClicked();
        private ShipLoadoutUpgrade upgrade;
        /// <summary>
        /// Localization keys for the stat labels. The localized text is used as a format string,
        /// and the stat value fills its first placeholder.
        /// </summary>
        private const string KEY_TURRET_WEAPON_DAMAGE = "TurretUpgrade/WeaponDamageAttribute";
        private const string KEY_TURRET_WEAPON_COOLDOWN = "TurretUpgrade/WeaponCooldownAttribute";
        private const string KEY_TURRET_WEAPON_LINEAR_SPEED = "TurretUpgrade/WeaponLinearSpeedAttribute";
        private const string KEY_TURRET_WEAPON_ENERGY_COST = "TurretUpgrade/WeaponEnergyCostAttribute";
        private const string KEY_TURRET_ROTATION_SPEED = "TurretUpgrade/RotationSpeedAttribute";

        public class BuyButtonClicked : UnityEvent<ShipLoadoutUpgrade>
        {
        };

        void Awake()
        {
            buyButton.onClick.AddListener(OnBuyButtonClicked);
        }

        /// <summary>
        /// The upgrade must be stored before SetValues runs, because SetValues reads the stats from
        /// this field.
        /// </summary>
        public void SetValue(ShipLoadoutUpgrade upgrade, bool enabled)
        {
            this.upgrade = upgrade;
            buyButtonLabel.text = upgrade.Price.ToString();
            buyButton.interactable = enabled;
            SetValues();
        }

        private void SetValues()
        {
            // The cast throws if the prefab is not a Turret. GetComponent returns null when the
            // component is missing, and the field reads below would then throw.
            Turret turret = (Turret) upgrade.Prefab;
            TurretComponent turretComponent = turret.GetComponent<TurretComponent>();
            // Only the first ranged weapon is shown, so the turret needs at least one.
            RangedWeaponComponent rangedWeaponComponent = turret.rangedWeapons[0].GetComponent<RangedWeaponComponent>();
            nameLabel.text = LocalizationUtils.LocalizeOrKey(upgrade.Name);
            image.sprite = upgrade.Icon;
            weaponDamageLabel.text = string.Format(LocalizationUtils.LocalizeOrKey(KEY_TURRET_WEAPON_DAMAGE), rangedWeaponComponent.damage);
            // "0.0" always gives one decimal place: a cooldown of 2 shows as "2.0" and 0.5 as
            // "0.5".
            weaponCooldownLabel.text = string.Format(LocalizationUtils.LocalizeOrKey(KEY_TURRET_WEAPON_COOLDOWN), rangedWeaponComponent.cooldown.ToString("0.0"));
            weaponLinearSpeedLabel.text = string.Format(LocalizationUtils.LocalizeOrKey(KEY_TURRET_WEAPON_LINEAR_SPEED), rangedWeaponComponent.speed.ToString("0.0"));
            weaponEnergyCostLabel.text = string.Format(LocalizationUtils.LocalizeOrKey(KEY_TURRET_WEAPON_ENERGY_COST), rangedWeaponComponent.energyCost);
            rotationSpeedLabel.text = string.Format(LocalizationUtils.LocalizeOrKey(KEY_TURRET_ROTATION_SPEED), turretComponent.rotationSpeed);
        }

        /// <summary>
        /// Only the button state changes; the displayed stats and price stay as SetValue set them.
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
