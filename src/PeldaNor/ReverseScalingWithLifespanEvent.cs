/*
 * Raised when a ScaleWithLifespan begins shrinking, and carries the Lifespan that drives it.
 */
namespace PeldaNor
{
    public class ReverseScalingWithLifespanEvent : AbstractEvent<ScaleWithLifespan>
    {
        public ReverseScalingWithLifespanEvent(ScaleWithLifespan source, Lifespan lifespan) : base(source)
        {
            Lifespan = lifespan;
        }

        public Lifespan Lifespan { get; }
    }
}
