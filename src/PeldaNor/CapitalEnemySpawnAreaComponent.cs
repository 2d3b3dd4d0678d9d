/*
 * A capital enemy spawn area's center and extents, hidden from the inspector.
 */
using UnityEngine;

namespace PeldaNor {
    [DisallowMultipleComponent]
    public class CapitalEnemySpawnAreaComponent : SystemComponent {
        [HideInInspector] public Vector3 center;
        [HideInInspector] public Vector3 extents;
    }
}
