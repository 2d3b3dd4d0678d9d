/*
 * Rotation speed toward a target object that is assigned at runtime.
 */
using UnityEngine;

namespace PeldaNor {
    [DisallowMultipleComponent]
    public class RotateToComponent : SystemComponent {
        public float rotationSpeed;
        [HideInInspector] public GameObject targetEntity;
    }
}
