/*
 * Feeds the scene's leaderboard dialog a generated list of scores and highlights one entry by its
 * player name. The dialog's refresh request regenerates the same list, and the handler is
 * unsubscribed on destroy.
 */
using System.Collections.Generic;
using PeldaNor;
using UnityEngine;

public class LeaderboardDialogSceneHelper : MonoBehaviour
{
    private const string PLAYER_NAME_PREFIX = "Player_";

    [Header("Configuration")]
    [SerializeField] private bool showPlayButton = true;
    [SerializeField] private int playerEntryIndex;
    [SerializeField] private int entries;
    
    private LeaderboardDialog leaderboardDialog = null;
    
    private void Start()
    {
        leaderboardDialog = FindObjectOfType<LeaderboardDialog>();
        leaderboardDialog.onRefreshSelected += OnRefreshSelected;
        // The highlighted name is built the same way as the entry names, so playerEntryIndex 2
        // matches Player_2, the third entry.
        leaderboardDialog.Show(GetScores(), showPlayButton, PLAYER_NAME_PREFIX + playerEntryIndex);            
    }

    private void OnDestroy()
    {
        leaderboardDialog.onRefreshSelected -= OnRefreshSelected;
    }

    private List<RankedScore> GetScores()
    {
        List<RankedScore> scores = new List<RankedScore>();
        for (int i = 0; i < entries; i++)
        {
            // Score equals rank, so rank 1 holds the lowest score, 1.
            scores.Add(new RankedScore
            {
                rank = i + 1,
                playerName = PLAYER_NAME_PREFIX + i,
                missionDate = GameUtils.CurrentTimeMillis(),
                score = (i + 1)
            });
        }
        return scores;
    }

    private void OnRefreshSelected()
    {
        leaderboardDialog.UpdateScores(GetScores(), PLAYER_NAME_PREFIX + playerEntryIndex);
    }
}
