/*
 * Shows a ranked score list in a scroll view and reports the player's button choices through three
 * events. Show and UpdateScores rebuild the content panel from scratch: they add four text cells
 * per score, colour the player's rows and then scroll so the player's row is in view. Play and
 * Back raise their event and then hide the dialog. Refresh only raises its event and leaves the
 * dialog open, so UpdateScores can refill it in place.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

namespace PeldaNor
{
    public class LeaderboardDialog : MonoBehaviour
    {
        /// <summary>
        /// Each event starts with an empty handler, so raising it needs no null check even when
        /// nothing has subscribed.
        /// </summary>
        public event Action onRefreshSelected = () => { };
        public event Action onPlaySelected = () => { };
        public event Action onBackSelected = () => { };

        [Header("Component")]
        [SerializeField] private Button refreshButton;
        [SerializeField] private Button playButton;
        [SerializeField] private Button backButton;
        [SerializeField] private RectTransform contentPanel;
        [SerializeField] private ScrollRect scrollView;
        [Header("Configuration")]
        [SerializeField] private LeaderboardEntry leaderboardEntry;
        [SerializeField] private Color entryColor;
        [SerializeField] private Color playerEntryColor;


        void Awake()
        {
            this.refreshButton.onClick.AddListener(OnRefreshButtonClicked);
            this.playButton.onClick.AddListener(OnPlayButtonClicked);
            this.backButton.onClick.AddListener(OnBackButtonClicked);
        }

        public void Show(List<RankedScore> scores, bool showPlayButton, string playerName)
        {
            AnalyticsTracker.TrackEvent("LeaderboardDialog Show");

            playButton.gameObject.SetActive(showPlayButton);
            this.gameObject.SetActive(true);

            UpdateScores(scores, playerName);
		}

        public void UpdateScores(List<RankedScore> scores, string playerName)
        {
            FillLeaderboard(scores, playerName);
        }

        public void Hide()
        {
			AnalyticsTracker.TrackEvent("LeaderboardDialog Hide");
			gameObject.SetActive(false);
		}

        void FillLeaderboard(List<RankedScore> scores, string playerName)
        {
            int i = 0;
            // This stays 0 when no entry matches, so the view then snaps to the top row. When
            // several entries match, the last one wins.
            int playerEntryIndex = 0;
            GameUtils.ClearChildren(this.contentPanel.gameObject);

            foreach (RankedScore scoreEntry in scores)
            {
                // An exact, case-sensitive string comparison. An entry whose playerName is null
                // throws here.
                bool isPlayerScore = scoreEntry.playerName.Equals(playerName);
                AddScore(scoreEntry, isPlayerScore);
                if (isPlayerScore)
                {
                    playerEntryIndex = i;
                }
                i++;
            }
            SnapToEntry(playerEntryIndex, scores.Count);
        }

        //Position 0 is the top of the scroll view and position 1 is the bottom of the scroll view
        void SnapToEntry(int index, int total)
        {
            float elementsPerRow = 1;
            int row = (index / (int)elementsPerRow);
            int totalRows = (total / (int)elementsPerRow);

            // With one element per row, row equals index. For index 5 of 20 scores, snap is 0.25
            // and the position becomes 0.75. The last entry, index 19, gives 0.95 and so 0.05,
            // never quite 0.
            float snap = (1.0f / totalRows) * row;
            this.scrollView.verticalNormalizedPosition = 1 - Mathf.Min(snap, 1.0f);
        }

        void AddScore(RankedScore score, bool isPlayerScore) 
        {
            Color color = isPlayerScore ? this.playerEntryColor : this.entryColor;

            // Cells are added in rank, name, date, score order. Passing false keeps each prefab's
            // local layout under the content panel.
            Instantiate(leaderboardEntry, contentPanel.transform, false).SetValue(score.rank.ToString(), color);
            Instantiate(leaderboardEntry, contentPanel.transform, false).SetValue(score.playerName, color);
            Instantiate(leaderboardEntry, contentPanel.transform, false).SetValue(LocalizationUtils.FormatDate(GameUtils.ToDateTime(score.missionDate)), color);
            Instantiate(leaderboardEntry, contentPanel.transform, false).SetValue(score.score.ToString(), color);
        }

        void OnRefreshButtonClicked()
        {
            this.onRefreshSelected();
        }

        void OnPlayButtonClicked()
        {
            this.onPlaySelected();
			this.Hide();
        }

        void OnBackButtonClicked()
        {
            this.onBackSelected();
			this.Hide();
        }
    }
}
