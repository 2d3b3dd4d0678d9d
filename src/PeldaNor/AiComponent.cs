/*
 * Abstract, one-per-object SystemComponent base that holds an AiAgent reference hidden from the
 * inspector.
 */
using UnityEngine;

namespace PeldaNor {
    [DisallowMultipleComponent]
    public abstract class AiComponent : SystemComponent {
        [HideInInspector]
        public AiAgent aiAgent;
    }
}
