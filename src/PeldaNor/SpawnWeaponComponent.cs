/*
 * Spawn weapon settings: archetype, energy cost, cooldown and lifespan, with runtime owner,
 * instanced archetype and last activation time.
 */
using UnityEngine;

namespace PeldaNor {
    [DisallowMultipleComponent]
    public class SpawnWeaponComponent : SystemComponent {
        public Archetype archetype;
        public int energyCost;
        public float cooldown;
        public float lifespan;

        [HideInInspector] public Ship owner;
        [HideInInspector] public Archetype instancedArchetype;
        [HideInInspector] public float lastActivationTime;
    }
}
