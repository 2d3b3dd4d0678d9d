/*
 * Per-axis size reductions tied to damage, at most one component per object.
 */
using UnityEngine;

namespace PeldaNor {
    [DisallowMultipleComponent]
    public class ReduceSizeOnDamageComponent : SystemComponent {
        public float reductionX;
        public float reductionY;
        public float reductionZ;
    }
}
