/*
 * In Awake, fills the scene's mission entry with a 500-credit, difficulty-2 survive mission at
 * index 0 in the unlocked state.
 */
using PeldaNor;
using UnityEngine;

public class SelectMissionEntrySceneHelper : MonoBehaviour
{
    private void Awake()
    {
        Mission mission = new Mission(MissionReward.Credits(500), 2,
            new SurviveTimeGameMode(new SurviveTimeGameModeConfiguration()));
        FindObjectOfType<SelectMissionEntry>().SetMission(mission, 0, SelectMissionEntry.State.Unlocked);
    }
}
