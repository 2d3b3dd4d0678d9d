/*
 * Pairs one player's progression with the shared mission list and answers lock queries. It does
 * this by comparing a mission's position in that list with Combat.LastMissionUnlocked.
 */
namespace PeldaNor
{

  public class PlayerMissions
  {
    private readonly PlayerProgression playerProgression;
    private readonly System.Collections.Generic.List<Mission> missions;

    public PlayerMissions(PlayerProgression playerProgression, System.Collections.Generic.List<Mission> missions)
    {
      this.playerProgression = playerProgression;
      this.missions = missions;
    }

    /// <summary>
    /// With LastMissionUnlocked at 3, indices 0 to 3 are open and 4 onward are locked. A mission
    /// that is not in the list gets -1 and counts as unlocked.
    /// </summary>
    public bool IsLocked(Mission mission)
    {
      return missions.IndexOf(mission) > playerProgression.Combat.LastMissionUnlocked;
    }

    public bool IsLastMissionUnlocked(Mission mission)
    {
      return missions.IndexOf(mission) == playerProgression.Combat.LastMissionUnlocked;
    }

    /******************* GETTERS ****************/

    public PlayerProgression PlayerProgression
    {
      get {
        return playerProgression;
      }
    }

    public System.Collections.Generic.List<Mission> Missions
    {
      get {
        return missions;
      }
    }
  }
}
