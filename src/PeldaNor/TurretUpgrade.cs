/*
 * Loadout upgrade that puts its typed turret prefab into the given index of the loadout's turrets,
 * replacing whatever was there.
 */
using UnityEngine;

namespace PeldaNor
{
    public class TurretUpgrade : ShipLoadoutUpgrade<Turret>
    {
        public TurretUpgrade(int id, Turret prefab, string name, Sprite icon, int price) : base(id, prefab, name, icon, price)
        {
        }

        public override void Apply(ShipLoadout loadout, int index)
        {
            loadout.turrets[index] = Prefab;
        }
    }
}
