/*
 * Builds and queries a ship's equipment. Initialize instantiates each loadout category under the
 * matching hardpoints, records the instances on the ship, sets the ship as owner of each weapon,
 * and applies the loadout's modifiers. It then marks the ship initialized, even when there is no
 * loadout. The getters read those recorded arrays back, so they depend on Initialize having filled
 * them.
 */
using UnityEngine;

namespace PeldaNor
{
    public static class UnitLogic
    {
        public static TurretComponent[] GetTurretComponents(GameObject gameObject)
        {
            // Requires a Ship component whose turrets array has been built, as AddTurrets does.
            var ship = gameObject.GetComponent<Ship>();
            var turretComponents = new TurretComponent[ship.turrets.Length];

            for (int i = 0; i < ship.turrets.Length; i++)
            {
                turretComponents[i] = ship.turrets[i].turretComponent;
            }

            return turretComponents;
        }

        public static SpawnWeaponComponent[] GetSpawnWeaponComponents(GameObject gameObject)
        {
            // Requires a Ship component whose spawnWeapons array has been built, as
            // AddSpawnWeapons does.
            var ship = gameObject.GetComponent<Ship>();
            var spawnWeaponComponents = new SpawnWeaponComponent[ship.spawnWeapons.Length];
            
            for (int i = 0; i < ship.spawnWeapons.Length; i++)
            {
                spawnWeaponComponents[i] = ship.spawnWeapons[i].spawnWeaponComponent;
            }

            return spawnWeaponComponents;
        }

        public static void Initialize(Ship ship)
        {
            if (ship.loadout != null)
            {
                // A category is built only when both its loadout list and its hardpoints exist;
                // otherwise that ship array keeps whatever value it already had.
                if (ship.loadout.rangedWeapons != null && ship.hardpoints.rangedWeapons != null)
                {
                    AddRangedWeapons(ship);
                }

                if (ship.loadout.spawnWeapons != null && ship.hardpoints.spawnWeapons != null)
                {
                    AddSpawnWeapons(ship);
                }

                if (ship.loadout.skillWeapons != null && ship.hardpoints.skillWeapons != null)
                {
                    AddSkillWeapons(ship);
                }

                if (ship.loadout.turrets != null && ship.hardpoints.turrets != null)
                {
                    AddTurrets(ship);
                }

                if (ship.loadout.modifiers != null)
                {
                    // Modifiers run last, after every part has been instantiated.
                    ComponentLogic.ApplyModifiers(ship.gameObject, ship.loadout.modifiers);
                }
            }

            // This is set whether or not a loadout exists, so a ship without one still counts as
            // initialized.
            ship.initialized = true;
        }

        private static void AddRangedWeapons(Ship ship)
        {
            // The array length follows the loadout, so the hardpoint array must have at least as
            // many entries, or indexing it throws.
            ship.rangedWeapons = new RangedWeapon[ship.loadout.rangedWeapons.Length];

            for (int i = 0; i < ship.loadout.rangedWeapons.Length; i++)
            {
                // Passing false for worldPositionStays parents the weapon to the hardpoint and
                // keeps its local offsets; the next line then moves it to the hardpoint's world
                // position.
                var rangedWeapon = Object.Instantiate(
                        ship.loadout.rangedWeapons[i],
                        ship.hardpoints.rangedWeapons[i],
                        false);

                rangedWeapon.transform.position = ship.hardpoints.rangedWeapons[i].position;
                rangedWeapon.rangedWeaponComponent.owner = ship;

                ship.rangedWeapons[i] = rangedWeapon;
            }
        }

        private static void AddSpawnWeapons(Ship ship)
        {
            // Spawn weapons follow the same pattern: one instance per loadout entry, placed at the
            // hardpoint with the same index.
            ship.spawnWeapons = new SpawnWeapon[ship.loadout.spawnWeapons.Length];

            for (int i = 0; i < ship.loadout.spawnWeapons.Length; i++)
            {
                var spawnWeapon = Object.Instantiate(
                        ship.loadout.spawnWeapons[i],
                        ship.hardpoints.spawnWeapons[i],
                        false);

                spawnWeapon.transform.position = ship.hardpoints.spawnWeapons[i].position;
                spawnWeapon.spawnWeaponComponent.owner = ship;

                ship.spawnWeapons[i] = spawnWeapon;
            }
        }

        private static void AddSkillWeapons(Ship ship)
        {
            // Skill weapons follow the same pattern, pairing each loadout entry with the hardpoint
            // that has the same index.
            ship.skillWeapons = new SkillWeapon[ship.loadout.skillWeapons.Length];

            for (int i = 0; i < ship.loadout.skillWeapons.Length; i++)
            {
                var skillWeapon = Object.Instantiate(
                        ship.loadout.skillWeapons[i],
                        ship.hardpoints.skillWeapons[i],
                        false);

                skillWeapon.transform.position = ship.hardpoints.skillWeapons[i].position;
                skillWeapon.skillWeaponComponent.owner = ship;

                ship.skillWeapons[i] = skillWeapon;
            }
        }

        private static void AddTurrets(Ship ship)
        {
            ship.turrets = new Turret[ship.loadout.turrets.Length];

            for (int i = 0; i < ship.loadout.turrets.Length; i++)
            {
                var turret = Object.Instantiate(ship.loadout.turrets[i], ship.hardpoints.turrets[i], false);

                turret.transform.position = ship.hardpoints.turrets[i].position;
                turret.owner = ship;

                // The turret's own ranged weapons belong to the turret instance, not to the ship's
                // rangedWeapons array, so their owner is set here.
                foreach (RangedWeapon rangedWeapon in turret.rangedWeapons)
                {
                    rangedWeapon.rangedWeaponComponent.owner = ship;
                }

                ship.turrets[i] = turret;
            }
        }

        public static void DisableThrusters(Ship ship)
        {
            // This only deactivates thruster objects; nothing in this class turns them back on.
            if (ship.hardpoints.thrusters != null)
            {
                foreach (Transform thruster in ship.hardpoints.thrusters)
                {
                    thruster.gameObject.SetActive(false);
                }
            }
        }
    }
}
