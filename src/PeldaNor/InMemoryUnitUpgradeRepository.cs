/*
 * Builds a fixed in-memory catalogue of twenty-six unit upgrades, keyed by id, when it is
 * constructed, taking icons from the UI prefab repository. For a given tier, each generator sets
 * an upgrade kind's name key, icon, effect amount and price. GeneratePrice turns a base price into
 * a tier-scaled price rounded down to a multiple of 25. Lookups by id and requests for the full
 * list are then served from the prebuilt collections without further work.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PeldaNor {
    public class InMemoryUnitUpgradeRepository : IUnitUpgradeRepository {
        /// <summary>
        /// Base prices for each upgrade kind, passed to GeneratePrice; a base price is charged
        /// unchanged only when the tier equals zero.
        /// </summary>
        private const int HEALTH_AMOUNT_BASE_PRICE = 400;
        private const int ENERGY_AMOUNT_BASE_PRICE = 500;
        private const int ENERGY_RECHARGE_AMOUNT_BASE_PRICE = 3000;
        private const int TURRET_ROTATION_AMOUNT_BASE_PRICE = 600;
        private const int ARMOR_AMOUNT_BASE_PRICE = 1500;
        private const int RANGED_WEAPON_DAMAGE_BASE_PRICE = 2500;
        private const int SPAWN_WEAPON_LIFESPAN_BASE_PRICE = 6500;

        /// <summary>
        /// Keys stored as each upgrade's Name; the matching description key is defined in each
        /// upgrade class.
        /// </summary>
        private const string KEY_ENERGY_AMOUNT_UPGRADE = "UnitUpgrade/EnergyAmountIncreaseUpgrade";
        private const string KEY_ENERGY_RECHARGE_AMOUNT_UPGRADE = "UnitUpgrade/EnergyRechargeAmountIncreaseUpgrade";
        private const string KEY_HEALTH_AMOUNT_UPGRADE = "UnitUpgrade/HealthAmountIncreaseUpgrade";
        private const string KEY_TURRET_ROTATION_UPGRADE = "UnitUpgrade/TurretRotationSpeedIncreaseUpgrade";
        private const string KEY_ARMOR_AMOUNT_UPGRADE = "UnitUpgrade/ArmorAmountIncreaseUpgrade";
        private const string KEY_RANGED_WEAPON_DAMAGE_UPGRADE = "UnitUpgrade/RangedWeaponDamageIncreaseUpgrade";
        private const string KEY_SPAWN_WEAPON_LIFESPAN_UPGRADE = "UnitUpgrade/SpawnWeaponLifespanIncreaseUpgrade";

        /// <summary>
        /// This class fills both collections only in the constructor; the list is handed out as it
        /// is.
        /// </summary>
        private readonly Dictionary<int, UnitUpgrade> upgrades;
        private readonly List<UnitUpgrade> upgradesAsList;

        public InMemoryUnitUpgradeRepository(UiPrefabRepository uiPrefabRepository) {
            // Every key equals the id passed to its generator, so GetUpgrade(id).Id equals id. Ids
            // are not grouped by kind or tier, and several kinds appear at more than one tier;
            // health, for example, is at ids 4, 8, 10, 13, 15 and 18.
            upgrades = new Dictionary<int, UnitUpgrade> {
                { 1, GenerateEnergyAmountIncrease(1, UpgradeTier.Tier1, uiPrefabRepository) },
                { 2, GenerateEnergyAmountIncrease(2, UpgradeTier.Tier2, uiPrefabRepository) },
                { 3, GenerateEnergyRechargeAmountIncrease(3, UpgradeTier.Tier2, uiPrefabRepository) },
                { 4, GenerateHealthAmountIncrease(4, UpgradeTier.Tier1, uiPrefabRepository) },
                { 5, GenerateTurretRotationSpeedIncrease(5, UpgradeTier.Tier1, uiPrefabRepository) },
                { 6, GenerateTurretRotationSpeedIncrease(6, UpgradeTier.Tier2, uiPrefabRepository) },
                { 7, GenerateSpawnWeaponLifespanIncrease(7, UpgradeTier.Tier1, uiPrefabRepository) },
                { 8, GenerateHealthAmountIncrease(8, UpgradeTier.Tier2, uiPrefabRepository) },
                { 9, GenerateEnergyAmountIncrease(9, UpgradeTier.Tier3, uiPrefabRepository) },
                { 10, GenerateHealthAmountIncrease(10, UpgradeTier.Tier3, uiPrefabRepository) },
                { 11, GenerateTurretRotationSpeedIncrease(11, UpgradeTier.Tier3, uiPrefabRepository) },
                { 12, GenerateEnergyAmountIncrease(12, UpgradeTier.Tier4, uiPrefabRepository) },
                { 13, GenerateHealthAmountIncrease(13, UpgradeTier.Tier4, uiPrefabRepository) },
                { 14, GenerateEnergyAmountIncrease(14, UpgradeTier.Tier5, uiPrefabRepository) },
                { 15, GenerateHealthAmountIncrease(15, UpgradeTier.Tier5, uiPrefabRepository) },
                { 16, GenerateTurretRotationSpeedIncrease(16, UpgradeTier.Tier4, uiPrefabRepository) },
                { 17, GenerateEnergyAmountIncrease(17, UpgradeTier.Tier6, uiPrefabRepository) },
                { 18, GenerateHealthAmountIncrease(18, UpgradeTier.Tier6, uiPrefabRepository) },
                { 19, GenerateArmorAmountIncrease(19, UpgradeTier.Tier1, uiPrefabRepository) },
                { 20, GenerateArmorAmountIncrease(20, UpgradeTier.Tier2, uiPrefabRepository) },
                { 21, GenerateArmorAmountIncrease(21, UpgradeTier.Tier3, uiPrefabRepository) },
                { 22, GenerateRangedWeaponDamageIncrease(22, UpgradeTier.Tier1, uiPrefabRepository) },
                { 23, GenerateRangedWeaponDamageIncrease(23, UpgradeTier.Tier2, uiPrefabRepository) },
                { 24, GenerateRangedWeaponDamageIncrease(24, UpgradeTier.Tier3, uiPrefabRepository) },
                { 25, GenerateTurretRotationSpeedIncrease(25, UpgradeTier.Tier5, uiPrefabRepository) },
                { 26, GenerateEnergyRechargeAmountIncrease(26, UpgradeTier.Tier1, uiPrefabRepository) }
            };
            // Copies the values once, so GetUpgrades needs no allocation per call.
            upgradesAsList = new List<UnitUpgrade>(upgrades.Values);
        }

        public UnitUpgrade GetUpgrade(int id) {
            // An id outside 1 to 26 makes the dictionary indexer throw KeyNotFoundException.
            return upgrades[id];
        }

        public List<UnitUpgrade> GetUpgrades() {
            // Returns the same list instance on every call, so a caller that edits it changes what
            // later callers see.
            return upgradesAsList;
        }

        /// <summary>
        /// The health amount grows by 25 per tier step: the amount is 25 × ((int)tier + 1), so a
        /// tier whose value is 2 gives 75.
        /// </summary>
        private HealthAmountIncrease GenerateHealthAmountIncrease(int id, UpgradeTier tier,
                UiPrefabRepository uiPrefabRepository) {
            return new HealthAmountIncrease(id, tier, KEY_HEALTH_AMOUNT_UPGRADE,
                    uiPrefabRepository.unitUpgrade.healthAmount,
                    GeneratePrice(HEALTH_AMOUNT_BASE_PRICE, tier), 25 * ((int)tier + 1));
        }

        /// <summary>
        /// Uses the same amount formula as health but is priced from the 500 base.
        /// </summary>
        private EnergyAmountIncrease GenerateEnergyAmountIncrease(int id, UpgradeTier tier,
                UiPrefabRepository uiPrefabRepository) {
            return new EnergyAmountIncrease(id, tier, KEY_ENERGY_AMOUNT_UPGRADE,
                    uiPrefabRepository.unitUpgrade.energyAmount,
                    GeneratePrice(ENERGY_AMOUNT_BASE_PRICE, tier), 25 * ((int)tier + 1));
        }

        /// <summary>
        /// The recharge amount is 5 × ((int)tier + 1), so a tier value of 0 gives 5 and a value of
        /// 1 gives 10.
        /// </summary>
        private EnergyRechargeAmountIncrease GenerateEnergyRechargeAmountIncrease(int id, UpgradeTier tier,
                UiPrefabRepository uiPrefabRepository) {
            return new EnergyRechargeAmountIncrease(id, tier, KEY_ENERGY_RECHARGE_AMOUNT_UPGRADE,
                    uiPrefabRepository.unitUpgrade.energyRecharge,
                    GeneratePrice(ENERGY_RECHARGE_AMOUNT_BASE_PRICE, tier), 5 * ((int)tier + 1));
        }

        /// <summary>
        /// The rotation-speed amount grows by 10 per tier step: 10 × ((int)tier + 1).
        /// </summary>
        private TurretRotationSpeedIncrease GenerateTurretRotationSpeedIncrease(int id, UpgradeTier tier,
                UiPrefabRepository uiPrefabRepository) {
            return new TurretRotationSpeedIncrease(id, tier, KEY_TURRET_ROTATION_UPGRADE,
                    uiPrefabRepository.unitUpgrade.turretRotation,
                    GeneratePrice(TURRET_ROTATION_AMOUNT_BASE_PRICE, tier), 10 * ((int)tier + 1));
        }

        /// <summary>
        /// Armor grows by 5 per tier step and is priced from the 1500 base.
        /// </summary>
        private ArmorAmountIncrease GenerateArmorAmountIncrease(int id, UpgradeTier tier,
                UiPrefabRepository uiPrefabRepository) {
            return new ArmorAmountIncrease(id, tier, KEY_ARMOR_AMOUNT_UPGRADE,
                    uiPrefabRepository.unitUpgrade.armorAmount, GeneratePrice(ARMOR_AMOUNT_BASE_PRICE, tier),
                    5 * ((int)tier + 1));
        }

        /// <summary>
        /// The amount is the percentage that RangedWeaponDamageIncrease.Apply reads, 5 × ((int)tier
        /// + 1), so a tier value of 2 gives 15 percent.
        /// </summary>
        private RangedWeaponDamageIncrease GenerateRangedWeaponDamageIncrease(int id, UpgradeTier tier,
                UiPrefabRepository uiPrefabRepository) {
            return new RangedWeaponDamageIncrease(id, tier, KEY_RANGED_WEAPON_DAMAGE_UPGRADE,
                    uiPrefabRepository.unitUpgrade.rangedWeaponDamage,
                    GeneratePrice(RANGED_WEAPON_DAMAGE_BASE_PRICE, tier), 5 * ((int)tier + 1));
        }

        /// <summary>
        /// The lifespan bonus is always 1 whatever the tier; only the price scales with the tier.
        /// </summary>
        private SpawnWeaponLifespanIncrease GenerateSpawnWeaponLifespanIncrease(int id, UpgradeTier tier,
                UiPrefabRepository uiPrefabRepository) {
            return new SpawnWeaponLifespanIncrease(id, tier, KEY_SPAWN_WEAPON_LIFESPAN_UPGRADE,
                    uiPrefabRepository.unitUpgrade.spawnWeaponLifespan,
                    GeneratePrice(SPAWN_WEAPON_LIFESPAN_BASE_PRICE, tier), 1);
        }

        /// <summary>
        /// The price is basePrice × 2.1 × (int)tier, floored to a multiple of 25. For base 400 and
        /// a tier value of 1: 400 × 2.1 = 840, 840 / 25 = 33.6, floored to 33, giving 825. For a
        /// tier value of 2: 400 × 4.2 = 1680, divided by 25 is 67.2, floored to 67, giving 1675.
        /// CeilToInt only converts the already whole float to int.
        /// </summary>
        private int GeneratePrice(int basePrice, UpgradeTier tier) {
            // dont increase price for tier 0
            if (tier == 0) return basePrice;

            var tierMultiplier = (int)tier;
            // tier × 2 + tier × 0.1 equals 2.1 × tier, computed in float.
            var price = tierMultiplier * 2 + tierMultiplier * 0.1f;

            // round down to nearest 25
            return Mathf.CeilToInt(Mathf.Floor(basePrice * price / 25) * 25);
        }
    }
}
