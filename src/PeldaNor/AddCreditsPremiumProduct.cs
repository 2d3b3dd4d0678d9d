/*
 * Purchasable product that, when applied, adds a fixed number of credits to the player through
 * PlayerService, which also saves the change and raises a currency event.
 */
using UnityEngine.Purchasing;

namespace PeldaNor
{
    public class AddCreditsPremiumProduct : PremiumProduct
    {
        private readonly int credits;
        private readonly PlayerService playerService;

        public AddCreditsPremiumProduct(string id, ProductType productType, int credits, PlayerService playerService) : base(id, productType)
        {
            this.credits = credits;
            this.playerService = playerService;
        }

        public override void Apply()
        {
            this.playerService.AddBoughtCredits(this.credits);
        }
    }
}
