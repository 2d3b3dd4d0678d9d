/*
 * Signals that a DamageOnCollision destroyed itself after dealing damage.
 */
namespace PeldaNor
{
    public class SelfDestroyedOnDamageEvent : AbstractEvent<DamageOnCollision>
    {
        public SelfDestroyedOnDamageEvent(DamageOnCollision source) : base(source)
        {
        }
    }
}
