/*
 * Carries no fields; only the event's type conveys any information.
 */
namespace PeldaNor
{
    public class PlayerCurrencyUpdatedEventData
    {
    }
}
