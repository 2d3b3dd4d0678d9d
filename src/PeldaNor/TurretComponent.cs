/*
 * Holds an inspector-set rotationSpeed plus hidden targetAngle and isRotating fields.
 */
using UnityEngine;

namespace PeldaNor {
    [DisallowMultipleComponent]
    public class TurretComponent : SystemComponent {
        public float rotationSpeed;
        [HideInInspector] public float targetAngle;
        [HideInInspector] public bool isRotating;
    }
}
