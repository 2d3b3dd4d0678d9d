/*
 * Unit upgrade that raises the damage of every ranged weapon by a percentage.
 */
using UnityEngine;

namespace PeldaNor {
    public class RangedWeaponDamageIncrease : UnitUpgrade {
        private static readonly string KEY_DESCRIPTION = "UnitUpgrade/RangedWeaponDamageIncreaseDescription";

        private readonly int amount;

        public RangedWeaponDamageIncrease(int id, UpgradeTier tier, string name, Sprite icon, int price, int amount) : base(
                id, tier, name, KEY_DESCRIPTION, amount.ToString(), icon, price) {
            this.amount = amount;
        }

        public int Amount => amount;

        /// <summary>
        /// For every ranged weapon on every turret of the ship, adds amount percent of the weapon's
        /// damage, rounded, to damageModifier. Damage 40 with an amount of 10 adds 4. Because
        /// damage itself is not changed, repeated applications stack linearly.
        /// </summary>
        public override void Apply(GameObject gameObject) {
            foreach (var turret in gameObject.GetComponent<Ship>().turrets) {
                foreach (var rangedWeapon in turret.rangedWeapons) {
                    rangedWeapon.rangedWeaponComponent.damageModifier +=
                            Mathf.RoundToInt(rangedWeapon.rangedWeaponComponent.damage * (amount * .01f));
                }
            }
        }
    }
}
