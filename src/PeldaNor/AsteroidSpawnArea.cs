/*
 * Awake copies the BoxCollider's world bounds into the spawn area component once, so moving the
 * object later leaves the area unchanged. Extents are half sizes, so a 10×2×10 box gives (5,1,5).
 */
using UnityEngine;

namespace PeldaNor {
    [DisallowMultipleComponent]
    [RequireComponent(typeof(AsteroidSpawnAreaComponent))]
    [RequireComponent(typeof(BoxCollider))]
    public class AsteroidSpawnArea : Archetype {
        private void Awake() {
            var boxCollider = GetComponent<BoxCollider>();
            var spawnAreaComponent = GetComponent<AsteroidSpawnAreaComponent>();

            spawnAreaComponent.center = boxCollider.bounds.center;
            spawnAreaComponent.extents = boxCollider.bounds.extents;
        }
    }
}
