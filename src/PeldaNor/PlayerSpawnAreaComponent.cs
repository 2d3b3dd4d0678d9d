/*
 * Fieldless marker for a player spawn area, allowed once per object.
 */
using UnityEngine;

namespace PeldaNor {
    [DisallowMultipleComponent]
    public class PlayerSpawnAreaComponent : SystemComponent {
    }
}
