/*
 * On start, feeds the scene's mission statistics panel a fixed reward of 500, fixed kill counts
 * and play time, a current score of 25 and the two Inspector values, so the panel's layout can be
 * checked with known numbers.
 */
using PeldaNor;
using UnityEngine;

/// <summary>
/// Scene helper to test Mission statistics.
/// </summary>
public class MissionStatisticsSceneHelper : MonoBehaviour
{
#region INSPECTOR

    /// <summary>
    /// Both values go to UpdateValues unchanged as its last two arguments.
    /// </summary>
    [Header("Configuration")] [SerializeField]
    private int rewardBooster;
    [SerializeField] private int creditsPickedUp;

#endregion

#region UNITY

    private void Start()
    {
        var reward = new MissionReward(500);
        var playerStatistics = new PlayerStatisticsUpdatedEventData
                               {
                                   asteroidsDestroyed = 20,
                                   fightersDestroyed = 10,
                                   capitalShipsDestroyed = 5,
                                   timePlayed = 50.75f
                               };
        var leaderboard = new GoalLeaderboardUpdatedEventData();
        leaderboard.currentScore = 25;

        var panel = FindObjectOfType<MissionStatisticsPanel>();
        panel.UpdateValues(reward, playerStatistics, leaderboard, rewardBooster, creditsPickedUp);
    }

#endregion
}
