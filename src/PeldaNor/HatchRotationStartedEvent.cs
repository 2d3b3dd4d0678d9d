/*
 * Signals that a HatchRotation has started rotating.
 */
namespace PeldaNor
{
    public class HatchRotationStartedEvent : AbstractEvent<HatchRotation>
    {
        public HatchRotationStartedEvent(HatchRotation source) : base(source)
        {
        }
    }
}
