/*
 * Non-consumable product whose Apply turns on the player's no-ads flag through PlayerService,
 * which saves the flag and disables ads at once.
 */
using UnityEngine.Purchasing;

namespace PeldaNor
{
    public class NoAdsPremiumProduct : PremiumProduct
    {
        private readonly PlayerService playerService;

        public NoAdsPremiumProduct(string id, ProductType productType, PlayerService playerService) : base(id, productType)
        {
            this.playerService = playerService;
        }

        public override void Apply()
        {
            this.playerService.SetNoAds(true);
        }
    }
}
