/*
 * Signals that a HatchRotation has finished rotating.
 */
namespace PeldaNor
{
    public class HatchRotationFinishedEvent : AbstractEvent<HatchRotation>
    {
        public HatchRotationFinishedEvent(HatchRotation source) : base(source)
        {
        }
    }
}
