/*
 * Event payload that pairs a newly spawned game object with the archetype it came from.
 */
using UnityEngine;

namespace PeldaNor {
    public class UnitSpawnedEventData {
        public Archetype archetype;
        public GameObject spawnedUnit;
    }
}
