/*
 * Linear and angular velocities for MovementSystem, plus a flag to ignore the forward vector.
 */
using UnityEngine;

namespace PeldaNor {
    [DisallowMultipleComponent]
    public class MovementComponent : SystemComponent {
        public Vector3 linearVelocity;
        public Vector3 angularVelocity;
        public bool ignoreForwardVector;
    }
}
