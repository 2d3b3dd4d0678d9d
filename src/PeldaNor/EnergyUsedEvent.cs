/*
 * Reports how much energy was consumed from its Energy source.
 */
namespace PeldaNor
{
    public class EnergyUsedEvent : AbstractEvent<Energy>
    {
        public EnergyUsedEvent(Energy source, int amount) : base(source)
        {
            Amount = amount;
        }

        public int Amount { get; }
    }
}
