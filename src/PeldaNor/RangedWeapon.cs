/*
 * Ranged weapon archetype that caches its RangedWeaponComponent in Awake, so upgrades and turrets
 * reach it through the public field.
 */
using UnityEngine;

namespace PeldaNor {
    [DisallowMultipleComponent]
    [RequireComponent(typeof(RangedWeaponComponent))]
    public class RangedWeapon : Archetype {
        [HideInInspector]
        public RangedWeaponComponent rangedWeaponComponent;

        private void Awake() {
            rangedWeaponComponent = GetComponent<RangedWeaponComponent>();
        }
    }
}
