/*
 * Looks up unit upgrades by integer id, or lists all of them.
 */
using System.Collections.Generic;

namespace PeldaNor {
    public interface IUnitUpgradeRepository {
        UnitUpgrade GetUpgrade(int id);

        List<UnitUpgrade> GetUpgrades();
    }
}
