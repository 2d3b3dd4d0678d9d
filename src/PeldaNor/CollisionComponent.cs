/*
 * The colliders that make up this object's hull; one component per object.
 */
using UnityEngine;

namespace PeldaNor {
    [DisallowMultipleComponent]
    public class CollisionComponent : SystemComponent {
        public Collider[] collisionColliders;
    }
}
