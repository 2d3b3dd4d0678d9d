/*
 * Holds a mission's credit reward, its difficulty and the game mode that runs it, set once in the
 * constructor and only read afterwards.
 */
using System;

namespace PeldaNor
{
  public class Mission
  {
    private readonly MissionReward reward;
    private readonly int difficulty;
    private readonly IGameMode gameMode;

    public Mission(MissionReward reward, int difficulty, IGameMode gameMode)
    {
      // The difficulty must be at least 1; MissionGenerator clamps values before they reach this
      // check.
      if (difficulty < 1)
      {
        throw new ArgumentException("Difficulty must be equal or greater than 1");
      }
      this.reward = reward;
      this.difficulty = difficulty;
      this.gameMode = gameMode;
    }
    
    public MissionReward GetReward()
    {
      return reward;
    }

    public int GetDifficulty()
    {
      return difficulty;
    }

    public IGameMode GetGameMode()
    {
      return gameMode;
    }
  }
}
