/*
 * Boots a mission scene. It creates the shared World and takes the session's current mission, or
 * builds a default one from the inspector settings. It adds the player for combat modes, starts
 * the World with the mission's game mode and increments the missions-played count. The inspector
 * fields matter only when the session has no mission or forceGameMode is on, so the scene also
 * runs when no mission was chosen beforehand. The World is updated every frame and destroyed and
 * cleared from Context when this object goes away.
 */
using UnityEngine;

namespace PeldaNor {
  public class MissionLoader : MonoBehaviour {
    [Header("Configuration")]
    [SerializeField]
    private MissionGameMode missionGameMode;
    [SerializeField]
    private int missionDifficulty = 1;
    [SerializeField]
    private MissionLocation missionLocation;
    [SerializeField]
    private bool forceGameMode;

    private void Awake() {
      Context.World = new World(Context.SystemEventBus);
    }

    private void Start() {
      // GetMission also stores a generated mission on the session, so later code reading the
      // current mission sees the same one.
      Mission mission = GetMission();
      AddPlayer(mission);
      Context.World.Start(mission.GetGameMode());
      Context.PlayerService.Session().IncrementMissionsPlayed();
    }

    private void Update() {
      Context.World.Update();
    }

    private void OnDestroy() {
      Context.World.Destroy();
      Context.World = null;
    }

    private Mission GetMission() {
      PlayerSession session = Context.PlayerService.Session();
      Mission mission = session.GetCurrentMission();
      // forceGameMode replaces even an existing session mission with the generated default.
      if (forceGameMode || mission == null) {
        mission = CreateDefaultMission();
        session.SetCurrentMission(mission);
      }
      return mission;
    }

    private void AddPlayer(Mission mission) {
      // Only modes whose configuration is a CombatGameModeConfiguration get a player; any other
      // mode starts without one.
      if (mission.GetGameMode().Configuration is CombatGameModeConfiguration configuration) {
        Context.MissionService.AddPlayer(Context.PlayerService.Session().GetPlayerProgression(), configuration);
      }
    }

    /// <summary>
    /// Each of the six MissionGameMode values has a case. Any other stored value returns null.
    /// </summary>
    private Mission CreateDefaultMission() {
      Mission mission = null;
      switch (missionGameMode) {
        case MissionGameMode.Tutorial: {
            mission = CreateDefaultTutorialMission();
            break;
          }
        case MissionGameMode.SurviveTime: {
            mission = CreateDefaultSurviveTimeMission();
            break;
          }
        case MissionGameMode.DestroyTarget: {
            mission = CreateDefaultDestroyTargetMission();
            break;
          }
        case MissionGameMode.GatherResource: {
            mission = CreateDefaultGatherResourceMission();
            break;
          }
        case MissionGameMode.Leaderboard: {
            mission = CreateDefaultLeaderboardMission();
            break;
          }
        case MissionGameMode.FightBoss: {
            mission = CreateDefaultFightBossMission();
            break;
          }
      }
      return mission;
    }

    /// <summary>
    /// Tutorial and leaderboard generators take only the location. The other four also take
    /// missionDifficulty, which defaults to 1.
    /// </summary>
    private Mission CreateDefaultTutorialMission() {
      return Context.MissionService.Generator().GenerateTutorialMission(missionLocation);
    }

    private Mission CreateDefaultSurviveTimeMission() {
      return Context.MissionService.Generator().GenerateSurviveTimeMission(missionDifficulty, missionLocation);
    }

    private Mission CreateDefaultDestroyTargetMission() {
      return Context.MissionService.Generator().GenerateDestroyTargetMission(missionDifficulty, missionLocation);
    }

    private Mission CreateDefaultGatherResourceMission() {
      return Context.MissionService.Generator().GenerateGatherResourceMission(missionDifficulty, missionLocation);
    }

    private Mission CreateDefaultLeaderboardMission() {
      return Context.MissionService.Generator().GenerateLeaderboardMission(missionLocation);
    }

    private Mission CreateDefaultFightBossMission() {
      return Context.MissionService.Generator().GenerateFightBossMission(missionDifficulty, missionLocation);
    }

    /// <summary>
    /// Unity serializes this enum as its integer, so reordering members would change which mode
    /// existing scenes select.
    /// </summary>
    private enum MissionGameMode {
      Tutorial,
      SurviveTime,
      DestroyTarget,
      GatherResource,
      FightBoss,
      Leaderboard
    };
  }
}
