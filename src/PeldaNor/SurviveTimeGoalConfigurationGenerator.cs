/*
 * Sets the survive time to 20 plus 10 per difficulty, so 1 gives 30 and 12 gives 140.
 */
namespace PeldaNor
{

  public class SurviveTimeGoalConfigurationGenerator
  {
    public SurviveTimeGoalSystemConfiguration Generate(int difficulty)
    {
      float time = 20 + (difficulty * 10);

      return new SurviveTimeGoalSystemConfiguration
      {
        timeToSurvive = time
      };
    }
  }
}
