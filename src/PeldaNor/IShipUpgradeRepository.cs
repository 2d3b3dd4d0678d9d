/*
 * Looks up ship upgrades by integer id, or lists all of them.
 */
using System.Collections.Generic;

namespace PeldaNor {
    public interface IShipUpgradeRepository {
        ShipUpgrade GetUpgrade(int id);

        List<ShipUpgrade> GetUpgrades();
    }
}
