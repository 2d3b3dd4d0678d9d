/*
 * Unit upgrade that raises the amount field of a unit's RechargeOverTimeComponent configuration by
 * a fixed value, and sends the value's text to the base constructor.
 */
using UnityEngine;

namespace PeldaNor
{
    public class EnergyRechargeAmountIncrease : UnitUpgrade
    {
        private static readonly string KEY_DESCRIPTION = "UnitUpgrade/EnergyRechargeAmountIncreaseDescription";

        private readonly int amount;

        public EnergyRechargeAmountIncrease(int id, UpgradeTier tier, string name, Sprite icon, int price, int amount) :
            base(id, tier, name, KEY_DESCRIPTION, amount.ToString(), icon, price)
        {
            this.amount = amount;
        }

        public int Amount => amount;

        public override void Apply(GameObject gameObject)
        {
            var rechargeOverTimeComponent = gameObject.GetComponent<RechargeOverTimeComponent>();

            // Only the configuration's amount changes and the rest of the component is left alone;
            // repeated applications add up.
            rechargeOverTimeComponent.configuration.amount += amount;
        }
    }
}
