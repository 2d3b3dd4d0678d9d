/*
 * Death screen that resets its statistics panel in Awake and fills it in Show, as the
 * mission-completed dialog does, but offers restart and quit instead. Restart reloads the combat
 * mission scene. Quit picks its destination from the current mission's game mode.
 */
using UnityEngine;
using UnityEngine.UI;

namespace PeldaNor
{
  public class PlayerDeadDialog : MonoBehaviour
  {
    [Header("Component")]
    [SerializeField] MissionStatisticsPanel missionStatisticsPanel;
    [SerializeField] Button restartButton;
    [SerializeField] Button quitButton;

    #region MonoBehaviour Override

    void Awake()
    {
      // The reset runs before the listeners are attached, so the panel has defined values even if
      // the dialog starts active.
      ResetState();
      restartButton.onClick.AddListener(OnRestartButtonClicked);
      quitButton.onClick.AddListener(OnQuitButtonClicked);
    }

    #endregion

    private void ResetState()
    {
      missionStatisticsPanel.UpdateValues(MissionReward.None(), new PlayerStatisticsUpdatedEventData(), new GoalLeaderboardUpdatedEventData(), 1, 0);
    }

    #region UI Events

    private void OnRestartButtonClicked()
    {
      Context.SceneLoader.LoadCombatMissionScene();
    }

    private void OnQuitButtonClicked()
    {
      var mission = Context.PlayerService.Session().GetCurrentMission();
      // Only an exact TutorialGameMode returns to the main menu. With no current mission, or with
      // any other mode including subclasses, the player goes to the home scene.
      if (mission != null && mission.GetGameMode().GetType() == typeof(TutorialGameMode))
      {
        Context.SceneLoader.LoadMainMenuScene();
      }
      else
      {
        Context.SceneLoader.LoadPlayerHomeScene();
      }
    }

    #endregion

    public void Show(MissionReward reward, PlayerStatisticsUpdatedEventData statisticsEventData, GoalLeaderboardUpdatedEventData scoreEventData, int rewardBooster)
    {
      gameObject.SetActive(true);

      // The picked-up credit count shown comes from the statistics event data, not from the
      // reward.
      missionStatisticsPanel.UpdateValues(reward, statisticsEventData, scoreEventData, rewardBooster, statisticsEventData.creditsPickedUp);

      // Placed last among its siblings so it draws over the other UI in the same parent.
      transform.SetAsLastSibling();
    }

    public void Hide()
    {
      gameObject.SetActive(false);
    }
  }
}
