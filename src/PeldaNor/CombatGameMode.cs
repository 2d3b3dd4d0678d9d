using System.Collections.Generic;

namespace PeldaNor
{
    /// <summary>
    /// Base of the combat modes: runs the systems every combat mission needs and places the mode's
    /// own goal systems among them. Systems are built on each GetSystems call, from the
    /// configuration as it is then.
    /// </summary>
    public abstract class CombatGameMode<C> : IGameMode where C : CombatGameModeConfiguration
    {
        protected CombatGameMode(C configuration)
        {
            Configuration = configuration;
        }

        public C Configuration { get; private set; }

        IGameModeConfiguration IGameMode.Configuration
        {
            get { return Configuration; }
        }

        /// <summary>
        /// Systems update in list order and subscribe to the bus in the same order.
        /// </summary>
        public List<ISystem> GetSystems()
        {
            var systems = new List<ISystem>
            {
                // Spawning comes first.
                new PlayerSpawnSystem(Configuration.PlayerSpawn),
                new AsteroidSpawnSystem(Configuration.AsteroidSpawn),
                new FighterEnemySpawnSystem(Configuration.FighterEnemySpawn),
                new CapitalEnemySpawnSystem(Configuration.CapitalEnemySpawn),
                // Input and AI trigger the turrets and weapons, which follow.
                new ClickableSystem(),
                new PlayerInputSystem(),
                new AiControllerSystem(),
                new TurretRotationSystem(),
                new RangedWeaponSystem(),
                new SpawnWeaponSystem(),
                new SkillWeaponSystem(),
                new JumpDriveSystem(),
                new EnergyRechargeSystem(),
                new BarrelRecoilSystem(),
                // Movement before collision and damage.
                new MovementSystem(),
                new RotateToSystem(),
                new ScaleOverTimeSystem(),
                new CollisionSystem(),
                new OnCollisionDamageSystem(),
                new ReduceSizeOnDamageSystem(),
                new OverTimeUnitEffectSystem(),
                new LifespanSystem(),
                new OnDeadDropLootSystem(),
                new RewardSystem(),
                new PlayerStatisticsSystem(),
                new AnalyticsTrackerSystem()
            };

            // After damage and statistics, so the kill or second that completes a goal is counted
            // before the goal is announced.
            systems.AddRange(GetGoalSystems());

            systems.Add(new OffScreenIndicatorSystem(Configuration.OffScreenIndicator));
            systems.Add(new EnvironmentVisualFxSystem(Configuration.EnvironmentVisualFx));
            systems.Add(new VisualFxSystem());
            systems.Add(new SoundFxSystem(Configuration.SoundFx));
            systems.Add(new MusicSystem(Configuration.Music));

            return systems;
        }

        protected abstract ISystem[] GetGoalSystems();
    }
}
