/*
 * Player spawn marker that requires PlayerSpawnAreaComponent and copies no collider bounds.
 */
using UnityEngine;

namespace PeldaNor {
    [DisallowMultipleComponent]
    [RequireComponent(typeof(PlayerSpawnAreaComponent))]
    public class PlayerSpawnArea : Archetype {
    }
}
