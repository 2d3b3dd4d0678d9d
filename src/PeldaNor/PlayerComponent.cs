/*
 * Marks a player object and holds its numeric id, once per object.
 */
using UnityEngine;

namespace PeldaNor {
    [DisallowMultipleComponent]
    public class PlayerComponent : SystemComponent {
        public int id;
    }
}
