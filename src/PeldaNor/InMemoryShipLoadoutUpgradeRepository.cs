/*
 * Builds a fixed catalogue of ten loadout upgrades at construction and then serves it read-only by
 * id or as a whole list. Each entry pairs an id with an entity prefab, a localization key, a UI
 * prefab and a price, and that same id is repeated as the upgrade's first constructor argument.
 * The dictionary answers single lookups, and the list is a one-time snapshot of the dictionary's
 * values taken right after it is filled. There are three kinds of entry: turrets, one spawn weapon
 * and skill weapons.
 */
using System.Collections.Generic;

namespace PeldaNor
{
    /// <summary>
    /// Fixed loadout catalogue keyed by id; ids 1 and 2 are starting items that cannot be sold.
    /// </summary>
    public class InMemoryShipLoadoutUpgradeRepository : IShipLoadoutUpgradeRepository
    {
        #region Turret upgrade keys
        /// <summary>
        /// Each key here is used by exactly one entry below. The barrier key sits in this region,
        /// but it is a spawn-weapon key and belongs to entry 2.
        /// </summary>
        private const string KEY_TURRET_LIGHT_PLASMA_BOLT = "TurretUpgrade/LightPlasmaBoltTurret";
        private const string KEY_SPAWN_BARRIER_SHIELD = "SpawnWeaponUpgrade/BarrierShieldSpawnWeapon";
        private const string KEY_TURRET_ROCKET = "TurretUpgrade/RocketTurret";
        private const string KEY_TURRET_AUTO_CANNON = "TurretUpgrade/AutoCannonTurret";
        private const string KEY_TURRET_MEDIUM_PLASMA_BOLT = "TurretUpgrade/MediumPlasmaBoltTurret";
        private const string KEY_TURRET_HEAVY_PLASMA_BOLT = "TurretUpgrade/HeavyPlasmaBoltTurret";
        private const string KEY_TURRET_PHASER = "TurretUpgrade/PhaserTurret";
        private const string KEY_TURRET_DUAL_PHASER = "TurretUpgrade/DualPhaserTurret";
        #endregion
        #region Support upgrade keys
        /// <summary>
        /// These keys belong to the two skill-weapon entries, ids 9 and 10.
        /// </summary>
        private const string KEY_SUPPORT_EMERGENCY_REPAIR = "SupportUpgrade/EmergencyRepair";
        private const string KEY_SUPPORT_OVERLOAD_REACTOR = "SupportUpgrade/OverloadReactor";
        #endregion

        /// <summary>
        /// Ids run from 1 to 10 with no gaps. The catalogue has three pairs of equal prices: 15000
        /// for entries 4 and 6, 25000 for entries 7 and 8, and 500 for entries 9 and 10.
        /// </summary>
        private readonly Dictionary<int, ShipLoadoutUpgrade> upgrades;
        /// <summary>
        /// The upgrade types derive from ShipLoadoutUpgrade, so they are classes. The list
        /// therefore holds the same instances as the dictionary, not copies, and changing an
        /// entry's state through either one shows up in the other.
        /// </summary>
        private readonly List<ShipLoadoutUpgrade> upgradesAsList;

        /// <summary>
        /// Every prefab field is read eagerly here. A null sub-object in either repository, such as
        /// a missing turret group, throws NullReferenceException during construction rather than on
        /// a later lookup.
        /// </summary>
        public InMemoryShipLoadoutUpgradeRepository(EntityPrefabRepository entityPrefabRepository,
                                                    UiPrefabRepository uiPrefabRepository)
        {
            // Catalogue ids need not follow price order; shop lists sort by price when shown.
            upgrades = new Dictionary<int, ShipLoadoutUpgrade>
            {
                { 1, new TurretUpgrade(1, entityPrefabRepository.turret.sciFi.lightPlasmaBolt, KEY_TURRET_LIGHT_PLASMA_BOLT, uiPrefabRepository.turretUpgrade.lightPlasmaBolt, 100) }, // Turret
                { 2, new SpawnWeaponUpgrade(2, entityPrefabRepository.spawnWeapon.sciFi.barrier, KEY_SPAWN_BARRIER_SHIELD, uiPrefabRepository.spawnWeaponUpgrade.barrierShield, 100) }, // Spawn weapon
                { 3, new TurretUpgrade(3, entityPrefabRepository.turret.sciFi.rocket, KEY_TURRET_ROCKET, uiPrefabRepository.turretUpgrade.rocket, 10500) }, // Turret
                { 4, new TurretUpgrade(4, entityPrefabRepository.turret.sciFi.mediumPlasmaBolt, KEY_TURRET_MEDIUM_PLASMA_BOLT, uiPrefabRepository.turretUpgrade.mediumPlasmaBolt, 15000) }, // Turret
                { 5, new TurretUpgrade(5, entityPrefabRepository.turret.sciFi.autoCannon, KEY_TURRET_AUTO_CANNON, uiPrefabRepository.turretUpgrade.autoCannon, 8500) }, // Turret
                { 6, new TurretUpgrade(6, entityPrefabRepository.turret.sciFi.phaser, KEY_TURRET_PHASER, uiPrefabRepository.turretUpgrade.phaser, 15000) }, // Turret
                { 7, new TurretUpgrade(7, entityPrefabRepository.turret.sciFi.heavyPlasmaBolt, KEY_TURRET_HEAVY_PLASMA_BOLT, uiPrefabRepository.turretUpgrade.heavyPlasmaBolt, 25000) }, // Turret
                { 8, new TurretUpgrade(8, entityPrefabRepository.turret.sciFi.dualPhaser, KEY_TURRET_DUAL_PHASER, uiPrefabRepository.turretUpgrade.dualPhaser, 25000) }, // Turret
                { 9, new SkillWeaponUpgrade(9, entityPrefabRepository.skillWeapon.sciFi.emergencyRepair, KEY_SUPPORT_EMERGENCY_REPAIR, uiPrefabRepository.skillWeaponUpgrade.emergencyRepair, 500) }, // Skill weapon
                { 10, new SkillWeaponUpgrade(10, entityPrefabRepository.skillWeapon.sciFi.overloadReactor, KEY_SUPPORT_OVERLOAD_REACTOR, uiPrefabRepository.skillWeaponUpgrade.overloadReactor, 500) } // Skill weapon
            };

            // Built once and shared between calls, so callers that change it change the catalogue.
            upgradesAsList = new List<ShipLoadoutUpgrade>(upgrades.Values);
        }

        /// <summary>
        /// An unknown id throws KeyNotFoundException.
        /// </summary>
        public ShipLoadoutUpgrade GetUpgrade(int id)
        {
            return upgrades[id];
        }

        /// <summary>
        /// Includes the starting entries 1 and 2. Callers such as the shop filter out owned or
        /// starting items themselves.
        /// </summary>
        public List<ShipLoadoutUpgrade> GetUpgrades()
        {
            return upgradesAsList;
        }
    }
}
