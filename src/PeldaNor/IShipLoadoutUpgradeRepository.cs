/*
 * Looks up ship loadout upgrades by integer id, or lists all of them.
 */
using System.Collections.Generic;

namespace PeldaNor {
    public interface IShipLoadoutUpgradeRepository {
        ShipLoadoutUpgrade GetUpgrade(int id);

        List<ShipLoadoutUpgrade> GetUpgrades();
    }
}
