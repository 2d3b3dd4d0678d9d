/*
 * Immutable shop entry for an upgrade on sale: its id, name, icon, price and whether it is a ship
 * or a ship-loadout upgrade, all set once in the constructor.
 */
using UnityEngine;

namespace PeldaNor
{
    public class SellableUpgrade
    {
        public enum UpgradeType
        {
            Ship,
            ShipLoadout
        }

        public int Id { get; }
        public string Name { get; }
        public Sprite Icon { get; }
        public int Price { get; }
        public UpgradeType Upgrade { get; }

        public SellableUpgrade(int id, string name, Sprite icon, int price, UpgradeType upgrade)
        {
            Id = id;
            Name = name;
            Icon = icon;
            Price = price;
            Upgrade = upgrade;
        }
    }
}
