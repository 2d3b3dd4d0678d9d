using UnityEngine;

namespace PeldaNor {
    /// <summary>
    /// Object-specific reaction to a hit, called by VisualFxSystem for the Custom damaged effect type.
    /// </summary>
    public class CustomDamageEffect : MonoBehaviour {
        public virtual void OnDamage(Vector3 point, int damage) {
        }
    }
}
