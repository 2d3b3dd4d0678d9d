/*
 * Loadout upgrade that puts its typed spawn-weapon prefab into the given index of the loadout's
 * spawnWeapons, replacing whatever was there.
 */
using UnityEngine;

namespace PeldaNor
{
    public class SpawnWeaponUpgrade : ShipLoadoutUpgrade<SpawnWeapon>
    {
        public SpawnWeaponUpgrade(int id, SpawnWeapon prefab, string name, Sprite icon, int price) : base(id, prefab, name, icon, price)
        {
        }

        public override void Apply(ShipLoadout loadout, int index)
        {
            loadout.spawnWeapons[index] = Prefab;
        }
    }
}
