/*
 * Builds the configuration object that each kind of mission's game mode runs on. Every public
 * method fills the same shared sections: asteroid, fighter and capital-ship spawns from
 * sub-generators keyed by difficulty, the off-screen target marker, the location's skycube, sound
 * effects and music. It then adds the goal section for its mode. The tutorial, gather-resource and
 * fight-boss methods then overwrite or scale spawn fields after generation. The constructor builds
 * the sub-generators once from the injected prefab repositories, and every call reuses them.
 */
using UnityEngine;
using System.Collections.Generic;

namespace PeldaNor
{
  public class MissionConfigurationGenerator
  {
    /// <summary>
    /// Used as a delay or interval far longer than any goal time set in this code, whose longest
    /// survive time is 140. Assigning it to a spawn timing keeps that event from happening during a
    /// mission.
    /// </summary>
    private const float NEVER = 99999f;

    private readonly EntityPrefabRepository entityPrefabRepository;
    private readonly UiPrefabRepository uiPrefabRepository;
    private readonly AudioPrefabRepository audioPrefabRepository;
    private readonly AudioSource fxAudioSource;
    private readonly AudioSource musicAudioSource;
    private readonly AsteroidSpawnConfigurationGenerator asteroidSpawnConfigurationGenerator;
    private readonly FighterEnemyConfigurationGenerator fighterEnemyConfigurationGenerator;
    private readonly CapitalEnemyConfigurationGenerator capitalEnemyConfigurationGenerator;
    private readonly DestroyTargetConfigurationGenerator destroyTargetConfigurationGenerator;
    private readonly GatherResourceConfigurationGenerator gatherResourceConfigurationGenerator;
    private readonly TutorialGoalConfigurationGenerator tutorialGoalConfigurationGenerator;
    private readonly SurviveTimeGoalConfigurationGenerator surviveTimeGoalConfigurationGenerator;
    private readonly FightBossConfigurationGenerator fightBossConfigurationGenerator;

    /// <summary>
    /// Stores the repositories and audio sources for the private section builders. It also creates
    /// each sub-generator. The tutorial goal generator takes the UI repository, and the
    /// survive-time generator takes nothing.
    /// </summary>
    public MissionConfigurationGenerator(
      EntityPrefabRepository entityPrefabRepository, 
      UiPrefabRepository uiPrefabRepository, 
      AudioPrefabRepository audioPrefabRepository, 
      AudioSource fxAudioSource, 
      AudioSource musicAudioSource
    )
    {
      this.entityPrefabRepository = entityPrefabRepository;
      this.uiPrefabRepository = uiPrefabRepository;
      this.audioPrefabRepository = audioPrefabRepository;
      this.fxAudioSource = fxAudioSource;
      this.musicAudioSource = musicAudioSource;
      this.asteroidSpawnConfigurationGenerator = new AsteroidSpawnConfigurationGenerator(entityPrefabRepository);
      this.fighterEnemyConfigurationGenerator = new FighterEnemyConfigurationGenerator(entityPrefabRepository);
      this.capitalEnemyConfigurationGenerator = new CapitalEnemyConfigurationGenerator(entityPrefabRepository);
      this.destroyTargetConfigurationGenerator = new DestroyTargetConfigurationGenerator(entityPrefabRepository);
      this.gatherResourceConfigurationGenerator = new GatherResourceConfigurationGenerator(entityPrefabRepository);
      this.tutorialGoalConfigurationGenerator = new TutorialGoalConfigurationGenerator(uiPrefabRepository);
      this.surviveTimeGoalConfigurationGenerator = new SurviveTimeGoalConfigurationGenerator();
      this.fightBossConfigurationGenerator = new FightBossConfigurationGenerator(entityPrefabRepository);
    }

    /// <summary>
    /// Every section is used exactly as the sub-generators produce it for this difficulty, with no
    /// adjustment afterwards.
    /// </summary>
    public SurviveTimeGameModeConfiguration GenerateSurviveTimeConfiguration(int difficulty, MissionLocation location)
    {
      return new SurviveTimeGameModeConfiguration {
        AsteroidSpawn = asteroidSpawnConfigurationGenerator.Generate(difficulty),
        FighterEnemySpawn = fighterEnemyConfigurationGenerator.Generate(difficulty),
        CapitalEnemySpawn = capitalEnemyConfigurationGenerator.Generate(difficulty),
        OffScreenIndicator = GenerateOffScreenIndicatorConfiguration(),
        EnvironmentVisualFx = GenerateEnvironmentVisualFxConfiguration(location),
        SoundFx = GenerateSoundFxConfiguration(),
        Music = GenerateMusicSystemConfiguration(),
        SurviveTimeGoal = surviveTimeGoalConfigurationGenerator.Generate(difficulty)
      };
    }

    /// <summary>
    /// Generates every section at difficulty 1 and then overrides selected fields, so these
    /// overrides win over whatever the sub-generators return for difficulty 1.
    /// </summary>
    public TutorialGameModeConfiguration GenerateTutorialGameModeConfiguration(MissionLocation location)
    {
      var tutorialConfiguration = new TutorialGameModeConfiguration();
      tutorialConfiguration.AsteroidSpawn = asteroidSpawnConfigurationGenerator.Generate(1);
      tutorialConfiguration.FighterEnemySpawn = fighterEnemyConfigurationGenerator.Generate(1);
      tutorialConfiguration.CapitalEnemySpawn = capitalEnemyConfigurationGenerator.Generate(1);
      tutorialConfiguration.OffScreenIndicator = GenerateOffScreenIndicatorConfiguration();
      tutorialConfiguration.EnvironmentVisualFx = GenerateEnvironmentVisualFxConfiguration(location);
      tutorialConfiguration.SoundFx = GenerateSoundFxConfiguration();
      tutorialConfiguration.Music = GenerateMusicSystemConfiguration();
      tutorialConfiguration.SurviveTimeGoal = surviveTimeGoalConfigurationGenerator.Generate(1);
      tutorialConfiguration.TutorialGoal = tutorialGoalConfigurationGenerator.Generate(1);

      // Asteroids start only after a delay of 25 and drift at a low, narrow speed range.
      tutorialConfiguration.AsteroidSpawn.delay = 25;
      tutorialConfiguration.AsteroidSpawn.minLinearSpeed = 0.025f;
      tutorialConfiguration.AsteroidSpawn.maxLinearSpeed = 0.030f;

      // Fighters come one at a time every 7. The NEVER interval and the zero increase keep the
      // amount from ever growing.
      tutorialConfiguration.FighterEnemySpawn.delay = 25;
      tutorialConfiguration.FighterEnemySpawn.frequency = 7;
      tutorialConfiguration.FighterEnemySpawn.amount = 1;
      tutorialConfiguration.FighterEnemySpawn.amountIncreaseFrequency = NEVER;
      tutorialConfiguration.FighterEnemySpawn.amountIncrease = 0;
      // Lowers the medium fighter's attack and escape velocities so that tutorial enemies are
      // easier to follow.
      tutorialConfiguration.FighterEnemySpawn.mediumShip.aiConfiguration.attackLinearVelocity = 0.65f;
      tutorialConfiguration.FighterEnemySpawn.mediumShip.aiConfiguration.escapeLinearVelocity = 0.75f;

      // Replaces the generated goal time, which would be 20 + 1 * 10 = 30, with 45.
      tutorialConfiguration.SurviveTimeGoal.timeToSurvive = 45;

      return tutorialConfiguration;
    }

    /// <summary>
    /// Uses the shared sections unchanged and adds a destroy-target goal scaled by the same
    /// difficulty.
    /// </summary>
    public DestroyTargetGameModeConfiguration GenerateDestroyTargetConfiguration(int difficulty, MissionLocation location)
    {
      return new DestroyTargetGameModeConfiguration {
        AsteroidSpawn = asteroidSpawnConfigurationGenerator.Generate(difficulty),
        FighterEnemySpawn = fighterEnemyConfigurationGenerator.Generate(difficulty),
        CapitalEnemySpawn = capitalEnemyConfigurationGenerator.Generate(difficulty),
        OffScreenIndicator = GenerateOffScreenIndicatorConfiguration(),
        EnvironmentVisualFx = GenerateEnvironmentVisualFxConfiguration(location),
        SoundFx = GenerateSoundFxConfiguration(),
        Music = GenerateMusicSystemConfiguration(),
        DestroyTargetGoal = destroyTargetConfigurationGenerator.Generate(difficulty)
      };
    }

    /// <summary>
    /// Builds the shared sections and then makes asteroids, the resource source here, denser and
    /// faster. Capital ships become rarer.
    /// </summary>
    public GatherResourceGameModeConfiguration GenerateGatherResourceConfiguration(int difficulty, MissionLocation location)
    {
      GatherResourceGameModeConfiguration configuration = new GatherResourceGameModeConfiguration {
        AsteroidSpawn = asteroidSpawnConfigurationGenerator.Generate(difficulty),
        FighterEnemySpawn = fighterEnemyConfigurationGenerator.Generate(difficulty),
        CapitalEnemySpawn = capitalEnemyConfigurationGenerator.Generate(difficulty),
        OffScreenIndicator = GenerateOffScreenIndicatorConfiguration(),
        EnvironmentVisualFx = GenerateEnvironmentVisualFxConfiguration(location),
        SoundFx = GenerateSoundFxConfiguration(),
        Music = GenerateMusicSystemConfiguration(),
        GatherResource = gatherResourceConfigurationGenerator.Generate(difficulty)
      };

      // Scales the asteroid frequency value to 65%, so for example 10 becomes 6.5.
      configuration.AsteroidSpawn.frequency *= 0.65f;
      // Multiplies the asteroid amount by 1.5 below difficulty 9 and by 2 from difficulty 9 to 12.
      configuration.AsteroidSpawn.amountMultiplier *= difficulty < 9 ? 1.5f : 2f;
      // Scales both speed bounds by 1 + 0.05 * difficulty. At difficulty 4 that is 1.2, so 0.5
      // becomes 0.6; at difficulty 12 it is 1.6.
      configuration.AsteroidSpawn.minLinearSpeed *= 1 + (difficulty * 0.05f);
      configuration.AsteroidSpawn.maxLinearSpeed *= 1 + (difficulty * 0.05f);
      // Halves both loot drop chances but never lets them fall below 1, so 10 becomes 5 and 1
      // stays 1.
      configuration.AsteroidSpawn.easyLootDropChance = Mathf.Max(configuration.AsteroidSpawn.easyLootDropChance / 2, 1);
      configuration.AsteroidSpawn.hardLootDropChance = Mathf.Max(configuration.AsteroidSpawn.hardLootDropChance / 2, 1);

      // Adds one fighter per wave on top of the difficulty's amount.
      configuration.FighterEnemySpawn.amount++;
      // Multiplies the capital-ship delay by 2.5 and the frequency value by 3; for example, a
      // delay of 20 becomes 50.
      configuration.CapitalEnemySpawn.delay *= 2.5f;
      configuration.CapitalEnemySpawn.frequency *= 3f;

      return configuration;
    }

    /// <summary>
    /// Keeps difficulty scaling for the boss goal and the fighter amount. It then replaces the
    /// spawn timings with fixed values so the fight centres on the boss and escorts.
    /// </summary>
    public FightBossGameModeConfiguration GenerateFightBossConfiguration(int difficulty, MissionLocation location)
    {
      var fightBossConfiguration = new FightBossGameModeConfiguration();
      fightBossConfiguration.AsteroidSpawn = asteroidSpawnConfigurationGenerator.Generate(difficulty);
      fightBossConfiguration.FighterEnemySpawn = fighterEnemyConfigurationGenerator.Generate(difficulty);
      fightBossConfiguration.CapitalEnemySpawn = capitalEnemyConfigurationGenerator.Generate(difficulty);
      fightBossConfiguration.OffScreenIndicator = GenerateOffScreenIndicatorConfiguration();
      fightBossConfiguration.EnvironmentVisualFx = GenerateEnvironmentVisualFxConfiguration(location);
      fightBossConfiguration.SoundFx = GenerateSoundFxConfiguration();
      fightBossConfiguration.Music = GenerateMusicSystemConfiguration();
      fightBossConfiguration.FightBossGoal = fightBossConfigurationGenerator.Generate(difficulty);

      // Both asteroid timings are set to NEVER, which turns asteroids off for this mode.
      fightBossConfiguration.AsteroidSpawn.delay = NEVER;
      fightBossConfiguration.AsteroidSpawn.frequency = NEVER;
      // Fighters arrive quickly and often, and each wave gets one extra ship.
      fightBossConfiguration.FighterEnemySpawn.delay = 2.5f;
      fightBossConfiguration.FighterEnemySpawn.frequency = 5f;
      fightBossConfiguration.FighterEnemySpawn.amount++;
      // The capital-ship timings are fixed at 10 and 15 whatever the difficulty.
      fightBossConfiguration.CapitalEnemySpawn.delay = 10f;
      fightBossConfiguration.CapitalEnemySpawn.frequency = 15f;

      return fightBossConfiguration;
    }
    
    /// <summary>
    /// Adds a score section and an empty leaderboard goal to the shared sections. MissionGenerator
    /// always calls this with difficulty 9.
    /// </summary>
    public LeaderboardGameModeConfiguration GenerateLeaderboardConfiguration(int difficulty, MissionLocation location)
    {
      return new LeaderboardGameModeConfiguration {
        AsteroidSpawn = asteroidSpawnConfigurationGenerator.Generate(difficulty),
        FighterEnemySpawn = fighterEnemyConfigurationGenerator.Generate(difficulty),
        CapitalEnemySpawn = capitalEnemyConfigurationGenerator.Generate(difficulty),
        OffScreenIndicator = GenerateOffScreenIndicatorConfiguration(),
        EnvironmentVisualFx = GenerateEnvironmentVisualFxConfiguration(location),
        SoundFx = GenerateSoundFxConfiguration(),
        Music = GenerateMusicSystemConfiguration(),
        Score = GenerateScoreConfiguration(),
        LeaderboardGoal = GenerateLeaderboardGoalConfiguration()
      };
    }

    /// <summary>
    /// Every mode shares the UI repository's target marker prefab.
    /// </summary>
    private OffScreenIndicatorSystemConfiguration GenerateOffScreenIndicatorConfiguration()
    {
      return new OffScreenIndicatorSystemConfiguration {
        targetMarker = this.uiPrefabRepository.targetMarker
      };
    }

    /// <summary>
    /// Starts from the Omnia Red skycube, so any location that no case below matches still gets
    /// that skycube.
    /// </summary>
    private EnvironmentVisualFxSystemConfiguration GenerateEnvironmentVisualFxConfiguration(MissionLocation location)
    {
      Skycube skycube = entityPrefabRepository.environment.omniaRedSystem;
      switch (location)
      {
      case MissionLocation.AdamanBlueQuadrant:
        skycube = entityPrefabRepository.environment.adamanBlueQuadrant;
        break;
      case MissionLocation.HopaGreen:
        skycube = entityPrefabRepository.environment.hopaGreen;
        break;
      case MissionLocation.KhanoDarkness:
        skycube = entityPrefabRepository.environment.khanoDarkness;
        break;
      case MissionLocation.OmniaRedSystem:
        skycube = entityPrefabRepository.environment.omniaRedSystem;
        break;
      }

      // Space dust is the only extra environment object, whatever the location.
      return new EnvironmentVisualFxSystemConfiguration()
      {
        skycube = skycube,
        other = new GameObject[] {
          entityPrefabRepository.environment.spaceDust
        }
      };
    }

    /// <summary>
    /// All modes play effects through the one injected audio source.
    /// </summary>
    private SoundFxSystemConfiguration GenerateSoundFxConfiguration()
    {
      return new SoundFxSystemConfiguration {
        fxAudioSource = fxAudioSource
      };
    }

    /// <summary>
    /// Every mode gets the same three clips on the shared music source.
    /// </summary>
    private MusicSystemConfiguration GenerateMusicSystemConfiguration()
    {
      return new MusicSystemConfiguration
      {
        musicAudioSource = musicAudioSource,
        audioClips = new List<AudioClip> { 
          audioPrefabRepository.desertMayhem, 
          audioPrefabRepository.restrictedZoneLooping, 
          audioPrefabRepository.sectorOffLimitsLooping
        }
      };
    }

    /// <summary>
    /// Fixed points per asteroid, fighter and corvette, plus 2 for each second survived; difficulty
    /// does not change them.
    /// </summary>
    private ScoreSystemConfiguration GenerateScoreConfiguration()
    {
      return new ScoreSystemConfiguration {
        asteroidScore = 5,
        fighterScore = 15,
        corvetteScore = 25,
        scorePerSecondSurvived = 2
      };
    }

    /// <summary>
    /// The leaderboard goal needs no settings, so its configuration is left at defaults.
    /// </summary>
    private LeaderboardGoalSystemConfiguration GenerateLeaderboardGoalConfiguration()
    {
      return new LeaderboardGoalSystemConfiguration {
      };
    }
  }
}
