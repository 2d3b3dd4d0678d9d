/*
 * Spawn weapon archetype that caches its SpawnWeaponComponent in Awake for direct access through
 * the public field.
 */
using UnityEngine;

namespace PeldaNor {
    [DisallowMultipleComponent]
    [RequireComponent(typeof(SpawnWeaponComponent))]
    public class SpawnWeapon : Archetype {
        [HideInInspector]
        public SpawnWeaponComponent spawnWeaponComponent;

        private void Awake() {
            spawnWeaponComponent = GetComponent<SpawnWeaponComponent>();
        }
    }
}
