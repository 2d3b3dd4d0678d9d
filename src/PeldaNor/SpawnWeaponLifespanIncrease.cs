/*
 * Unit upgrade that extends spawn weapon lifespan by a fixed amount, which the in-memory
 * repository sets to 1.
 */
using UnityEngine;

namespace PeldaNor {
    public class SpawnWeaponLifespanIncrease : UnitUpgrade {
        private static readonly string KEY_DESCRIPTION = "UnitUpgrade/SpawnWeaponLifespanIncreaseDescription";

        private readonly int amount;

        public SpawnWeaponLifespanIncrease(int id, UpgradeTier tier, string name, Sprite icon, int price, int amount) : base(
                id, tier, name, KEY_DESCRIPTION, amount.ToString(), icon, price) {
            this.amount = amount;
        }

        public int Amount => amount;

        /// <summary>
        /// Only element 0 of what UnitLogic.GetSpawnWeaponComponents returns gets the bonus; any
        /// other spawn weapons keep their lifespan.
        /// </summary>
        public override void Apply(GameObject gameObject) {
            UnitLogic.GetSpawnWeaponComponents(gameObject)[0].lifespan += Amount;
        }
    }
}
