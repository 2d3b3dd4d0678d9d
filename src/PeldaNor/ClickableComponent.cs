/*
 * Names the collider that receives taps for this object; one per object.
 */
using UnityEngine;

namespace PeldaNor {
    [DisallowMultipleComponent]
    public class ClickableComponent : SystemComponent {
        public Collider clickableCollider;
    }
}
