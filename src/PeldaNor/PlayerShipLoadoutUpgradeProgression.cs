/*
 * Serializable record of owned loadout items and of what is equipped in each slot. Each slot maps
 * to a lazily created array of 20 positions in which 0 means empty. An item must be owned before
 * it can be equipped, and removing ownership does not clear the positions where it is equipped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace PeldaNor
{
    [Serializable]
    public class PlayerShipLoadoutUpgradeProgression
    {
        public static readonly int SLOT_TURRET = 1;
        public static readonly int SLOT_SPAWN_WEAPON = 2;
        public static readonly int SLOT_SKILL_WEAPON = 3;

        /// <summary>
        /// The value of an unfilled position in a slot array; GetEquippedUpgrades filters it out.
        /// </summary>
        private const int NO_UPGRADE_ID = 0;
        private const int MAX_COUNT = 20;

        private readonly List<int> ownedUpgradeIds;

        // slot = key
        private readonly Dictionary<int, int[]> equippedUpgradeIds;

        public PlayerShipLoadoutUpgradeProgression()
        {
            this.ownedUpgradeIds = new List<int>();
            this.equippedUpgradeIds = new Dictionary<int, int[]>();
        }

        public void AddUpgrade(int id)
        {
            if (!this.ownedUpgradeIds.Contains(id))
            {
                this.ownedUpgradeIds.Add(id);
            }
        }

        public List<int> GetUpgrades()
        {
            return this.ownedUpgradeIds;
        }

        /// <summary>
        /// Ignored for ids the player does not own. index must be 0 to 19, or the array write
        /// throws IndexOutOfRangeException. The same id may sit at several positions, and the
        /// previous occupant of a position is overwritten.
        /// </summary>
        public void EquipUpgrade(int id, int slot, int index)
        {
            if (this.ownedUpgradeIds.Contains(id))
            {
                int[] equippedUpgrades;

                equippedUpgradeIds.TryGetValue(slot, out equippedUpgrades);
                if (equippedUpgrades == null)
                {
                    equippedUpgrades = new int[MAX_COUNT];
                    equippedUpgradeIds.Add(slot, equippedUpgrades);
                }

                equippedUpgrades[index] = id;
            }
        }

        /// <summary>
        /// Searches every slot and position; asking for id 0 returns true whenever any slot has an
        /// empty position.
        /// </summary>
        public bool IsUpgradeEquipped(int id)
        {
            bool result = false;
            foreach (int[] values in this.equippedUpgradeIds.Values)
            {
                foreach (int value in values)
                {
                    if (value == id)
                    {
                        result = true;
                        break;
                    }
                }
                if (result)
                {
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Equipped positions holding this id are left as they are.
        /// </summary>
        public void RemoveUpgrade(int id)
        {
            if (this.ownedUpgradeIds.Contains(id))
            {
                this.ownedUpgradeIds.Remove(id);
            }
        }

        public int[] GetEquippedUpgrades(int slot)
        {
            int[] equippedUpgradeIds;
            this.equippedUpgradeIds.TryGetValue(slot, out equippedUpgradeIds);
            if (equippedUpgradeIds == null)
            {
                return null;
            }
            else
            {
                // Removes empty positions, so indices in the result do not match slot positions:
                // [9, 0, 10, 0, ...] returns [9, 10].
                return equippedUpgradeIds.Where(value => value != NO_UPGRADE_ID).ToArray();
            }
        }

        public List<int> GetOwnedUpgradeIds()
        {
            return this.ownedUpgradeIds;
        }
    }
}
