/*
 * Defines the resource-gathering mode: its configuration adds one goal setting, named
 * GatherResource, to the shared combat settings, and the mode builds its only goal system from it.
 */
namespace PeldaNor
{
    public class GatherResourceGameModeConfiguration : CombatGameModeConfiguration
    {
        public GatherResourceGoalSystemConfiguration GatherResource { get; set; }
    }

    /// <summary>
    /// Pick up the set number of resources dropped by asteroids.
    /// </summary>
    public class GatherResourceGameMode : CombatGameMode<GatherResourceGameModeConfiguration>
    {
        public GatherResourceGameMode(GatherResourceGameModeConfiguration configuration) : base(configuration)
        {
        }

        /// <summary>
        /// Each call returns a new one-element array with the system made from GatherResource.
        /// </summary>
        protected override ISystem[] GetGoalSystems()
        {
            return new ISystem[]
            {
                new GatherResourceGoalSystem(Configuration.GatherResource)
            };
        }
    }
}
