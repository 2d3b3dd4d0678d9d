/*
 * In Awake, shows a difficulty 2, 500-credit survive-time mission in the scene's
 * SelectMissionEntry, at index 0 in the DEFAULT state.
 */
using PeldaNor;
using UnityEngine;

public class SelectMissionEntrySceneHelper : MonoBehaviour
{
    private void Awake()
    {
        Mission mission = new Mission(
            reward: MissionReward.Credits(500),
            difficulty: 2,
            gameMode: new SurviveTimeGameModeConfiguration()
        );

        FindObjectOfType<SelectMissionEntry>().SetMission(mission, 0, SelectMissionEntry.State.DEFAULT);
    }
}
