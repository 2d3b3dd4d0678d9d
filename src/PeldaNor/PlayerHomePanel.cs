/*
 * Wires the hangar buttons to four dialogs that Awake creates once under the parent canvas,
 * hidden, subscribing to their events. Choosing a mission, or playing from the leaderboard, hands
 * the mission to PlayerService and then loads the combat scene. GetScoresAroundMe both returns a
 * list that is shown right away and takes OnScoresLoaded as a callback, so the leaderboard dialog
 * can be filled more than once; the player's alias is passed with every fill. Opening ship
 * statistics pauses the hangar camera until the dialog's exit event resumes it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace PeldaNor {
    /// <summary>
    /// Hangar screen: opens the mission list, the ship's statistics, the leaderboard and the
    /// premium shop.
    /// </summary>
    public class PlayerHomePanel : MonoBehaviour {

        [Header("Component")]
        [SerializeField]
        Button selectMissionButton = default;

        [SerializeField]
        Button shipStatisticsButton = default;

        [SerializeField]
        Button leaderboardButton = default;

        [SerializeField]
        Button premiumShopButton = default;

        [SerializeField]
        PlayerHomeCamera playerHomeCamera = default;

        /// <summary>
        /// Created once in Awake and reused; each button shows the same instance again.
        /// </summary>
        SelectMissionDialog instancedSelectMissionDialog;
        ShipStatisticsDialog instancedShipStatisticsDialog;
        LeaderboardDialog instancedLeaderboardDialog;
        PremiumShopDialog instancedPremiumShopDialog;

        void Awake() {
            selectMissionButton.onClick.AddListener(OnSelectMissionButtonClicked);
            shipStatisticsButton.onClick.AddListener(OnShipStatisticsButtonClicked);
            leaderboardButton.onClick.AddListener(OnLeaderboardButtonClicked);
            premiumShopButton.onClick.AddListener(OnPremiumShopButtonClicked);

            // Awake needs a Canvas ancestor: without one GetComponentInParent returns null and
            // reading transform throws.
            Transform canvas = GetComponentInParent<Canvas>().transform;
            instancedSelectMissionDialog = Instantiate(Context.UiPrefabRepository.selectMissionDialog, canvas, false);
            instancedSelectMissionDialog.onMissionSelected += OnMissionSelected;
            // Dialogs are instantiated active, then deactivated, so each starts hidden until its
            // button opens it.
            instancedSelectMissionDialog.gameObject.SetActive(false);

            instancedShipStatisticsDialog = Instantiate(Context.UiPrefabRepository.shipStatisticsDialog, canvas, false);
            instancedShipStatisticsDialog.onExitSelected += OnShipStatisticsExitSelected;
            instancedShipStatisticsDialog.gameObject.SetActive(false);

            instancedLeaderboardDialog = Instantiate(Context.UiPrefabRepository.leaderboardDialog, canvas, false);
            // Refresh reloads the scores; play starts a generated leaderboard mission.
            instancedLeaderboardDialog.onRefreshSelected += OnLeaderboardRefreshSelected;
            instancedLeaderboardDialog.onPlaySelected += OnLeaderboardPlaySelected;
            instancedLeaderboardDialog.gameObject.SetActive(false);

            instancedPremiumShopDialog = Instantiate(Context.UiPrefabRepository.premiumShopDialog, canvas, false);
            instancedPremiumShopDialog.gameObject.SetActive(false);
        }

        void OnSelectMissionButtonClicked() {
            // The offered missions depend on the session's progression, read at click time so
            // recent progress counts.
            instancedSelectMissionDialog.Show(Context.MissionService.GetAvailableMissions(Context.PlayerService.Session().GetPlayerProgression()));
        }

        void OnMissionSelected(Mission mission) {
            Context.PlayerService.StartMission(mission);
            Context.SceneLoader.LoadCombatMissionScene();
        }

        void OnShipStatisticsButtonClicked() {
            // The hangar camera holds still at its starting view while the statistics are open.
            playerHomeCamera.Stop();
            playerHomeCamera.Reset();
            instancedShipStatisticsDialog.gameObject.SetActive(true);
            // Refresh runs on every opening, after activation, so the figures are reloaded each
            // time.
            instancedShipStatisticsDialog.Refresh();
        }

        void OnShipStatisticsExitSelected() {
            // Resumes the camera stopped in OnShipStatisticsButtonClicked.
            playerHomeCamera.Continue();
        }

        void OnLeaderboardButtonClicked() {
            instancedLeaderboardDialog.Show(Context.ScoreService.GetScoresAroundMe(OnScoresLoaded), true, GetPlayerName());
        }

        void OnLeaderboardRefreshSelected() {
            // The returned list goes through the same handler as the callback, so both end in
            // UpdateScores.
            OnScoresLoaded(Context.ScoreService.GetScoresAroundMe(OnScoresLoaded));
        }

        /// <summary>
        /// The name is re-read on each update, so a user registered since opening is matched.
        /// </summary>
        void OnScoresLoaded(List<RankedScore> scores) {
            instancedLeaderboardDialog.UpdateScores(scores, GetPlayerName());
        }

        /// <summary>
        /// The leaderboard names players by their alias; without a registered user no row is the
        /// player's.
        /// </summary>
        string GetPlayerName() {
            User user = Context.UserService.GetUser();
            return user != null ? user.alias : null;
        }

        void OnLeaderboardPlaySelected() {
            // A leaderboard mission is generated at a random location on each play, bypassing the
            // mission list.
            Context.PlayerService.StartMission(Context.MissionService.Generator().GenerateLeaderboardMission(MissionService.GetRandomMissionLocation()));
            Context.SceneLoader.LoadCombatMissionScene();
        }

        void OnPremiumShopButtonClicked() {
            instancedPremiumShopDialog.Show();
        }
    }
}
