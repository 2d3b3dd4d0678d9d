/*
 * Base types for upgrades that put a prefab into a slot of a ship loadout. The non-generic class
 * stores the prefab as an Archetype so that different kinds can be handled together. The generic
 * subclass exposes the prefab as the concrete type T for Apply implementations to use.
 */
using UnityEngine;

namespace PeldaNor
{
    public abstract class ShipLoadoutUpgrade
    {
        private readonly int id;
        private readonly Archetype prefab;
        private readonly string name;
        private readonly Sprite icon;
        private readonly int price;

        public abstract void Apply(ShipLoadout loadout, int index);

        protected ShipLoadoutUpgrade(int id, Archetype prefab, string name, Sprite icon, int price)
        {
            this.id = id;
            this.prefab = prefab;
            this.name = name;
            this.icon = icon;
            this.price = price;
        }

        public int Id => id;
        public Archetype Prefab => prefab;
        public string Name => name;
        public Sprite Icon => icon;
        public int Price => price;
    }

    public abstract class ShipLoadoutUpgrade<T> : ShipLoadoutUpgrade where T : Archetype
    {
        protected ShipLoadoutUpgrade(int id, Archetype prefab, string name, Sprite icon, int price) : base(id, prefab, name, icon, price)
        {
        }

        /// <summary>
        /// This hides the base Prefab: the cast throws if the stored prefab is not a T, and code
        /// holding a base reference still gets an Archetype.
        /// </summary>
        public new T Prefab => (T) base.Prefab;
    }
}
