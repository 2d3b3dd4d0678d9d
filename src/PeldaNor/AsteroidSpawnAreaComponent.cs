/*
 * An asteroid spawn area's center and extents, both hidden from the inspector.
 */
using UnityEngine;

namespace PeldaNor {
    [DisallowMultipleComponent]
    public class AsteroidSpawnAreaComponent : SystemComponent {
        [HideInInspector] public Vector3 center;
        [HideInInspector] public Vector3 extents;
    }
}
