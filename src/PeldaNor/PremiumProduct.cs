/*
 * Base premium product holding the store id and ProductType; each subclass's Apply grants its
 * content to the player.
 */
using UnityEngine.Purchasing;

namespace PeldaNor
{
    public abstract class PremiumProduct : IPremiumProduct
    {
        public PremiumProduct(string id, ProductType productType)
        {
            this.Id = id;
            this.ProductType = productType;
        }

        public string Id { get; }
        public ProductType ProductType { get; }
        public abstract void Apply();
    }
}
