/*
 * On start, fills the scene's mission statistics panel with a fixed reward of 500, fixed
 * destruction counts, 50.75 time played and a current score of 25, plus the booster and credits
 * set in the inspector.
 */
using PeldaNor;
using UnityEngine;

public class MissionStatisticsSceneHelper : MonoBehaviour
{
    [Header("Configuration")]
    [SerializeField] private int rewardBooster;
    [SerializeField] private int creditsPickedUp;
    
    private void Start()
    {
        MissionReward missionReward = new MissionReward(500);
        PlayerStatisticsUpdatedEventData playerStatisticsUpdatedEventData =
            new PlayerStatisticsUpdatedEventData
            {
                asteroidsDestroyed = 20,
                fightersDestroyed = 10,
                capitalShipsDestroyed = 5,
                timePlayed = 50.75f
            };
        GoalLeaderboardUpdatedEventData goalLeaderboardUpdatedEventData =
            new GoalLeaderboardUpdatedEventData
            {
                currentScore = 25
            };
        // The booster goes before credits picked up, matching the inspector fields above.
        FindObjectOfType<MissionStatisticsPanel>().UpdateValues(missionReward,
            playerStatisticsUpdatedEventData, goalLeaderboardUpdatedEventData, rewardBooster, creditsPickedUp);
    }
}
