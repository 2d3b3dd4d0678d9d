/*
 * Defines the destroy-target mode: its settings add one goal-system configuration to the shared
 * combat ones, and the mode turns that into its goal system.
 */
namespace PeldaNor
{
    public class DestroyTargetGameModeConfiguration : CombatGameModeConfiguration
    {
        public DestroyTargetGoalSystemConfiguration DestroyTargetGoal { get; set; }
    }

    /// <summary>
    /// Destroy the set number of target ships.
    /// </summary>
    public class DestroyTargetGameMode : CombatGameMode<DestroyTargetGameModeConfiguration>
    {
        public DestroyTargetGameMode(DestroyTargetGameModeConfiguration configuration) : base(configuration)
        {
        }

        /// <summary>
        /// Builds a new array on each call holding a single goal system made from
        /// DestroyTargetGoal.
        /// </summary>
        protected override ISystem[] GetGoalSystems()
        {
            return new ISystem[]
            {
                new DestroyTargetGoalSystem(Configuration.DestroyTargetGoal)
            };
        }
    }
}
