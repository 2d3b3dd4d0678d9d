/*
 * Serializable set of unlocked unit upgrade ids, kept as a list without duplicates. There is no
 * removal; PlayerProgression.ResetUnitUpgrades replaces the whole object.
 */
using System;
using System.Collections.Generic;

namespace PeldaNor
{
    [Serializable]
    public class PlayerUnitUpgradeProgression
    {
        private static readonly int CURRENT_VERSION = 1;

        private int version;
        private List<int> unitUpgradeIds;

        public PlayerUnitUpgradeProgression()
        {
            this.version = CURRENT_VERSION;
            this.unitUpgradeIds = new List<int>();
        }

        public void AddUpgrade(int upgradeId)
        {
            if (this.unitUpgradeIds.Contains(upgradeId))
            {
                return;
            }

            this.unitUpgradeIds.Add(upgradeId);
        }

        /// <summary>
        /// Returns the live list, not a copy.
        /// </summary>
        public List<int> GetUpgradeIds()
        {
            return this.unitUpgradeIds;
        }

        public int GetVersion()
        {
            return this.version;
        }
    }
}
