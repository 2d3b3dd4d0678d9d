/*
 * Holds a ranged weapon's projectile, exit point, damage, energy cost and timing from the
 * Inspector, and its owner ship, damage modifier and last activation time at runtime.
 */
using UnityEngine;

namespace PeldaNor {
    [DisallowMultipleComponent]
    public class RangedWeaponComponent : SystemComponent {
        public Projectile projectile;
        public Transform exitPoint;
        public int damage;
        public int energyCost;
        public float cooldown;
        public float activationDuration;
        public float speed;
        public float lifespan;

        [HideInInspector] public Ship owner;
        [HideInInspector] public int damageModifier;
        [HideInInspector] public float lastActivationTime;
    }
}
