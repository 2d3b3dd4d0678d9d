/*
 * Populates the scene's SelectMissionDialog with a fixed list of eleven missions and a fresh
 * progression. The last unlocked combat mission comes from the Inspector. Difficulty rises from 1
 * to 4 across survive-time, destroy-target and fight-boss goals, which are built by three small
 * factory methods.
 */
using System.Collections.Generic;
using PeldaNor;
using UnityEngine;

public class SelectMissionDialogSceneHelper : MonoBehaviour
{
    [Header("Configuration")]
    [SerializeField]
    private int lastMissionUnlocked;

    private void Start()
    {
        SelectMissionDialog dialog = FindObjectOfType<SelectMissionDialog>();
        // A new progression where only the combat LastMissionUnlocked value is set from the
        // Inspector field.
        PlayerProgression progression = new PlayerProgression();
        progression.Combat.LastMissionUnlocked = lastMissionUnlocked;

        // The list order is the order handed to PlayerMissions. For example, the 60-second survive
        // mission at difficulty 2 is the third entry, at index 2.
        List<Mission> missions = new List<Mission>();
        missions.Add(new Mission(MissionReward.Credits(150), 1, GetSurviveTimeGameMode(45f)));
        missions.Add(new Mission(MissionReward.Credits(150), 1, GetDestroyTargetGameMode(3)));
        missions.Add(new Mission(MissionReward.Credits(250), 2, GetSurviveTimeGameMode(60f)));
        missions.Add(new Mission(MissionReward.Credits(250), 2, GetDestroyTargetGameMode(4)));
        missions.Add(new Mission(MissionReward.Credits(450), 2, GetFightBossGameMode()));
        missions.Add(new Mission(MissionReward.Credits(350), 3, GetSurviveTimeGameMode(90f)));
        missions.Add(new Mission(MissionReward.Credits(350), 3, GetDestroyTargetGameMode(6)));
        missions.Add(new Mission(MissionReward.Credits(450), 3, GetFightBossGameMode()));
        missions.Add(new Mission(MissionReward.Credits(450), 4, GetSurviveTimeGameMode(105f)));
        missions.Add(new Mission(MissionReward.Credits(450), 4, GetDestroyTargetGameMode(7)));
        missions.Add(new Mission(MissionReward.Credits(450), 4, GetFightBossGameMode()));
        dialog.Show(new PlayerMissions(progression, missions));
    }

    /// <summary>
    /// Returns a survive-time configuration whose only set goal value is timeToSurvive. The
    /// argument is passed through unchanged, so 45f stays 45.
    /// </summary>
    private IGameModeConfiguration GetSurviveTimeGameMode(float time)
    {
        return new SurviveTimeGameModeConfiguration
        {
            SurviveTimeGoal = new SurviveTimeGoalConfiguration
            {
                timeToSurvive = time
            }
        };
    }

    /// <summary>
    /// Returns a destroy-target configuration that sets only targetsToDestroy. For example, 3 gives
    /// a three-target goal.
    /// </summary>
    private IGameModeConfiguration GetDestroyTargetGameMode(int targets)
    {
        return new DestroyTargetGameModeConfiguration
        {
            DestroyTargetGoal = new DestroyTargetGoalConfiguration
            {
                targetsToDestroy = targets
            }
        };
    }

    /// <summary>
    /// Boss missions use a default FightBossGameModeConfiguration with no values set here.
    /// </summary>
    private IGameModeConfiguration GetFightBossGameMode()
    {
        return new FightBossGameModeConfiguration();
    }
}
