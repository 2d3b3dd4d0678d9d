/*
 * Fixed catalog of the four premium products, keyed by store product id and built once in the
 * constructor. Every product shares the PlayerService that its Apply calls use. PremiumService
 * reads the list to register products with the store, and it looks products up by id when a
 * purchase arrives.
 */
using System;
using System.Collections.Generic;
using UnityEngine.Purchasing;

namespace PeldaNor
{
    public class InMemoryPremiumRepository : IPremiumRepository
    {

        private readonly Dictionary<String, IPremiumProduct> products;
        private readonly List<IPremiumProduct> productsAsList;

        public InMemoryPremiumRepository(PlayerService playerService)
        {
            products = new Dictionary<string, IPremiumProduct>()
            {
                {
                    PremiumService.PRODUCT_ID_10k_CREDITS,
                    new AddCreditsPremiumProduct(PremiumService.PRODUCT_ID_10k_CREDITS, ProductType.Consumable, 10000, playerService)
                },
                {
                    PremiumService.PRODUCT_ID_25k_CREDITS,
                    new AddCreditsPremiumProduct(PremiumService.PRODUCT_ID_25k_CREDITS, ProductType.Consumable, 25000, playerService)
                },
                {
                    PremiumService.PRODUCT_ID_100k_CREDITS,
                    new AddCreditsPremiumProduct(PremiumService.PRODUCT_ID_100k_CREDITS, ProductType.Consumable, 100000, playerService)
                },
                {
                    PremiumService.PRODUCT_ID_NO_ADS,
                    new NoAdsPremiumProduct(PremiumService.PRODUCT_ID_NO_ADS, ProductType.NonConsumable, playerService)
                },
            };
            // The values are copied once, and the dictionary is never changed afterwards, so the
            // list stays in step with it; GetProducts hands out this same list instance.
            productsAsList = new List<IPremiumProduct>(products.Values);
        }

        public IPremiumProduct GetProduct(string id)
        {
            // The indexer throws KeyNotFoundException for an unknown id rather than returning
            // null; PremiumService.ProcessPurchase catches this and leaves the purchase pending.
            return products[id];
        }

        public List<IPremiumProduct> GetProducts()
        {
            return productsAsList;
        }
    }
}
