/*
 * Plain damage data: an amount, whether to destroy itself or the other object, and an owner.
 */
using UnityEngine;

namespace PeldaNor {
    [DisallowMultipleComponent]
    public class DamageComponent : SystemComponent {
        public int damage;
        public bool destroySelf;
        public bool destroyOther;
        [HideInInspector] public GameObject owner;
    }
}
