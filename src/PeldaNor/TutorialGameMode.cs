namespace PeldaNor
{
    public class TutorialGameModeConfiguration : CombatGameModeConfiguration
    {
        public SurviveTimeGoalSystemConfiguration SurviveTimeGoal { get; set; }
        public TutorialGoalSystemConfiguration TutorialGoal { get; set; }
    }

    /// <summary>
    /// Survive for the set time while timed help messages and markers guide the player.
    /// </summary>
    public class TutorialGameMode : CombatGameMode<TutorialGameModeConfiguration>
    {
        public TutorialGameMode(TutorialGameModeConfiguration configuration) : base(configuration)
        {
        }

        protected override ISystem[] GetGoalSystems()
        {
            return new ISystem[]
            {
                new SurviveTimeGoalSystem(Configuration.SurviveTimeGoal),
                new TutorialGoalSystem(Configuration.TutorialGoal)
            };
        }
    }
}
