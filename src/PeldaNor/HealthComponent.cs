using UnityEngine;

namespace PeldaNor {
    [DisallowMultipleComponent]
    public class HealthComponent : SystemComponent {
        public int currentHealth;
        public int maxHealth;

        /// <summary>
        /// Adds health up to maxHealth, e.g. 95 + 10 with max 100 gives 100.
        /// </summary>
        public void Repair(int amount) {
            currentHealth = Mathf.Min(currentHealth + amount, maxHealth);
        }
    }
}
