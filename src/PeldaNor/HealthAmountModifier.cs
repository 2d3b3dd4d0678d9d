/*
 * Adds a fixed amount to both the current and the maximum health of a game object's
 * HealthComponent.
 */
using UnityEngine;

namespace PeldaNor
{
    public class HealthAmountModifier : IComponentModifier
    {
        readonly int amount;

        public HealthAmountModifier(int amount)
        {
            this.amount = amount;
        }

        public void Apply(GameObject gameObject)
        {
            // The object must carry a HealthComponent for the updates below to succeed.
            HealthComponent healthComponent = gameObject.GetComponent<HealthComponent>();
            healthComponent.currentHealth += amount;
            healthComponent.maxHealth += amount;
        }
    }
}
