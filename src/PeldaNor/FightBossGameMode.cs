/*
 * Defines the boss-fight mode: the settings extend the shared combat configuration with one goal
 * configuration, from which the mode builds its single goal system.
 */
namespace PeldaNor
{
    public class FightBossGameModeConfiguration : CombatGameModeConfiguration
    {
        public FightBossGoalSystemConfiguration FightBossGoal { get; set; }
    }

    /// <summary>
    /// Destroy the boss ship.
    /// </summary>
    public class FightBossGameMode : CombatGameMode<FightBossGameModeConfiguration>
    {
        public FightBossGameMode(FightBossGameModeConfiguration configuration) : base(configuration)
        {
        }

        /// <summary>
        /// A new array is made on each call, holding one system built from FightBossGoal.
        /// </summary>
        protected override ISystem[] GetGoalSystems()
        {
            return new ISystem[]
            {
                new FightBossGoalSystem(Configuration.FightBossGoal)
            };
        }
    }
}
