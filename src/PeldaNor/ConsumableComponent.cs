using UnityEngine;

namespace PeldaNor {
    [DisallowMultipleComponent]
    public class ConsumableComponent : SystemComponent {
        public int currentUses;
        public int maxUses;

        /// <summary>
        /// Gives back uses up to maxUses.
        /// </summary>
        public void Reload(int amount) {
            currentUses = Mathf.Min(currentUses + amount, maxUses);
        }
    }
}
