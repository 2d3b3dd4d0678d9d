/*
 * End-of-mission summary that clears its statistics panel in Awake, fills it with the mission's
 * reward and statistics when shown, and sends the player to the home scene when continue is
 * pressed.
 */
using UnityEngine;
using UnityEngine.UI;

namespace PeldaNor
{
  public class MissionCompletedDialog : MonoBehaviour
  {
    [Header("Component")]
    [SerializeField] MissionStatisticsPanel missionStatisticsPanel;
    [SerializeField] Button continueButton;

    #region MonoBehaviour Override

    private void Awake()
    {
      ResetState();
      continueButton.onClick.AddListener(OnContinueButtonClicked);
    }

    #endregion

    private void ResetState()
    {
      // Neutral starting values are no reward, empty event data, a booster of 1 and zero picked-up
      // credits, so the panel holds defined values before Show fills it.
      missionStatisticsPanel.UpdateValues(MissionReward.None(), new PlayerStatisticsUpdatedEventData(), new GoalLeaderboardUpdatedEventData(), 1, 0);
    }

    #region UI Events

    private void OnContinueButtonClicked()
    {
      Context.SceneLoader.LoadPlayerHomeScene();
    }

    #endregion

    public void Show(MissionReward reward, PlayerStatisticsUpdatedEventData statisticsEventData, GoalLeaderboardUpdatedEventData scoreEventData, int rewardBooster)
    {
      gameObject.SetActive(true);

      missionStatisticsPanel.UpdateValues(reward, statisticsEventData, scoreEventData, rewardBooster, statisticsEventData.creditsPickedUp);

      // Moving to the last sibling makes the dialog draw above the other UI under the same parent.
      transform.SetAsLastSibling();
    }

    public void Hide()
    {
      gameObject.SetActive(false);
    }
  }
}
