/*
 * Adds a fixed amount to both the current and the maximum energy of a game object's
 * EnergyComponent.
 */
using UnityEngine;

namespace PeldaNor
{
    public class EnergyAmountModifier : IComponentModifier
    {
        readonly int amount;

        public EnergyAmountModifier(int amount)
        {
            this.amount = amount;
        }

        public void Apply(GameObject gameObject)
        {
            var energyComponent = gameObject.GetComponent<EnergyComponent>();
            // Changing both by the same amount keeps the gap between them unchanged; a negative
            // amount lowers both.
            energyComponent.currentEnergy += amount;
            energyComponent.maxEnergy += amount;
        }
    }
}
