/*
 * Projectile subclass that adds HealthComponent and RotateToComponent to Projectile's required
 * set; it defines no members of its own.
 */
using UnityEngine;

namespace PeldaNor {
    [DisallowMultipleComponent]
    [RequireComponent(typeof(DamageComponent))]
    [RequireComponent(typeof(MovementComponent))]
    [RequireComponent(typeof(HealthComponent))]
    [RequireComponent(typeof(RotateToComponent))]
    [RequireComponent(typeof(CollisionComponent))]
    [RequireComponent(typeof(LifespanComponent))]
    [RequireComponent(typeof(VisualFxComponent))]
    [RequireComponent(typeof(SoundFxComponent))]
    public class Missile : Projectile {
    }
}
