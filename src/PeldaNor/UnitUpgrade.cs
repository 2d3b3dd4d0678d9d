/*
 * Abstract base for purchasable unit upgrades, with an immutable id, tier, name, icon, price and
 * description arrays, plus Apply, which changes components on a target object.
 */
using UnityEngine;

namespace PeldaNor {
    public abstract class UnitUpgrade : IComponentModifier {
        public int Id { get; }
        public UpgradeTier Tier { get; }
        public string Name { get; }
        public string[] Description { get; }
        public string[] DescriptionModifier { get; }
        public Sprite Icon { get; }
        public int Price { get; }

        /// <summary>
        /// The single-string form used by the shown subclasses; it wraps the description key and
        /// the modifier text into one-element arrays, so Description[0] and DescriptionModifier[0]
        /// always exist.
        /// </summary>
        protected UnitUpgrade(int id, UpgradeTier tier, string name, string description, string descriptionModifier,
                Sprite icon, int price) : this(id, tier, name,
                new[] { description }, new[] { descriptionModifier }, icon, price) { }

        protected UnitUpgrade(int id, UpgradeTier tier, string name, string[] description, string[] descriptionModifier,
                Sprite icon, int price) {
            Id = id;
            Tier = tier;
            Name = name;
            Description = description;
            DescriptionModifier = descriptionModifier;
            Icon = icon;
            Price = price;
        }

        public abstract void Apply(GameObject gameObject);
    }
}
