/*
 * Facade over three upgrade repositories, for ship, ship loadout and unit upgrades, that looks up
 * one id, several ids or the full list of each kind. Each method delegates straight to its
 * repository, so lookup failures and shared list instances come from the repository unchanged.
 */
using System.Collections.Generic;

namespace PeldaNor {
    public class UpgradeService {
        private readonly IShipUpgradeRepository shipUpgradeRepository;
        private readonly IShipLoadoutUpgradeRepository shipLoadoutUpgradeRepository;
        private readonly IUnitUpgradeRepository unitUpgradeRepository;

        public UpgradeService(IShipUpgradeRepository shipUpgradeRepository,
                IShipLoadoutUpgradeRepository shipLoadoutUpgradeRepository,
                IUnitUpgradeRepository unitUpgradeRepository) {
            this.shipUpgradeRepository = shipUpgradeRepository;
            this.shipLoadoutUpgradeRepository = shipLoadoutUpgradeRepository;
            this.unitUpgradeRepository = unitUpgradeRepository;
        }

        public ShipUpgrade GetShipUpgrade(int id) {
            return shipUpgradeRepository.GetUpgrade(id);
        }

        /// <summary>
        /// Looks up each id in turn, keeping the given order and repeating duplicates; calling it
        /// with no ids returns an empty list.
        /// </summary>
        public List<ShipUpgrade> GetShipUpgrades(params int[] ids) {
            var shipUpgrades = new List<ShipUpgrade>();
            foreach (var id in ids) {
                shipUpgrades.Add(shipUpgradeRepository.GetUpgrade(id));
            }

            return shipUpgrades;
        }

        public List<ShipUpgrade> GetShipUpgrades() {
            return shipUpgradeRepository.GetUpgrades();
        }

        public ShipLoadoutUpgrade GetShipLoadoutUpgrade(int id) {
            return shipLoadoutUpgradeRepository.GetUpgrade(id);
        }

        public List<ShipLoadoutUpgrade> GetShipLoadoutUpgrades(params int[] ids) {
            var shipLoadoutUpgrades = new List<ShipLoadoutUpgrade>();
            foreach (var id in ids) {
                shipLoadoutUpgrades.Add(shipLoadoutUpgradeRepository.GetUpgrade(id));
            }

            return shipLoadoutUpgrades;
        }

        public List<ShipLoadoutUpgrade> GetShipLoadoutUpgrades() {
            return shipLoadoutUpgradeRepository.GetUpgrades();
        }

        public UnitUpgrade GetUnitUpgrade(int id) {
            return unitUpgradeRepository.GetUpgrade(id);
        }

        /// <summary>
        /// Follows the same pattern as the ship variant; with InMemoryUnitUpgradeRepository, an
        /// unknown id throws KeyNotFoundException and nothing is returned.
        /// </summary>
        public List<UnitUpgrade> GetUnitUpgrades(params int[] ids) {
            var unitUpgrades = new List<UnitUpgrade>();
            foreach (var id in ids) {
                unitUpgrades.Add(unitUpgradeRepository.GetUpgrade(id));
            }

            return unitUpgrades;
        }

        /// <summary>
        /// Returns the repository's own list; with InMemoryUnitUpgradeRepository every call gets
        /// the same instance, so editing it changes later results.
        /// </summary>
        public List<UnitUpgrade> GetUnitUpgrades() {
            return unitUpgradeRepository.GetUpgrades();
        }
    }
}
