/*
 * Unit upgrade that raises a unit's health by a fixed amount.
 */
using UnityEngine;

namespace PeldaNor {
    public class HealthAmountIncrease : UnitUpgrade {
        private static readonly string KEY_DESCRIPTION = "UnitUpgrade/HealthAmountIncreaseDescription";

        private readonly int amount;

        public HealthAmountIncrease(int id, UpgradeTier tier, string name, Sprite icon, int price, int amount) : base(
                id, tier, name, KEY_DESCRIPTION, amount.ToString(), icon, price) {
            this.amount = amount;
        }

        public int Amount => amount;

        /// <summary>
        /// Raises current and maximum health by the same amount, so the missing health stays the
        /// same: 80/100 with an amount of 25 becomes 105/125.
        /// </summary>
        public override void Apply(GameObject gameObject) {
            var healthComponent = gameObject.GetComponent<HealthComponent>();
            healthComponent.currentHealth += amount;
            healthComponent.maxHealth += amount;
        }
    }
}
