namespace PeldaNor
{
    /// <summary>
    /// Settings shared by every combat mode. PlayerSpawn is set by MissionService.AddPlayer just
    /// before the mission starts; the systems keep these objects, so later changes to their fields
    /// (CombatGameModeOverride) still reach them.
    /// </summary>
    public class CombatGameModeConfiguration : IGameModeConfiguration
    {
        public AsteroidSpawnSystemConfiguration AsteroidSpawn { get; set; }
        public FighterEnemySpawnSystemConfiguration FighterEnemySpawn { get; set; }
        public CapitalEnemySpawnSystemConfiguration CapitalEnemySpawn { get; set; }
        public OffScreenIndicatorSystemConfiguration OffScreenIndicator { get; set; }
        public EnvironmentVisualFxSystemConfiguration EnvironmentVisualFx { get; set; }
        public SoundFxSystemConfiguration SoundFx { get; set; }
        public MusicSystemConfiguration Music { get; set; }
        public PlayerSpawnSystemConfiguration PlayerSpawn { get; set; }
    }
}
