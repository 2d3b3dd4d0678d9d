/*
 * Awake copies the BoxCollider's world bounds into the fighter spawn area component once. Extents
 * are half sizes, so a 10×2×10 box gives (5,1,5).
 */
using UnityEngine;

namespace PeldaNor {
    [DisallowMultipleComponent]
    [RequireComponent(typeof(FighterEnemySpawnAreaComponent))]
    [RequireComponent(typeof(BoxCollider))]
    public class FighterEnemySpawnArea : Archetype {
        private void Awake() {
            var boxCollider = GetComponent<BoxCollider>();
            var spawnAreaComponent = GetComponent<FighterEnemySpawnAreaComponent>();

            spawnAreaComponent.center = boxCollider.bounds.center;
            spawnAreaComponent.extents = boxCollider.bounds.extents;
        }
    }
}
