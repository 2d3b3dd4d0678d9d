/*
 * Caches the required spawn weapon component on Awake so other code can read it from this
 * archetype.
 */
using UnityEngine;

namespace PeldaNor {
	[DisallowMultipleComponent]
	[RequireComponent(typeof(SpawnWeaponComponent))]
	public class DefensiveWeapon : Archetype {
		[HideInInspector] public SpawnWeaponComponent spawnWeaponComponent;

		private void Awake() {
			spawnWeaponComponent = GetComponent<SpawnWeaponComponent>();
		}
	}
}
