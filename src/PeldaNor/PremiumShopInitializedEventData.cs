/*
 * Event payload with one public flag, enabled, set by its sender.
 */
namespace PeldaNor
{
    public class PremiumShopInitializedEventData
    {
        public bool enabled;
    }
}
