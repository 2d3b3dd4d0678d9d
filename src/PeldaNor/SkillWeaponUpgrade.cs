/*
 * Loadout upgrade that puts its typed skill-weapon prefab into the given index of the loadout's
 * skillWeapons, replacing whatever was there.
 */
using UnityEngine;

namespace PeldaNor
{
    public class SkillWeaponUpgrade : ShipLoadoutUpgrade<SkillWeapon>
    {
        public SkillWeaponUpgrade(int id, SkillWeapon prefab, string name, Sprite icon, int price) : base(id, prefab, name, icon, price)
        {
        }

        public override void Apply(ShipLoadout loadout, int index)
        {
            loadout.skillWeapons[index] = Prefab;
        }
    }
}
