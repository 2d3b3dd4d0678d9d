/*
 * Base projectile archetype that caches its damage, movement and lifespan components in Awake, so
 * other code reaches them through public fields, and reports the size of its mesh.
 */
using UnityEngine;

namespace PeldaNor {
    [DisallowMultipleComponent]
    [RequireComponent(typeof(DamageComponent))]
    [RequireComponent(typeof(MovementComponent))]
    [RequireComponent(typeof(CollisionComponent))]
    [RequireComponent(typeof(LifespanComponent))]
    [RequireComponent(typeof(VisualFxComponent))]
    [RequireComponent(typeof(SoundFxComponent))]
    public class Projectile : Archetype {
        [SerializeField]
        private MeshFilter projectileMeshFilter;

        [HideInInspector]
        public DamageComponent damageComponent;
        [HideInInspector]
        public MovementComponent movementComponent;
        [HideInInspector]
        public LifespanComponent lifespanComponent;

        private void Awake() {
            damageComponent = GetComponent<DamageComponent>();
            movementComponent = GetComponent<MovementComponent>();
            lifespanComponent = GetComponent<LifespanComponent>();
        }

        /// <summary>
        /// Multiplies the mesh's local bounds size by the localScale of the mesh's own transform
        /// only, ignoring parent scales: bounds of (1,1,2) with a scale of 0.5 give (0.5,0.5,1).
        /// </summary>
        public Vector3 ProjectileSize() {
            return Vector3.Scale(projectileMeshFilter.transform.localScale, projectileMeshFilter.sharedMesh.bounds.size);
        }
    }
}
