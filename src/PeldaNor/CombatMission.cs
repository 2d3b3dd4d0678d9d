/*
 * Drives the end of a combat mission. It keeps the latest statistics and goal event payloads. On
 * whichever comes first of goal-achieved or player-dead, it computes the reward, settles the
 * mission through PlayerService and submits the score. After 2.5 seconds it shows the matching
 * dialog, optionally preceded by an interstitial ad. Both dialogs are created hidden in Awake, so
 * the coroutines only have to show them. Event subscriptions are added in Awake and removed in
 * OnDestroy.
 */
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

namespace PeldaNor
{
  public class CombatMission : MonoBehaviour
  {
    /// <summary>
    /// With these values, players whose last unlocked mission is above 12 get an ad after every
    /// mission. Everyone else gets one only when the missions-played count is even.
    /// </summary>
    private const int LAST_MISSION_WITH_REDUCED_ADS = 12;
    private const int ADS_FREQUENCY = 2;

    [Header("Component")]
    [SerializeField]
    private Canvas canvas;

    [SerializeField]
    private MissionCompletedDialog missionCompletedDialog;

    [SerializeField]
    private PlayerDeadDialog playerDeadDialog;

    private MissionCompletedDialog instancedMissionCompletedDialog;
    private PlayerDeadDialog instancedPlayerDeadDialog;

    /// <summary>
    /// Latest payloads from the system event bus. Any of them is still null if its event never
    /// fired, and it is passed on unchanged.
    /// </summary>
    private PlayerStatisticsUpdatedEventData lastStatisticsEventData;
    private GoalLeaderboardUpdatedEventData lastLeaderboardEventData;
    private GoalTargetDestroyedEventData lastTargetDestroyedEventData;
    private GoalResourceGatheredEventData lastResourceGatheredEventData;

    private void Awake() {
      Context.SystemEventBus.PlayerStatisticsUpdatedEvent.Subscribe(OnStatisticsUpdated);
      Context.SystemEventBus.GoalLeaderboardUpdatedEvent.Subscribe(OnGoalLeaderboardUpdated);
      Context.SystemEventBus.GoalTargetDestroyedEvent.Subscribe(OnGoalTargetDestroyedUpdated);
      Context.SystemEventBus.GoalResourceGatheredEvent.Subscribe(OnGoalResourceGatheredUpdated);
      Context.SystemEventBus.GoalAchievedEvent.Subscribe(OnGoalAchieved);
      Context.SystemEventBus.PlayerDeadEvent.Subscribe(OnPlayerDead);

      // Passing false for worldPositionStays keeps the prefab's own layout under the canvas. The
      // copies stay inactive until a coroutine shows them.
      instancedMissionCompletedDialog = Instantiate(missionCompletedDialog, canvas.transform, false);
      instancedMissionCompletedDialog.gameObject.SetActive(false);

      instancedPlayerDeadDialog = Instantiate(playerDeadDialog, canvas.transform, false);
      instancedPlayerDeadDialog.gameObject.SetActive(false);
    }

    /// <summary>
    /// Preloads a video only under the same rule that later gates ShowInterstitial. Ad manager
    /// exceptions are logged rather than rethrown, so the scene keeps running.
    /// </summary>
    private void Start() {
      if (ShowAdsThisMission()) {
        try {
          Context.AdManager.PreloadVideo();
        }
        catch (System.Exception exception) {
          Debug.LogError(exception);
        }
      }
    }

    private void OnDestroy() {
      Context.SystemEventBus.PlayerStatisticsUpdatedEvent.Unsubscribe(OnStatisticsUpdated);
      Context.SystemEventBus.GoalLeaderboardUpdatedEvent.Unsubscribe(OnGoalLeaderboardUpdated);
      Context.SystemEventBus.GoalTargetDestroyedEvent.Unsubscribe(OnGoalTargetDestroyedUpdated);
      Context.SystemEventBus.GoalResourceGatheredEvent.Unsubscribe(OnGoalResourceGatheredUpdated);
      Context.SystemEventBus.GoalAchievedEvent.Unsubscribe(OnGoalAchieved);
      Context.SystemEventBus.PlayerDeadEvent.Unsubscribe(OnPlayerDead);
    }

    /// <summary>
    /// Submits only after both statistics and leaderboard data have arrived. The score is the
    /// leaderboard's current score, and SaveScore receives null as its second argument.
    /// </summary>
    private void SubmitScore()
    {
      if (lastStatisticsEventData != null && lastLeaderboardEventData != null)
      {
        Context.ScoreService.SaveScore(new Score { score = lastLeaderboardEventData.currentScore }, null);
      }
    }

    /// <summary>
    /// Returns false when the session has no current mission. Otherwise it compares the exact
    /// runtime type, so a subclass of TutorialGameMode would not count as a tutorial.
    /// </summary>
    private bool IsTutorialMission() {
      bool result = false;
      if (Context.PlayerService.Session().GetCurrentMission() != null) {
        result = Context.PlayerService.Session().GetCurrentMission().GetGameMode().GetType() == typeof(TutorialGameMode);
      }
      return result;
    }

    private void ShowInterstitial() {
      if (ShowAdsThisMission())
      {
        try
        {
          Context.AdManager.ShowInterstitial();
        }
        catch (System.Exception exception)
        {
          Debug.LogError(exception);
        }
      }
    }

    /// <summary>
    /// Example: with last unlocked mission 5 and 3 missions played, 3 % 2 = 1, so no ad. With 4
    /// played the result is 0, so ads show. Above mission 12 the played count is ignored.
    /// </summary>
    private bool ShowAdsThisMission() {
      return Context.PlayerService.Session().GetPlayerProgression().Combat.LastMissionUnlocked > LAST_MISSION_WITH_REDUCED_ADS ||
        Context.PlayerService.Session().GetMissionsPlayed() % ADS_FREQUENCY == 0;
    }

    /// <summary>
    /// Doubles the reward while daily booster missions remain, and returns 1 once DailyMissionsLeft
    /// is zero or negative.
    /// </summary>
    private int GetRewardBooster() {
      if (Context.PlayerService.Session().GetPlayerProgression().Booster.DailyMissionsLeft <= 0) {
        return 1;
      } else {
        return 2;
      }
    }

    private void OnStatisticsUpdated(PlayerStatisticsUpdatedEventData eventData)
    {
      lastStatisticsEventData = eventData;
    }

    private void OnGoalLeaderboardUpdated(GoalLeaderboardUpdatedEventData eventData)
    {
      lastLeaderboardEventData = eventData;
    }

    private void OnGoalTargetDestroyedUpdated(GoalTargetDestroyedEventData eventData)
    {
      lastTargetDestroyedEventData = eventData;
    }

    private void OnGoalResourceGatheredUpdated(GoalResourceGatheredEventData eventData)
    {
      lastResourceGatheredEventData = eventData;
    }

    /// <summary>
    /// The reward, booster and tutorial flag are computed now, before CompleteCurrentMission
    /// changes progression. The coroutine only receives these values. The mission is settled once:
    /// a player death after the goal does not fail it.
    /// </summary>
    private void OnGoalAchieved(GoalAchievedEventData eventData) {
      Context.SystemEventBus.PlayerDeadEvent.Unsubscribe(OnPlayerDead);
      StartCoroutine(
        ShowMissionCompletedDialogCoroutine(
          Context.PlayerService.CalculateCompletedMissionReward(
            Context.PlayerService.Session().GetCurrentMission()
          ),
          GetRewardBooster(),
          IsTutorialMission()
        )
      );
      Context.PlayerService.CompleteCurrentMission(lastStatisticsEventData);
      SubmitScore();
    }

    /// <summary>
    /// As on success, the reward is calculated from the pre-failure state before FailCurrentMission
    /// records the result, and a goal reached after the death does not complete the mission.
    /// </summary>
    private void OnPlayerDead(PlayerDeadEventData eventData) {
      Context.SystemEventBus.GoalAchievedEvent.Unsubscribe(OnGoalAchieved);
      StartCoroutine(
        ShowPlayerDeadDialogCoroutine(
          Context.PlayerService.CalculateFailedMissionReward(
            Context.PlayerService.Session().GetCurrentMission(),
            lastStatisticsEventData,
            lastLeaderboardEventData,
            lastTargetDestroyedEventData,
            lastResourceGatheredEventData
          ),
          GetRewardBooster(),
          IsTutorialMission()
        )
      );
      // Failure is recorded with the same four cached payloads used for the reward above.
      Context.PlayerService.FailCurrentMission(
        lastStatisticsEventData,
        lastLeaderboardEventData,
        lastTargetDestroyedEventData,
        lastResourceGatheredEventData
      );
      SubmitScore();
    }

    /// <summary>
    /// WaitForSeconds uses scaled game time, so a paused time scale delays the dialog. Tutorials
    /// skip the interstitial. The dialog reads the cached statistics and leaderboard fields only
    /// when it opens, so it includes updates that arrive during the wait. Reward and booster, by
    /// contrast, were fixed when the coroutine started.
    /// </summary>
    private System.Collections.IEnumerator ShowMissionCompletedDialogCoroutine(MissionReward reward, int rewardBooster, bool isTutorialMission) {
      yield return new WaitForSeconds(2.5f);
      if (!isTutorialMission) {
        ShowInterstitial();
      }
      instancedMissionCompletedDialog.Show(reward, lastStatisticsEventData, lastLeaderboardEventData, rewardBooster);
    }

    /// <summary>
    /// Same sequence as the completion coroutine, ending in the player-dead dialog.
    /// </summary>
    private System.Collections.IEnumerator ShowPlayerDeadDialogCoroutine(MissionReward reward, int rewardBooster, bool isTutorialMission) {
      yield return new WaitForSeconds(2.5f);
      if (!isTutorialMission) {
        ShowInterstitial();
      }
      instancedPlayerDeadDialog.Show(reward, lastStatisticsEventData, lastLeaderboardEventData, rewardBooster);
    }
  }
}
