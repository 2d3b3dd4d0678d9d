/*
 * Reports how much energy a recharge restored to its Energy source.
 */
namespace PeldaNor
{
    public class EnergyRechargedEvent : AbstractEvent<Energy>
    {
        public EnergyRechargedEvent(Energy source, int amount) : base(source)
        {
            Amount = amount;
        }

        public int Amount { get; }
    }
}
