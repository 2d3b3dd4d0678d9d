/*
 * In Awake, fills the scene's SelectMissionDetails with a 500-credit survive-time mission whose
 * difficulty comes from the Inspector.
 */
using PeldaNor;
using UnityEngine;

public class SelectMissionDetailsSceneHelper : MonoBehaviour
{
    [Header("Configuration")]
    [SerializeField]
    private int difficulty;

    private void Awake()
    {
        Mission mission = new Mission(
            reward: MissionReward.Credits(500),
            difficulty: difficulty,
            gameMode: new SurviveTimeGameModeConfiguration()
        );

        FindObjectOfType<SelectMissionDetails>().Show(mission);
    }
}
