/*
 * Fixed, in-memory catalogue of four purchasable ships, built once in the constructor. Each entry
 * pairs a ship prefab, a name key, an icon sprite from the UI repository's shipUpgrade group and a
 * price. Lookups by id go through the dictionary, and the list view is a snapshot of its values
 * taken at construction.
 */
using System.Collections.Generic;

namespace PeldaNor
{
    public class InMemoryShipUpgradeRepository : IShipUpgradeRepository
    {
        private const string KEY_RHINO_UPGRADE = "ShipUpgrade/RhinoShip";
        private const string KEY_WYRM_UPGRADE = "ShipUpgrade/WyrmShip";
        private const string KEY_ECHION_UPGRADE = "ShipUpgrade/EchionShip";
        private const string KEY_PREDATOR_UPGRADE = "ShipUpgrade/PredatorShip";

        private readonly Dictionary<int, ShipUpgrade> upgrades;
        private readonly List<ShipUpgrade> upgradesAsList;

        public InMemoryShipUpgradeRepository(EntityPrefabRepository entityPrefabRepository,
                                             UiPrefabRepository uiPrefabRepository)
        {
            // Each dictionary key matches that upgrade's own Id, so GetUpgrade(n) returns the
            // entry whose Id is n; prices are 0, 22500, 52500 and 92500, which makes the first
            // ship free.
            upgrades = new Dictionary<int, ShipUpgrade>
            {
                { 1, new ShipUpgrade(1, entityPrefabRepository.ship.sciFi.frigate.rhino, KEY_RHINO_UPGRADE, uiPrefabRepository.shipUpgrade.rhino, 0) },
                { 2, new ShipUpgrade(2, entityPrefabRepository.ship.sciFi.frigate.wyrm, KEY_WYRM_UPGRADE, uiPrefabRepository.shipUpgrade.wyrm, 22500) },
                { 3, new ShipUpgrade(3, entityPrefabRepository.ship.sciFi.frigate.echion, KEY_ECHION_UPGRADE, uiPrefabRepository.shipUpgrade.echion, 52500) },
                { 4, new ShipUpgrade(4, entityPrefabRepository.ship.sciFi.frigate.predator, KEY_PREDATOR_UPGRADE, uiPrefabRepository.shipUpgrade.predator, 92500) }
            };

            upgradesAsList = new List<ShipUpgrade>(upgrades.Values);
        }

        public ShipUpgrade GetUpgrade(int id)
        {
            // An unknown id throws KeyNotFoundException from the dictionary indexer.
            return upgrades[id];
        }

        public List<ShipUpgrade> GetUpgrades()
        {
            // The same list instance is returned on every call, so any change a caller makes to it
            // is seen by all later callers.
            return upgradesAsList;
        }
    }
}
