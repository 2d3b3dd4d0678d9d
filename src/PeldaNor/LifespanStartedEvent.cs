/*
 * Signals that a Lifespan countdown has started.
 */
namespace PeldaNor
{
    public class LifespanStartedEvent : AbstractEvent<Lifespan>
    {
        public LifespanStartedEvent(Lifespan source) : base(source)
        {
        }
    }
}
