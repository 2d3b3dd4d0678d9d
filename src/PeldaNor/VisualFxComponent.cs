/*
 * Holds effect GameObjects for creation, damage and destruction, with a damaged-effect type, a
 * CustomDamageEffect and a destroyed-effect scale.
 */
using UnityEngine;

namespace PeldaNor {
    [DisallowMultipleComponent]
    public class VisualFxComponent : SystemComponent {
        public GameObject createdEffect;
        public GameObject damagedEffect;
        public VisualFxEffectType damagedEffectType;
        public CustomDamageEffect customDamagedEffect;
        public GameObject destroyedEffect;
        public Vector3 destroyedEffectScale;
    }
}
