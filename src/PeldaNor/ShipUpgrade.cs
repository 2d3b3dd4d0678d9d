/*
 * Immutable description of a purchasable ship, with its id, Ship prefab, name, icon and price all
 * set in the constructor; InMemoryShipUpgradeRepository builds the fixed set of these.
 */
using UnityEngine;

namespace PeldaNor
{
    public class ShipUpgrade
    {
        private readonly int id;
        private readonly Ship prefab;
        private readonly string name;
        private readonly Sprite icon;
        private readonly int price;

        public ShipUpgrade(int id, Ship prefab, string name, Sprite icon, int price)
        {
            this.id = id;
            this.prefab = prefab;
            this.name = name;
            this.icon = icon;
            this.price = price;
        }

        public int Id => id;
        public Ship Prefab => prefab;
        public string Name => name;
        public Sprite Icon => icon;
        public int Price => price;
    }
}
