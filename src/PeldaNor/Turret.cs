/*
 * Turret archetype that holds its ranged weapons, a fire mode that defaults to linked, and the
 * index of the last weapon fired.
 */
using UnityEngine;

namespace PeldaNor {
    [DisallowMultipleComponent]
    [RequireComponent(typeof(TurretComponent))]
    public class Turret : Archetype {
        public FireMode fireMode = FireMode.Linked;
        public RangedWeapon[] rangedWeapons;

        [HideInInspector]
        public Archetype owner;
        [HideInInspector]
        public TurretComponent turretComponent;
        [HideInInspector]
        public int lastWeaponFired = 0;

        private void Awake() {
            turretComponent = GetComponent<TurretComponent>();

            // Starting at the last index means the next index, wrapping around, is 0; an empty
            // array gives -1.
            lastWeaponFired = rangedWeapons.Length - 1;
        }

        public enum FireMode {
            CycleSingle,
            Linked,
        };
    }
}
