/*
 * Defines the leaderboard mode, whose settings add a score configuration and a leaderboard-goal
 * configuration to the shared combat ones.
 */
namespace PeldaNor
{
    public class LeaderboardGameModeConfiguration : CombatGameModeConfiguration
    {
        public ScoreSystemConfiguration Score { get; set; }
        public LeaderboardGoalSystemConfiguration LeaderboardGoal { get; set; }
    }

    /// <summary>
    /// Score points for kills until the player dies.
    /// </summary>
    public class LeaderboardGameMode : CombatGameMode<LeaderboardGameModeConfiguration>
    {
        public LeaderboardGameMode(LeaderboardGameModeConfiguration configuration) : base(configuration)
        {
        }

        /// <summary>
        /// Returns a new array on each call with two systems, ScoreSystem first, then
        /// LeaderboardGoalSystem, each built from its own settings object.
        /// </summary>
        protected override ISystem[] GetGoalSystems()
        {
            return new ISystem[]
            {
                new ScoreSystem(Configuration.Score),
                new LeaderboardGoalSystem(Configuration.LeaderboardGoal)
            };
        }
    }
}
