/*
 * Unit upgrade that adds a fixed amount to a unit's armor when applied, and hands the amount's
 * text to the base constructor along with the description key.
 */
using UnityEngine;

namespace PeldaNor
{
    public class ArmorAmountIncrease : UnitUpgrade
    {
        private static readonly string KEY_DESCRIPTION = "UnitUpgrade/ArmorAmountIncreaseDescription";

        private readonly int amount;

        public ArmorAmountIncrease(int id, UpgradeTier tier, string name, Sprite icon, int price, int amount) :
            base(id, tier, name, KEY_DESCRIPTION, amount.ToString(), icon, price)
        {
            this.amount = amount;
        }

        public int Amount => amount;

        public override void Apply(GameObject gameObject)
        {
            var armorComponent = gameObject.GetComponent<ArmorComponent>();

            // The object must carry an ArmorComponent, and each Apply call adds the amount again,
            // so the bonus stacks.
            armorComponent.armor += amount;
        }
    }
}
