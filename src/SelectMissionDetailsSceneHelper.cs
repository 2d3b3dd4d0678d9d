/*
 * In Awake, shows the scene's mission details for a 500-credit survive-time mission with default
 * settings at the inspector difficulty.
 */
using PeldaNor;
using UnityEngine;

public class SelectMissionDetailsSceneHelper : MonoBehaviour
{
    [Header("Configuration")]
    [SerializeField] private int difficulty;

    private void Awake()
    {
        Mission mission =
            new Mission(MissionReward.Credits(500), difficulty, new SurviveTimeGameMode(new SurviveTimeGameModeConfiguration()));
        FindObjectOfType<SelectMissionDetails>().Show(mission);
    }
}
