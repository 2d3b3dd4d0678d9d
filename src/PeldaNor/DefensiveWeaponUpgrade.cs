/*
 * Upgrade that, when applied, writes its defensive weapon prefab into the loadout slot at the
 * given index, replacing that slot's previous entry.
 */
using UnityEngine;

namespace PeldaNor {
	public class DefensiveWeaponUpgrade : ShipLoadoutUpgrade<DefensiveWeapon> {
		public DefensiveWeaponUpgrade(int id, DefensiveWeapon prefab, string name, Sprite icon, int price) :
			base(id, prefab, name, icon, price) {
		}

		public override void Apply(ShipLoadout loadout, int index) {
			loadout.defensiveWeapons[index] = Prefab;
		}
	}
}
