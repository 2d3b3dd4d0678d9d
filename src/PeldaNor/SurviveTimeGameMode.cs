/*
 * Defines the survive-time mode: its configuration extends the shared combat settings with a goal
 * configuration, and the mode builds its one goal system from that.
 */
namespace PeldaNor
{
    public class SurviveTimeGameModeConfiguration : CombatGameModeConfiguration
    {
        public SurviveTimeGoalSystemConfiguration SurviveTimeGoal { get; set; }
    }

    /// <summary>
    /// Survive for the set time.
    /// </summary>
    public class SurviveTimeGameMode : CombatGameMode<SurviveTimeGameModeConfiguration>
    {
        public SurviveTimeGameMode(SurviveTimeGameModeConfiguration configuration) : base(configuration)
        {
        }

        /// <summary>
        /// Returns a new array each call containing just the system made from SurviveTimeGoal.
        /// </summary>
        protected override ISystem[] GetGoalSystems()
        {
            return new ISystem[]
            {
                new SurviveTimeGoalSystem(Configuration.SurviveTimeGoal)
            };
        }
    }
}
