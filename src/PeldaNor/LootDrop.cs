/*
 * Archetype that marks an object as loot and requires a RewardComponent.
 */
using UnityEngine;

namespace PeldaNor {
    [DisallowMultipleComponent]
    [RequireComponent(typeof(RewardComponent))]
    public class LootDrop : Archetype {
    }
}
