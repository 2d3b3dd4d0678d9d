/*
 * Event payload with one public field holding the product identifier.
 */
namespace PeldaNor
{
    public class PremiumProductBoughtEventData
    {
        public string productId;
    }
}
