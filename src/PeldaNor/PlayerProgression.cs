/*
 * Root serializable save object that bundles every per-topic progression (combat, currency, ship,
 * loadout, unit upgrades, booster, premium) with a version number. A new instance starts the
 * player with one owned and equipped ship and four equipped loadout items. After loading,
 * Normalize must be called to recreate sub-objects that come back null and to top up the
 * skill-weapon slot. PlayerService then reads and changes the parts through the properties and
 * saves the whole object.
 */
using System;
using UnityEngine;

namespace PeldaNor
{
    [Serializable]
    public class PlayerProgression
    {
        /// <summary>
        /// Both the constructor and Normalize write this into version; PlayerService starts over
        /// when a loaded version is 0.
        /// </summary>
        private readonly static int CURRENT_VERSION = 3;
        /// <summary>
        /// Ship ids and loadout ids live in separate collections, so SHIP_RHINO_FRIGATE and
        /// LOADOUT_PLASMA_TURRET can share the value 1 without clashing.
        /// </summary>
        public const int SHIP_RHINO_FRIGATE = 1;
        public const int LOADOUT_PLASMA_TURRET = 1;
        public const int LOADOUT_BARRIER = 2;
        public const int LOADOUT_EMERGENCY_REPAIR = 9;
        public const int LOADOUT_REACTOR_OVERLOAD = 10;

        private int version;

        private PlayerCombatProgression combatProgression;
        private PlayerCurrencyProgression currencyProgression;
        private PlayerShipUpgradeProgression shipUpgradeProgression;
        private PlayerShipLoadoutUpgradeProgression shipLoadoutUpgradeProgression;
        private PlayerUnitUpgradeProgression unitUpgradeProgression;
        private PlayerBoosterProgression boosterProgression;
        private PlayerPremiumProgression premiumProgression;

        public PlayerProgression()
        {
            this.version = CURRENT_VERSION;
            this.combatProgression = new PlayerCombatProgression();
            this.currencyProgression = new PlayerCurrencyProgression();
            this.unitUpgradeProgression = new PlayerUnitUpgradeProgression();
            // The booster's day starts now, so a fresh player gets three boosted missions today.
            this.boosterProgression = new PlayerBoosterProgression(DateTime.Now);
            this.premiumProgression = new PlayerPremiumProgression();

            this.AddInitialShip();
            this.AddInitialLoadout();
        }

        /// <summary>
        /// Replaces the upgrades with an empty set in memory only; the caller must save for the
        /// change to persist.
        /// </summary>
        public void ResetUnitUpgrades()
        {
            this.unitUpgradeProgression = new PlayerUnitUpgradeProgression();
        }

        /// <summary>
        /// AddUpgrade must come before EquipUpgrade, because EquipUpgrade silently does nothing for
        /// an id the player does not own.
        /// </summary>
        private void AddInitialShip()
        {
            this.shipUpgradeProgression = new PlayerShipUpgradeProgression();
            this.shipUpgradeProgression.AddUpgrade(SHIP_RHINO_FRIGATE);
            this.shipUpgradeProgression.EquipUpgrade(SHIP_RHINO_FRIGATE);
        }

        /// <summary>
        /// Equips the turret at index 0 of the turret slot, the barrier at index 0 of the
        /// spawn-weapon slot, and two skills at indices 0 and 1 of the skill-weapon slot. Each id
        /// is added first, since EquipUpgrade ignores ids the player does not own.
        /// </summary>
        private void AddInitialLoadout()
        {
            this.shipLoadoutUpgradeProgression = new PlayerShipLoadoutUpgradeProgression();
            this.shipLoadoutUpgradeProgression.AddUpgrade(LOADOUT_PLASMA_TURRET);
            this.shipLoadoutUpgradeProgression.EquipUpgrade(LOADOUT_PLASMA_TURRET, PlayerShipLoadoutUpgradeProgression.SLOT_TURRET, 0);
            this.shipLoadoutUpgradeProgression.AddUpgrade(LOADOUT_BARRIER);
            this.shipLoadoutUpgradeProgression.EquipUpgrade(LOADOUT_BARRIER, PlayerShipLoadoutUpgradeProgression.SLOT_SPAWN_WEAPON, 0);
            this.shipLoadoutUpgradeProgression.AddUpgrade(LOADOUT_EMERGENCY_REPAIR);
            this.shipLoadoutUpgradeProgression.EquipUpgrade(LOADOUT_EMERGENCY_REPAIR, PlayerShipLoadoutUpgradeProgression.SLOT_SKILL_WEAPON, 0);
            this.shipLoadoutUpgradeProgression.AddUpgrade(LOADOUT_REACTOR_OVERLOAD);
            this.shipLoadoutUpgradeProgression.EquipUpgrade(LOADOUT_REACTOR_OVERLOAD, PlayerShipLoadoutUpgradeProgression.SLOT_SKILL_WEAPON, 1);
        }

        public PlayerCombatProgression Combat
        {
            get
            {
                return this.combatProgression;
            }
        }

        public PlayerCurrencyProgression Currency
        {
            get
            {
                return this.currencyProgression;
            }
        }

        public PlayerShipUpgradeProgression ShipUpgrade
        {
            get
            {
                return this.shipUpgradeProgression;
            }
        }

        public PlayerShipLoadoutUpgradeProgression ShipLoadoutUpgrade
        {
            get
            {
                return this.shipLoadoutUpgradeProgression;
            }
        }

        public PlayerUnitUpgradeProgression UnitUpgrade
        {
            get
            {
                return this.unitUpgradeProgression;
            }
        }

        public PlayerBoosterProgression Booster
        {
            get
            {
                return this.boosterProgression;
            }
        }

        public PlayerPremiumProgression Premium
        {
            get
            {
                return this.premiumProgression;
            }
        }

        public int Version
        {
            get
            {
                return this.version;
            }
        }

        /// <summary>
        /// Repairs a freshly deserialized progression. Each listed sub-object that is null is
        /// recreated with its starting contents, and the skill-weapon slot is brought up to two
        /// entries.
        /// </summary>
        public void Normalize()
        {
            version = CURRENT_VERSION;

            if(this.unitUpgradeProgression == null)
            {
                this.unitUpgradeProgression = new PlayerUnitUpgradeProgression();
            }

            if(this.shipUpgradeProgression == null)
            {
                this.AddInitialShip();
            }

            if(this.shipLoadoutUpgradeProgression == null)
            {
                this.AddInitialLoadout();
            }

            if(this.boosterProgression == null)
            {
                this.boosterProgression = new PlayerBoosterProgression(DateTime.Now);
            }            

            if (this.premiumProgression == null)
            {
                this.premiumProgression = new PlayerPremiumProgression();
            }

            // GetEquippedUpgrades drops empty (0) entries, so Length counts the skills actually
            // equipped. Null means the slot was never used, so both skills are added. One skill
            // means only index 1 is set to reactor overload, overwriting whatever was there. A
            // slot that exists but is empty (Length 0), or holds two or more skills, is left
            // unchanged.
            int[] upgrades = shipLoadoutUpgradeProgression.GetEquippedUpgrades(PlayerShipLoadoutUpgradeProgression.SLOT_SKILL_WEAPON);
            if(upgrades == null)
            {
                this.shipLoadoutUpgradeProgression.AddUpgrade(LOADOUT_EMERGENCY_REPAIR);
                this.shipLoadoutUpgradeProgression.EquipUpgrade(LOADOUT_EMERGENCY_REPAIR, PlayerShipLoadoutUpgradeProgression.SLOT_SKILL_WEAPON, 0);
                this.shipLoadoutUpgradeProgression.AddUpgrade(LOADOUT_REACTOR_OVERLOAD);
                this.shipLoadoutUpgradeProgression.EquipUpgrade(LOADOUT_REACTOR_OVERLOAD, PlayerShipLoadoutUpgradeProgression.SLOT_SKILL_WEAPON, 1);
            }
            else if(upgrades.Length == 1)
            {
                this.shipLoadoutUpgradeProgression.AddUpgrade(LOADOUT_REACTOR_OVERLOAD);
                this.shipLoadoutUpgradeProgression.EquipUpgrade(LOADOUT_REACTOR_OVERLOAD, PlayerShipLoadoutUpgradeProgression.SLOT_SKILL_WEAPON, 1);
            }
        }
    }
}
