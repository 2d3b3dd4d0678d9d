
/*
 * Base for systems that need no configuration, passing null as their configuration.
 */
namespace PeldaNor
{
    public class NoConfiguration : ISystemConfiguration
    {
    }

    public abstract class SimpleSystem : System<NoConfiguration>
    {
        protected SimpleSystem() : base(null)
        {

        }
    }
}
