/*
 * Asteroid archetype whose required components give it movement, collision, damage, health,
 * shrinking on damage, effects, a lifespan and unit status; Unity adds any that are missing when
 * the script is attached.
 */
using UnityEngine;

namespace PeldaNor {
    [DisallowMultipleComponent]
    [RequireComponent(typeof(MovementComponent))]
    [RequireComponent(typeof(CollisionComponent))]
    [RequireComponent(typeof(DamageComponent))]
    [RequireComponent(typeof(HealthComponent))]
    [RequireComponent(typeof(ReduceSizeOnDamageComponent))]
    [RequireComponent(typeof(VisualFxComponent))]
    [RequireComponent(typeof(SoundFxComponent))]
    [RequireComponent(typeof(LifespanComponent))]
    [RequireComponent(typeof(UnitComponent))]
    public class Asteroid : Archetype {
        private MovementComponent movementComponent;

        /// <summary>
        /// Caches the MovementComponent once, so GetMovementComponent returns null if it is called
        /// before Awake has run.
        /// </summary>
        private void Awake() {
            movementComponent = GetComponent<MovementComponent>();
        }

        public MovementComponent GetMovementComponent() {
            return movementComponent;
        }
    }
}
