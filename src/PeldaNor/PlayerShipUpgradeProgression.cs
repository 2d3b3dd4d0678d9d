/*
 * Serializable record of owned ships with exactly one equipped id, which is 0 when nothing is
 * equipped. Equipping requires ownership and is otherwise ignored.
 */
using System;
using System.Collections.Generic;

namespace PeldaNor
{
    [Serializable]
    public class PlayerShipUpgradeProgression
    {
        private readonly List<int> ownedUpgradeIds;
        private int equippedUpgradeId;

        public PlayerShipUpgradeProgression()
        {
            this.ownedUpgradeIds = new List<int>();
            this.equippedUpgradeId = 0;
        }

        public void AddUpgrade(int id)
        {
            if (!this.ownedUpgradeIds.Contains(id))
            {
                this.ownedUpgradeIds.Add(id);
            }
        }

        public void EquipUpgrade(int id)
        {
            if (this.ownedUpgradeIds.Contains(id))
            {
                this.equippedUpgradeId = id;
            }
        }

        /// <summary>
        /// The equipped id is not cleared, so a removed ship can still be reported as equipped.
        /// </summary>
        public void RemoveUpgrade(int id)
        {
            if (this.ownedUpgradeIds.Contains(id))
            {
                this.ownedUpgradeIds.Remove(id);
            }
        }

        public int GetEquippedUpgrade()
        {
            return this.equippedUpgradeId;
        }

        public bool IsUpgradeEquipped(int id)
        {
            return this.equippedUpgradeId == id;
        }

        /// <summary>
        /// Returns the live list, so changes made by the caller bypass the duplicate check in
        /// AddUpgrade.
        /// </summary>
        public List<int> GetOwnedUpgradeIds()
        {
            return this.ownedUpgradeIds;
        }
    }
}
