/*
 * Unit upgrade that adds a fixed amount to turret rotation speed.
 */
using UnityEngine;

namespace PeldaNor {
    public class TurretRotationSpeedIncrease : UnitUpgrade {
        private static readonly string KEY_DESCRIPTION = "UnitUpgrade/TurretRotationSpeedIncreaseDescription";

        private readonly int amount;

        public TurretRotationSpeedIncrease(int id, UpgradeTier tier, string name, Sprite icon, int price, int amount) : base(
                id, tier, name, KEY_DESCRIPTION, amount.ToString(), icon, price) {
            this.amount = amount;
        }

        public int Amount => amount;

        /// <summary>
        /// Changes only element 0 of the turret components UnitLogic returns; any further turrets
        /// keep their rotation speed.
        /// </summary>
        public override void Apply(GameObject gameObject) {
            UnitLogic.GetTurretComponents(gameObject)[0].rotationSpeed += amount;
        }
    }
}
