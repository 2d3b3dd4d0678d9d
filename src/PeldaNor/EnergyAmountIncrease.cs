/*
 * Unit upgrade that raises a unit's energy by a fixed amount, and passes the amount's text to the
 * base constructor along with its description key.
 */
using UnityEngine;

namespace PeldaNor
{
    public class EnergyAmountIncrease : UnitUpgrade
    {
        private static readonly string KEY_DESCRIPTION = "UnitUpgrade/EnergyAmountIncreaseDescription";

        private readonly int amount;

        public EnergyAmountIncrease(int id, UpgradeTier tier, string name, Sprite icon, int price, int amount) :
            base(id, tier, name, KEY_DESCRIPTION, amount.ToString(), icon, price)
        {
            this.amount = amount;
        }

        public int Amount => amount;

        public override void Apply(GameObject gameObject)
        {
            var energyComponent = gameObject.GetComponent<EnergyComponent>();

            // Current energy rises with the maximum, so the unit gains the new energy at once; for
            // example, 40/100 with amount 20 becomes 60/120.
            energyComponent.currentEnergy += amount;
            energyComponent.maxEnergy += amount;
        }
    }
}
