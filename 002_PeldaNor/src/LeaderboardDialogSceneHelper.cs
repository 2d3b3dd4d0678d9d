/*
 * Shows the scene's leaderboard dialog with generated scores, naming one entry as the player's,
 * and regenerates the list whenever the dialog asks for a refresh. The dialog found in Start is
 * reused to update the scores and, on destroy, to unsubscribe.
 */
using System.Collections.Generic;
using PeldaNor;
using UnityEngine;

/// <summary>
/// Scene helper to test the leaderboard dialog.
/// </summary>
public class LeaderboardDialogSceneHelper : MonoBehaviour
{
#region CONSTANTS

    private const string PLAYER_NAME_PREFIX = "Player_";

#endregion

#region INSPECTOR

    /// <summary>
    /// For example, 3 highlights "Player_3", which exists in the list only if entries is above 3.
    /// </summary>
    [Header("Configuration")] [SerializeField]
    private int playerEntryIndex;
    [SerializeField] private int entries;
    [SerializeField] private bool showPlayButton = true;

#endregion

#region FIELDS

    private LeaderboardDialog leaderboardDialog;

#endregion

#region UNITY

    private void Start()
    {
        leaderboardDialog = FindObjectOfType<LeaderboardDialog>();
        leaderboardDialog.onRefreshSelected += OnRefreshSelected;
        leaderboardDialog.Show(GetScores(), showPlayButton, PLAYER_NAME_PREFIX + playerEntryIndex);
    }

    private void OnDestroy()
    {
        leaderboardDialog.onRefreshSelected -= OnRefreshSelected;
    }

#endregion

#region PRIVATE_METHODS

    /// <summary>
    /// Builds one row per entry where row i has rank and score i + 1 and the name Player_i, all
    /// stamped with the current time; zero or negative entries gives an empty list.
    /// </summary>
    private List<RankedScore> GetScores()
    {
        var list = new List<RankedScore>();
        for (var i = 0; i < entries; ++i)
        {
            list.Add(new RankedScore
                     {
                         rank = i + 1,
                         playerName = PLAYER_NAME_PREFIX + i,
                         missionDate = GameUtils.CurrentTimeMillis(),
                         score = i + 1
                     });
        }
        return list;
    }

    private void OnRefreshSelected()
    {
        leaderboardDialog.UpdateScores(GetScores(), PLAYER_NAME_PREFIX + playerEntryIndex);
    }

#endregion
}
