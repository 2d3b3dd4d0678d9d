/*
 * Shows the scene's mission selection dialog with eleven missions and a progression whose last
 * unlocked combat mission comes from the inspector. Difficulty 1 has a survive and a destroy
 * mission, and difficulties 2 to 4 add a boss fight, with goals and rewards rising. Three helpers
 * build the game modes, each setting at most one goal value and leaving the rest of the
 * configuration at its defaults.
 */
using System.Collections.Generic;
using PeldaNor;
using UnityEngine;

public class SelectMissionDialogSceneHelper : MonoBehaviour
{
    [Header("Configuration")]
    [SerializeField] private int lastMissionUnlocked = 0;
    
    private void Start()
    {
        // The nested initializer Combat = { ... } writes into the Combat instance that
        // PlayerProgression already holds instead of assigning a new one, so that instance must
        // exist after construction.
        PlayerMissions playerMissions = new PlayerMissions(new PlayerProgression
        {
            Combat =
            {
                LastMissionUnlocked = lastMissionUnlocked
            }
        }, new List<Mission>
        {
            new Mission(MissionReward.Credits(150), 1,
                GetSurviveTimeGameMode(45)),
            new Mission(MissionReward.Credits(150), 1,
                GetDestroyTargetGameMode(3)),
            new Mission(MissionReward.Credits(250), 2,
                GetSurviveTimeGameMode(60)),
            new Mission(MissionReward.Credits(250), 2,
                GetDestroyTargetGameMode(4)),
            new Mission(MissionReward.Credits(450), 2,
                GetFightBossGameMode()),
            new Mission(MissionReward.Credits(350), 3,
                GetSurviveTimeGameMode(90)),
            new Mission(MissionReward.Credits(350), 3,
                GetDestroyTargetGameMode(6)),
            new Mission(MissionReward.Credits(450), 3,
                GetFightBossGameMode()),
            new Mission(MissionReward.Credits(450), 4,
                GetSurviveTimeGameMode(105)),
            new Mission(MissionReward.Credits(450), 4,
                GetDestroyTargetGameMode(7)),
            new Mission(MissionReward.Credits(450), 4,
                GetFightBossGameMode())
        });
        FindObjectOfType<SelectMissionDialog>().Show(playerMissions);
    }
    
    private SurviveTimeGameMode GetSurviveTimeGameMode(float time)
    {
        return new SurviveTimeGameMode(new SurviveTimeGameModeConfiguration
        {
            SurviveTimeGoal = new SurviveTimeGoalSystemConfiguration()
            {
                timeToSurvive = time,
            },
        });
    }

    private DestroyTargetGameMode GetDestroyTargetGameMode(int targets)
    {
        // targets sets the destroy goal, which rises 3, 4, 6 and 7 across the difficulties.
        return new DestroyTargetGameMode(new DestroyTargetGameModeConfiguration()
        {
            DestroyTargetGoal = new DestroyTargetGoalSystemConfiguration
            {
                targetsToDestroy = targets
            }
        });
    }

    private FightBossGameMode GetFightBossGameMode()
    {
        // Boss missions are all built the same way, with their configuration left entirely at
        // defaults.
        return new FightBossGameMode(new FightBossGameModeConfiguration());
    }
}
