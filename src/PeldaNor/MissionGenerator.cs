/*
 * Turns a mission type, a difficulty and a location into a Mission. It asks
 * MissionConfigurationGenerator for that mode's configuration, wraps the result in the matching
 * game-mode object and attaches a credit reward. The scaled modes clamp their difficulty to 1
 * through 12 first. The tutorial and leaderboard modes fix their own difficulty and reward.
 */
using UnityEngine;

namespace PeldaNor
{
  public class MissionGenerator
  {
    public const int MIN_DIFFICULTY = 1;
    public const int MAX_DIFFICULTY = 12;

    private readonly MissionConfigurationGenerator configurationGenerator;

    public MissionGenerator(
      EntityPrefabRepository entityPrefabRepository, 
      UiPrefabRepository uiPrefabRepository, 
      AudioPrefabRepository audioPrefabRepository, 
      AudioSource fxAudioSource, 
      AudioSource musicAudioSource
    )
    {
      this.configurationGenerator = new MissionConfigurationGenerator(
        entityPrefabRepository, 
        uiPrefabRepository, 
        audioPrefabRepository, 
        fxAudioSource, 
        musicAudioSource);
    }

    /// <summary>
    /// Clamps into MIN_DIFFICULTY..MAX_DIFFICULTY, so 0 becomes 1, 15 becomes 12 and 7 stays 7.
    /// </summary>
    private int NormalizeDifficulty(int difficulty)
    {
      return Mathf.Min(Mathf.Max(MIN_DIFFICULTY, difficulty), MAX_DIFFICULTY);
    }

    /// <summary>
    /// The tutorial always pays 250 credits at difficulty 1, whatever the reward formula would
    /// give.
    /// </summary>
    public Mission GenerateTutorialMission(MissionLocation location)
    {
      var gameMode = new TutorialGameMode(configurationGenerator.GenerateTutorialGameModeConfiguration(location));
      return new Mission(
        MissionReward.Credits(250),
        difficulty: 1,
        gameMode: gameMode
      );
    }

    public Mission GenerateSurviveTimeMission(int difficulty, MissionLocation location)
    {
      // Clamping here keeps the Mission constructor's check from throwing on values below 1. It
      // also makes the configuration and the reward both use the same bounded value.
      difficulty = NormalizeDifficulty(difficulty);
      var gameMode = new SurviveTimeGameMode(configurationGenerator.GenerateSurviveTimeConfiguration(difficulty, location));
      return new Mission(
        GenerateReward(difficulty, gameMode),
        difficulty: difficulty,
        gameMode: gameMode
      );
    }

    public Mission GenerateDestroyTargetMission(int difficulty, MissionLocation location)
    {
      difficulty = NormalizeDifficulty(difficulty);
      var gameMode = new DestroyTargetGameMode(configurationGenerator.GenerateDestroyTargetConfiguration(difficulty, location));
      return new Mission(
        GenerateReward(difficulty, gameMode),
        difficulty: difficulty,
        gameMode: gameMode
      );
    }

    public Mission GenerateGatherResourceMission(int difficulty, MissionLocation location)
    {
      difficulty = NormalizeDifficulty(difficulty);
      var gameMode = new GatherResourceGameMode(configurationGenerator.GenerateGatherResourceConfiguration(difficulty, location));
      return new Mission(
        GenerateReward(difficulty, gameMode),
        difficulty: difficulty,
        gameMode: gameMode
      );
    }

    public Mission GenerateFightBossMission(int difficulty, MissionLocation location)
    {
      difficulty = NormalizeDifficulty(difficulty);
      var gameMode = new FightBossGameMode(configurationGenerator.GenerateFightBossConfiguration(difficulty, location));
      return new Mission(
        GenerateReward(difficulty, gameMode),
        difficulty: difficulty,
        gameMode: gameMode
      );
    }
    
    /// <summary>
    /// Leaderboard missions always run at difficulty 9 and pay no credits.
    /// </summary>
    public Mission GenerateLeaderboardMission(MissionLocation location)
    {
      int difficulty = 9;
      var gameMode = new LeaderboardGameMode(configurationGenerator.GenerateLeaderboardConfiguration(difficulty, location));
      return new Mission(
        MissionReward.None(),
        difficulty: difficulty,
        gameMode: gameMode
      );
    }

    /// <summary>
    /// Pays 150 + 100 per difficulty; difficulty 5 gives 650. Boss missions add 50 up to difficulty
    /// 3 and 100 above it, so a boss at difficulty 4 pays 550 + 100 = 650. The exact type
    /// comparison means a subclass of FightBossGameMode gets no bonus.
    /// </summary>
    private MissionReward GenerateReward(int difficulty, IGameMode gameMode)
    {
      int reward = 150 + (difficulty * 100);

      if (gameMode.GetType() == typeof(FightBossGameMode))
      {
        if (difficulty <= 3)
        {
          reward += 50;
        }
        else
        {
          reward += 100;
        }
      }
      return MissionReward.Credits(reward);
    }
  }
}
