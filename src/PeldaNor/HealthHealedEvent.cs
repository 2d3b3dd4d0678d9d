/*
 * Reports how much health was restored to its Health source.
 */
namespace PeldaNor
{
    public class HealthHealedEvent : AbstractEvent<Health>
    {
        public HealthHealedEvent(Health source, int amount) : base(source)
        {
            Amount = amount;
        }
        public int Amount { get; }
    }

}
