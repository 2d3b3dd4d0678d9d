/*
 * Fills a ship statistics panel from a ship in the scene and from lists of owned upgrades,
 * covering turret, shield, support, hull and bought-upgrade sections. Show stores its inputs in
 * fields and then runs the section setters in a fixed order. The turret and ship setters rebuild
 * their dropdowns first, and each dropdown index maps straight into the stored list. Picking a
 * dropdown entry equips that upgrade, raises an event and calls Refresh, which reloads the
 * player's progression and calls Show again. While the panel is open, the canvas scaler's
 * width/height match is forced to 0.5, and Hide restores the saved value.
 */
using System.Collections.Generic;
using System.Linq;
using PeldaNor;
using UnityEngine;
using UnityEngine.UI;

namespace PeldaNor {
	/// <summary>
	/// This component displays the whole stats of the currently selected ship.
	/// </summary>
	public class ShipStatisticsDialog : MonoBehaviour {
		/// <summary>
		/// The localized texts for these keys serve as composite format strings. The turret, shield
		/// and ship ones get one argument. The support usage and direct ones also get one, while
		/// the over-time ones get three.
		/// </summary>
		private const string KEY_TURRET_WEAPON_DAMAGE = "TurretUpgrade/WeaponDamageAttribute";
		private const string KEY_TURRET_WEAPON_COOLDOWN = "TurretUpgrade/WeaponCooldownAttribute";
		private const string KEY_TURRET_WEAPON_LINEAR_SPEED = "TurretUpgrade/WeaponLinearSpeedAttribute";
		private const string KEY_TURRET_WEAPON_ENERGY_COST = "TurretUpgrade/WeaponEnergyCostAttribute";
		private const string KEY_TURRET_ROTATION_SPEED = "TurretUpgrade/RotationSpeedAttribute";

		private const string KEY_SPAWN_SHIELD_DURATION = "SpawnWeaponUpgrade/ShieldDurationAttribute";
		private const string KEY_SPAWN_SHIELD_COOLDOWN = "SpawnWeaponUpgrade/ShieldCooldownAttribute";
		private const string KEY_SPAWN_ENERGY_COST = "SpawnWeaponUpgrade/EnergyCostAttribute";

		private const string KEY_SUPPORT_REPAIR_DIRECT = "SupportUpgrade/RepairDirectAttribute";
		private const string KEY_SUPPORT_REPAIR_OVER_TIME = "SupportUpgrade/RepairOverTimeAttribute";
		private const string KEY_SUPPORT_RECHARGE_DIRECT = "SupportUpgrade/RechargeDirectAttribute";
		private const string KEY_SUPPORT_RECHARGE_OVER_TIME = "SupportUpgrade/RechargeOverTimeAttribute";
		private const string KEY_SUPPORT_USAGES = "SupportUpgrade/UsagesAttribute";

		private const string KEY_SHIP_ARMOR = "ShipUpgrade/ArmorAttribute";
		private const string KEY_SHIP_HEALTH = "ShipUpgrade/HealthAttribute";
		private const string KEY_SHIP_ENERGY = "ShipUpgrade/EnergyAttribute";
		private const string KEY_SHIP_ENERGY_RECHARGE_AMOUNT = "ShipUpgrade/EnergyRechargeAmountAttribute";
		private const string KEY_SHIP_ENERGY_RECHARGE_FREQUENCY = "ShipUpgrade/EnergyRechargeFrequencyAttribute";

		private const string KEY_NO_UPGRADES_LABEL = "ShipStatisticsDialog/NoUpradesLabel";

		/// <summary>
		/// Options are added in turretUpgrades order, so the selected index is also an index into
		/// that list.
		/// </summary>
		[Header("Turret")] [SerializeField] private Dropdown selectTurretDropdown;
		[SerializeField] private Image selectTurretDropdownArrow;
		[SerializeField] private Image turretImage;
		[SerializeField] private Text turretWeaponDamageLabel;
		[SerializeField] private Text turretWeaponCooldownLabel;
		[SerializeField] private Text turretWeaponLinearSpeedLabel;
		[SerializeField] private Text turretWeaponEnergyCostLabel;
		[SerializeField] private Text turretRotationSpeedLabel;
		
		[Header("Shield")] [SerializeField] private Text shieldNameLabel;
		[SerializeField] private Text shieldDurationLabel;
		[SerializeField] private Text shieldCooldownLabel;
		[SerializeField] private Text shieldEnergyCostLabel;

		[Header("Support")] [SerializeField] private Text firstSupportNameLabel;
		[SerializeField] private Text firstSupportStatisticsLabel;
		[SerializeField] private Text secondSupportNameLabel;
		[SerializeField] private Text secondSupportStatisticsLabel;

		[Header("Ship")] [SerializeField] private Dropdown selectShipDropdown;
		[SerializeField] private Image selectShipDropdownArrow;
		[SerializeField] private Text shipArmorLabel;
		[SerializeField] private Text shipHealthLabel;
		[SerializeField] private Text shipEnergyLabel;
		[SerializeField] private Text shipEnergyRechargeAmountLabel;
		[SerializeField] private Text shipEnergyRechargeFrequencyLabel;

		/// <summary>
		/// All children of this panel are destroyed and rebuilt on every Show.
		/// </summary>
		[Header("Upgrade")] [SerializeField] private VerticalLayoutGroup upgradeContentPanel;

		[Header("Component")] [SerializeField] private Button buyUpgradesButton;
		[SerializeField] private Button exitButton;

		/// <summary>
		/// Each event starts with an empty delegate, so raising it needs no null check even when
		/// nobody has subscribed.
		/// </summary>
		public event System.Action onExitSelected = () => { };
		public event System.Action<TurretUpgrade> onTurretSelected = (a) => { };
		public event System.Action<ShipUpgrade> onShipSelected = (a) => { };

		/// <summary>
		/// Template row; one copy is instantiated per bought unit upgrade, or a single copy for the
		/// empty case.
		/// </summary>
		[Header("Configuration")] [SerializeField] private Text upgradeEntry;
		/// <summary>
		/// Goes into a rich-text color tag as RRGGBB, so its alpha is not used.
		/// </summary>
		[SerializeField] private Color upgradeTierColor;
		/// <summary>
		/// Tints the dropdown arrows: enabled when there is more than one choice, disabled
		/// otherwise.
		/// </summary>
		[SerializeField] private Color enabledColor;
		[SerializeField] private Color disabledColor;

		/// <summary>
		/// Created once in Awake and reused by every click on the buy button.
		/// </summary>
		private ShopDialog instancedShopDialog;
		private Ship ship;
		/// <summary>
		/// These lists hold the data from the last Show; the dropdown handlers index into them.
		/// </summary>
		private List<UnitUpgrade> unitUpgrades;
		private List<TurretUpgrade> turretUpgrades;
		private List<SpawnWeaponUpgrade> shieldUpgrades;
		private List<SkillWeaponUpgrade> supportUpgrades;
		private List<ShipUpgrade> shipUpgrades;
		private CanvasScaler canvasScaler;
		/// <summary>
		/// The scaler's match value as found in Awake, put back by Hide.
		/// </summary>
		private float matchWidthOrHeight;
		
		private void Awake() {
			selectTurretDropdown.onValueChanged.AddListener(OnSelectTurretValueChanged);
			selectTurretDropdown.ClearOptions();

			selectShipDropdown.onValueChanged.AddListener(OnSelectShipValueChanged);
			selectShipDropdown.ClearOptions();

			buyUpgradesButton.onClick.AddListener(OnBuyUpgradesButtonClicked);

			exitButton.onClick.AddListener(OnExitButtonClicked);

			// The shop dialog is parented to the canvas above this dialog and stays hidden until
			// the buy button is clicked.
			instancedShopDialog = Instantiate(Context.UiPrefabRepository.shopDialog,
				GetComponentInParent<Canvas>().transform, false);
			instancedShopDialog.gameObject.SetActive(false);
			
			// FindObjectOfType returns whichever Canvas Unity finds first, which need not be the
			// one this dialog sits under.
			canvasScaler = FindObjectOfType<Canvas>().GetComponent<CanvasScaler>();
			matchWidthOrHeight = canvasScaler.matchWidthOrHeight;
		}

		/// <summary>
		/// Displays this dialog with all correct values set.
		/// </summary>
		/// <param name="ship">The ship currently selected and to display.</param>
		/// <param name="unitUpgrades">Collection of bought unit upgrades for the given unit.</param>
		/// <param name="shipLoadoutUpgrades">Collection of owned loadout upgrades.</param>
		/// <param name="shipUpgrades">Collection of owned ship upgrades.</param>
		public void Show(Ship ship, List<UnitUpgrade> unitUpgrades = null,
			List<ShipLoadoutUpgrade> shipLoadoutUpgrades = null, List<ShipUpgrade> shipUpgrades = null) {
			// Shown again after Hide; a dialog that starts inactive runs its Awake here.
			gameObject.SetActive(true);
			// A match of 0.5 weights screen width and height equally when scaling the UI.
			canvasScaler.matchWidthOrHeight = 0.5f;
			this.ship = ship;
			// No unit upgrades given is an empty list, because the ship and upgrade sections
			// enumerate it.
			this.unitUpgrades = unitUpgrades ?? new List<UnitUpgrade>();
			// May stay null; the ship dropdown is then left empty and disabled, with no hull stats
			// skipped.
			this.shipUpgrades = shipUpgrades;
			// A null loadout list leaves all three lists null, and the turret, shield and support
			// sections then keep their previous texts.
			turretUpgrades = shipLoadoutUpgrades?.OfType<TurretUpgrade>().ToList();
			shieldUpgrades = shipLoadoutUpgrades?.OfType<SpawnWeaponUpgrade>().ToList();
			supportUpgrades = shipLoadoutUpgrades?.OfType<SkillWeaponUpgrade>().ToList();

			// Every setter reads the fields assigned above, so these calls must come after them.
			SetTurretValues();
			SetShieldValues();
			SetSupportValues();
			SetShipValues();
			SetUpgradeValues();
		}

		/// <summary>
		/// Hides this dialog.
		/// </summary>
		public void Hide() {
			// Restores the scaler before deactivating, so the rest of the UI gets its own scaling
			// back.
			canvasScaler.matchWidthOrHeight = matchWidthOrHeight;
			gameObject.SetActive(false);
		}

		private void SetTurretValues() {
			LoadSelectTurretDropdown();

			// Any turret upgrade bought or equipped?
			if (turretUpgrades != null) {
				// LoadSelectTurretDropdown has just set the dropdown value. When it falls into the
				// single-option branch, ClearOptions has left the value at 0.
				TurretUpgrade upgrade = turretUpgrades[selectTurretDropdown.value];

				// Did the player has a turret equipped?
				if (upgrade != null) {
					SetTurretValue(upgrade);
				}
			}
		}

		/// <summary>
		/// The numbers come from the ship's first turret and its first ranged weapon; the upgrade
		/// supplies only the icon.
		/// </summary>
		private void SetTurretValue(TurretUpgrade upgrade) {
			RangedWeaponComponent rangedWeaponComponent =
				ship.turrets[0].rangedWeapons[0].GetComponent<RangedWeaponComponent>();
			TurretComponent turretComponent = ship.turrets[0].GetComponent<TurretComponent>();
			// Used only as the parenthetical shown after the damage figure.
			int rangedWeaponComponentDamageModifier = turretComponent.GetComponent<Turret>().rangedWeapons[0]
				.rangedWeaponComponent.damageModifier;
			// The bought TurretRotationSpeedIncrease amounts are summed, for example 5 and 10 give
			// 15 and the label ends with " (+15)"; none gives 0 and no suffix.
			int rotationSpeedModifier = unitUpgrades
				.OfType<TurretRotationSpeedIncrease>()
				.Aggregate(0, (accumulator, value) => accumulator + value.Amount);

			turretImage.sprite = upgrade.Icon;
			// The base figure already includes this weapon's own modifier, for example damage 20
			// plus damageModifier 5 shows 25.
			turretWeaponDamageLabel.text = AddModifier(string.Format(
				LocalizationUtils.LocalizeOrKey(KEY_TURRET_WEAPON_DAMAGE).ToUpper(),
				rangedWeaponComponent.damage + rangedWeaponComponent.damageModifier), rangedWeaponComponentDamageModifier);
			turretWeaponCooldownLabel.text = string.Format(
				LocalizationUtils.LocalizeOrKey(KEY_TURRET_WEAPON_COOLDOWN).ToUpper(), rangedWeaponComponent.cooldown);
			turretWeaponLinearSpeedLabel.text = string.Format(
				LocalizationUtils.LocalizeOrKey(KEY_TURRET_WEAPON_LINEAR_SPEED).ToUpper(),
				rangedWeaponComponent.speed.ToString("0.0"));
			turretWeaponEnergyCostLabel.text = string.Format(
				LocalizationUtils.LocalizeOrKey(KEY_TURRET_WEAPON_ENERGY_COST).ToUpper(),
				rangedWeaponComponent.energyCost);
			turretRotationSpeedLabel.text = AddModifier(string.Format(
				LocalizationUtils.LocalizeOrKey(KEY_TURRET_ROTATION_SPEED).ToUpper(), turretComponent.rotationSpeed),
				rotationSpeedModifier);
		}

		/// <summary>
		/// Only the first shield upgrade is named; its stats come from the ship's first spawn
		/// weapon.
		/// </summary>
		private void SetShieldValues() {
			if (shieldUpgrades != null) {
				SpawnWeaponUpgrade upgrade = shieldUpgrades[0];

				// Did the player has a shield equipped?
				if (upgrade != null) {
					SpawnWeaponComponent spawnWeaponComponent = ship.spawnWeapons[0].GetComponent<SpawnWeaponComponent>();
					// This sum is shown only as the duration suffix; the lifespan itself is the
					// component's base value.
					int lifespanModifier = unitUpgrades
						.OfType<SpawnWeaponLifespanIncrease>()
						.Aggregate(0, (accumulator, value) => accumulator + value.Amount);

					shieldNameLabel.text = LocalizationUtils.LocalizeOrKey(upgrade.Name).ToUpper();
					shieldDurationLabel.text = AddModifier(string.Format(
						LocalizationUtils.LocalizeOrKey(KEY_SPAWN_SHIELD_DURATION).ToUpper(),
						spawnWeaponComponent.lifespan), lifespanModifier);
					shieldCooldownLabel.text = string.Format(
						LocalizationUtils.LocalizeOrKey(KEY_SPAWN_SHIELD_COOLDOWN).ToUpper(),
						spawnWeaponComponent.cooldown);
					shieldEnergyCostLabel.text = string.Format(
						LocalizationUtils.LocalizeOrKey(KEY_SPAWN_ENERGY_COST).ToUpper(), spawnWeaponComponent.energyCost);
				}
			}
		}

		/// <summary>
		/// The first two support upgrades are read by position: the first is expected to carry a
		/// repair and a repair-over-time effect, and the second a recharge and a recharge-over-time
		/// effect, each as effects 0 and 1.
		/// </summary>
		private void SetSupportValues() {
			if (supportUpgrades != null) {
				SkillWeaponUpgrade firstSupportUpgrade = supportUpgrades[0];
				List<UnitEffectBuilder> firstSupportUpgradeEffects = firstSupportUpgrade.Prefab
					.GetComponent<SkillWeaponComponent>()
					.effects;
				// Fresh effect objects are built from the upgrade's prefab only to read their
				// configuration; the ship's own state is not used.
				RepairEffect repairEffect = firstSupportUpgradeEffects[0].CreateUnitEffect() as RepairEffect;
				RepairOverTimeEffect repairOverTimeEffect =
					firstSupportUpgradeEffects[1].CreateUnitEffect() as RepairOverTimeEffect;

				firstSupportNameLabel.text = LocalizationUtils.LocalizeOrKey(firstSupportUpgrade.Name).ToUpper();
				// Here the text is uppercased after formatting, unlike the turret and ship labels,
				// whose template is uppercased before formatting.
				firstSupportStatisticsLabel.text = string.Format(
					LocalizationUtils.LocalizeOrKey(KEY_SUPPORT_USAGES),
					firstSupportUpgrade.Prefab.GetComponent<ConsumableComponent>().maxUses.ToString()).ToUpper();
				// Each support label ends up as three lines: uses, direct amount and over-time
				// amount.
				firstSupportStatisticsLabel.text += "\n" + string.Format(
					LocalizationUtils.LocalizeOrKey(KEY_SUPPORT_REPAIR_DIRECT), repairEffect.Configuration.amount.ToString()).ToUpper();
				firstSupportStatisticsLabel.text += "\n" + string.Format(
					LocalizationUtils.LocalizeOrKey(KEY_SUPPORT_REPAIR_OVER_TIME), repairOverTimeEffect.GetUnitEffect().Configuration.amount.ToString(), repairOverTimeEffect.GetConfiguration().frequency,
					repairOverTimeEffect.GetConfiguration().GetDuration()).ToUpper();

				// The second slot is built the same way, with recharge effects in place of repair
				// effects.
				SkillWeaponUpgrade secondSupportUpgrade = supportUpgrades[1];
				List<UnitEffectBuilder> secondSupportUpgradeEffects = secondSupportUpgrade.Prefab
					.GetComponent<SkillWeaponComponent>()
					.effects;
				RechargeEffect rechargeEffect = secondSupportUpgradeEffects[0].CreateUnitEffect() as RechargeEffect;
				RechargeOverTimeEffect rechargeOverTimeEffect =
					secondSupportUpgradeEffects[1].CreateUnitEffect() as RechargeOverTimeEffect;

				secondSupportNameLabel.text = LocalizationUtils.LocalizeOrKey(secondSupportUpgrade.Name).ToUpper();
				secondSupportStatisticsLabel.text = string.Format(
					LocalizationUtils.LocalizeOrKey(KEY_SUPPORT_USAGES),
					secondSupportUpgrade.Prefab.GetComponent<ConsumableComponent>().maxUses.ToString()).ToUpper();
				secondSupportStatisticsLabel.text += "\n" + string.Format(
					LocalizationUtils.LocalizeOrKey(KEY_SUPPORT_RECHARGE_DIRECT), rechargeEffect.Configuration.amount.ToString()).ToUpper();
				secondSupportStatisticsLabel.text += "\n" + string.Format(
					LocalizationUtils.LocalizeOrKey(KEY_SUPPORT_RECHARGE_OVER_TIME), rechargeOverTimeEffect.GetUnitEffect().Configuration.amount.ToString(),
					rechargeOverTimeEffect.GetConfiguration().frequency,
					rechargeOverTimeEffect.GetConfiguration().GetDuration()).ToUpper();
			}
		}

		/// <summary>
		/// Base values come from the ship's components, and the bought unit upgrades add
		/// parenthetical bonuses.
		/// </summary>
		private void SetShipValues() {
			LoadSelectShipDropdown();
			// Each modifier is the sum of the matching upgrade amounts, for example two
			// ArmorAmountIncrease of 2 and 3 give " (+5)".
			int armorModifier = unitUpgrades
				.OfType<ArmorAmountIncrease>()
				.Aggregate(0, (accumulator, value) => accumulator + value.Amount);
			int healthModifier = unitUpgrades
				.OfType<HealthAmountIncrease>()
				.Aggregate(0, (accumulator, value) => accumulator + value.Amount);
			int energyModifier = unitUpgrades
				.OfType<EnergyAmountIncrease>()
				.Aggregate(0, (accumulator, value) => accumulator + value.Amount);
			int energyRechargeAmountModifier = unitUpgrades
				.OfType<EnergyRechargeAmountIncrease>()
				.Aggregate(0, (accumulator, value) => accumulator + value.Amount);
			EnergyComponent energyComponent = ship.GetComponent<EnergyComponent>();
			// The energy recharge amount and frequency both come from this one over-time
			// configuration.
			AmountOverTimeUnitEffectConfiguration rechargeOverTimeComponentConfiguration =
				ship.GetComponent<RechargeOverTimeComponent>().configuration;

			shipArmorLabel.text = AddModifier(string.Format(LocalizationUtils.LocalizeOrKey(KEY_SHIP_ARMOR).ToUpper(),
				ship.GetComponent<ArmorComponent>().armor), armorModifier);
			shipHealthLabel.text = AddModifier(string.Format(LocalizationUtils.LocalizeOrKey(KEY_SHIP_HEALTH).ToUpper(),
				ship.GetComponent<HealthComponent>().maxHealth), healthModifier);
			shipEnergyLabel.text = AddModifier(string.Format(LocalizationUtils.LocalizeOrKey(KEY_SHIP_ENERGY).ToUpper(),
				energyComponent.maxEnergy), energyModifier);
			shipEnergyRechargeAmountLabel.text = AddModifier(string.Format(
				LocalizationUtils.LocalizeOrKey(KEY_SHIP_ENERGY_RECHARGE_AMOUNT).ToUpper(),
				rechargeOverTimeComponentConfiguration.amount), energyRechargeAmountModifier);
			// Frequency has no upgrade type summed for it, so it never gets a suffix.
			shipEnergyRechargeFrequencyLabel.text = string.Format(
				LocalizationUtils.LocalizeOrKey(KEY_SHIP_ENERGY_RECHARGE_FREQUENCY).ToUpper(),
				rechargeOverTimeComponentConfiguration.frequency);
		}

		private void SetUpgradeValues() {
			// Clearing first keeps rows from piling up across repeated Show calls.
			GameUtils.ClearChildren(upgradeContentPanel.gameObject);

			if(unitUpgrades.Count > 0) {
				foreach (UnitUpgrade unitUpgrade in unitUpgrades) {
					Text instance = Instantiate(upgradeEntry, upgradeContentPanel.transform, false);

					// A red tier color gives, for example, NAME <color="#FF0000">tier</color>.
					instance.text = LocalizationUtils.LocalizeOrKey(unitUpgrade.Name).ToUpper() + " <color=\"#" +
									ColorUtility.ToHtmlStringRGB(upgradeTierColor) + "\">" +
									LocalizationUtils.LocalizeOrKey(unitUpgrade.Tier, true) + "</color>";
				}
			} else {
				// With no bought upgrades, a single localized placeholder row is shown instead.
				Text instance = Instantiate(upgradeEntry, upgradeContentPanel.transform, false);

				instance.text = LocalizationUtils.LocalizeOrKey(KEY_NO_UPGRADES_LABEL).ToUpper();
			}
		}

		/// <summary>
		/// This method appends a corresponding string to the given text depending on a positive or negative integer.
		/// </summary>
		/// <param name="text">The original text.</param>
		/// <param name="value">The value of which the string is appended.</param>
		/// <returns>If the passed integer is greater 0, " (+value)" is appended, if it is negative, " (value)" is appended, the original text is returned otherwise.</returns>
		private string AddModifier(string text, int value) {
			// For example, ("ARMOR 10", 3) gives "ARMOR 10 (+3)" and ("ARMOR 10", -2) gives "ARMOR
			// 10 (-2)", because a negative int prints its own minus sign.
			string result;

			if (value > 0)
				result = text + " (+" + value + ")";
			else if (value < 0)
				result = text + " (" + value + ")";
			else
				result = text;

			return result;
		}

		private void LoadSelectTurretDropdown() {
			selectTurretDropdown.ClearOptions();

			// A choice is only offered when more than one turret is owned.
			if (turretUpgrades != null && turretUpgrades.Count > 1) {
				List<string> tmp = new List<string>();

				foreach (TurretUpgrade turretUpgrade in turretUpgrades) {
					tmp.Add(LocalizationUtils.LocalizeOrKey(turretUpgrade.Name).ToUpper());
				}

				selectTurretDropdown.AddOptions(tmp);
				selectTurretDropdown.interactable = true;
				selectTurretDropdownArrow.color = enabledColor;
				// Preselects the upgrade that matches the turret currently in the ship's loadout.
				selectTurretDropdown.value = FindTurretUpgrade(ship.loadout.turrets[0]);
			} else {
				// With exactly one turret, its name is shown but cannot be changed; with a null
				// list, the dropdown stays empty.
				if (turretUpgrades != null) {
					selectTurretDropdown.AddOptions(new List<string>
						{LocalizationUtils.LocalizeOrKey(turretUpgrades[0].Name).ToUpper()});
				}

				selectTurretDropdown.interactable = false;
				selectTurretDropdownArrow.color = disabledColor;
			}

			// Updates the caption after options or value changed.
			selectTurretDropdown.RefreshShownValue();
		}
		
		private void LoadSelectShipDropdown() {
			selectShipDropdown.ClearOptions();

			if (shipUpgrades != null && shipUpgrades.Count > 1) {
				List<string> tmp = new List<string>();

				foreach (ShipUpgrade shipUpgrade in shipUpgrades) {
					// Each option reads NAME (UNIT TYPE), taken from the upgrade's prefab.
					tmp.Add(LocalizationUtils.LocalizeOrKey(shipUpgrade.Name).ToUpper() + " (" +
							LocalizationUtils.LocalizeOrKey(shipUpgrade.Prefab.GetComponent<UnitComponent>().unitType)
								.ToUpper() + ")");
				}

				selectShipDropdown.AddOptions(tmp);
				selectShipDropdown.interactable = true;
				selectShipDropdownArrow.color = enabledColor;
				// Preselects the entry whose prefab matches the ship being shown.
				selectShipDropdown.value = FindShipUpgrade(ship);
			} else {
				if (shipUpgrades != null) {
					selectShipDropdown.AddOptions(new List<string> {
						LocalizationUtils.LocalizeOrKey(shipUpgrades[0].Name).ToUpper() + " (" +
						LocalizationUtils.LocalizeOrKey(shipUpgrades[0].Prefab.GetComponent<UnitComponent>().unitType)
							.ToUpper() + ")"
					});
				}

				selectShipDropdown.interactable = false;
				selectShipDropdownArrow.color = disabledColor;
			}

			selectShipDropdown.RefreshShownValue();
		}

		/// <summary>
		/// Returns the index of the first turret upgrade, in list order, whose prefab name prefixes
		/// the turret's name, or 0 when none does.
		/// </summary>
		private int FindTurretUpgrade(Turret turret) {
			int value = 0;

			for (int i = 0; i < turretUpgrades.Count; i++) {
				ShipLoadoutUpgrade upgrade = turretUpgrades[i];

				// A prefix test lets an instance name with a suffix such as Unity's "(Clone)"
				// still match its prefab.
				if (turret.name.StartsWith(upgrade.Prefab.name)) {
					value = i;

					break;
				}
			}

			return value;
		}
		
		/// <summary>
		/// Works the same way as FindTurretUpgrade, but compares the ship's name with ship upgrade
		/// prefabs.
		/// </summary>
		private int FindShipUpgrade(Ship ship) {
			int value = 0;

			for (int i = 0; i < shipUpgrades.Count; i++) {
				ShipUpgrade upgrade = shipUpgrades[i];

				if (ship.name.StartsWith(upgrade.Prefab.name)) {
					value = i;

					break;
				}
			}

			return value;
		}

		/// <summary>
		/// Rebuilds the dialog from the player's current progression rather than from the lists
		/// last passed to Show.
		/// </summary>
		public void Refresh() {
			PlayerProgression playerProgression = Context.PlayerService.Session().GetPlayerProgression();
			List<UnitUpgrade> unitUpgrades = Context.UpgradeService.GetUnitUpgrades(playerProgression.UnitUpgrade.GetUpgradeIds().ToArray());
			List<ShipLoadoutUpgrade> shipLoadoutUpgrades = Context.UpgradeService.GetShipLoadoutUpgrades(playerProgression.ShipLoadoutUpgrade.GetOwnedUpgradeIds().ToArray());
			List<ShipUpgrade> shipUpgrades = Context.UpgradeService.GetShipUpgrades(playerProgression.ShipUpgrade.GetOwnedUpgradeIds().ToArray());
			
			// Uses whichever Ship Unity finds first in the scene.
			Show(FindObjectOfType<Ship>(), unitUpgrades, shipLoadoutUpgrades, shipUpgrades);
		}

		private void OnSelectTurretValueChanged(int value) {
			// The value is an index into turretUpgrades because the options were added in that
			// order.
			Context.PlayerService.EquipUpgrade(turretUpgrades[value]);
			onTurretSelected(turretUpgrades[value]);
			// Refresh runs after equipping, so the reloaded data and the preselected entry reflect
			// the new choice.
			Refresh();
		}

		private void OnSelectShipValueChanged(int value) {
			// Same flow as the turret handler, indexing into shipUpgrades.
			Context.PlayerService.EquipUpgrade(shipUpgrades[value]);
			onShipSelected(shipUpgrades[value]);
			Refresh();
		}

		private void OnBuyUpgradesButtonClicked() {
			// Opens the single shop instance created in Awake; this dialog stays open underneath.
			instancedShopDialog.Show();
		}
		
		private void OnExitButtonClicked() {
			// Hides before raising the event, so listeners see the scaler already restored and the
			// dialog inactive.
			Hide();
			onExitSelected();
		}
	}
}
