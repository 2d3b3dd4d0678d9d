/*
 * Reports a Health reaching death, with the collision component responsible.
 */
namespace PeldaNor
{
    public class HealthDeadEvent : AbstractEvent<Health>
    {
        public HealthDeadEvent(Health source, DamageOnCollision cause) : base(source)
        {
            Cause = cause;
        }
        public DamageOnCollision Cause { get; }
    }

}
