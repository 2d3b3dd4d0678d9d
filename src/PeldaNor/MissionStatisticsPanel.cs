/*
 * Fills an end-of-mission summary from the player statistics, the optional leaderboard score and
 * the credit rewards. UpdateValues always writes the four statistic labels. The score and reward
 * helpers then show or hide their label pairs depending on whether there is anything to display.
 */
using UnityEngine;
using UnityEngine.UI;

namespace PeldaNor
{
	public class MissionStatisticsPanel : MonoBehaviour
	{
		[Header("Component")]
		[SerializeField] private Text asteroidsDestroyedValueLabel;
		[SerializeField] private Text figtersDestroyedValueLabel;
		[SerializeField] private Text capitalShipsDestroyedLabel;
		[SerializeField] private Text timeSurvivedValueLabel;

		[SerializeField] private Text scoreLabel;
		[SerializeField] private Text scoreValueLabel;
		[SerializeField] private Text creditsRewardLabel;
		[SerializeField] private Text creditsRewardValueLabel;
        [SerializeField] private Text lootedRewardLabel;
		[SerializeField] private Text lootedRewardValueLabel;

        public void UpdateValues(MissionReward reward, PlayerStatisticsUpdatedEventData statisticsEventData, GoalLeaderboardUpdatedEventData scoreEventData, int rewardBooster, int creditsPickedUp)
		{
			asteroidsDestroyedValueLabel.text = statisticsEventData.asteroidsDestroyed.ToString();
			figtersDestroyedValueLabel.text = statisticsEventData.fightersDestroyed.ToString();
            capitalShipsDestroyedLabel.text = statisticsEventData.capitalShipsDestroyed.ToString();
			// Shows one decimal place in the current culture, so 83.46 appears as 83.5, or as 83,5
			// where the comma is the decimal separator.
			timeSurvivedValueLabel.text = statisticsEventData.timePlayed.ToString("0.0");

            SetScore(scoreEventData);
            SetReward(reward, rewardBooster, creditsPickedUp);
		}

        private void SetScore(GoalLeaderboardUpdatedEventData scoreEventData)
        {
            // A null score event hides both the score caption and its value rather than showing
            // zero.
            if (scoreEventData != null)
            {
                scoreLabel.gameObject.SetActive(true);
                scoreValueLabel.gameObject.SetActive(true);
				scoreValueLabel.text = scoreEventData.currentScore.ToString();
			}
			else
			{
				scoreLabel.gameObject.SetActive(false);
				scoreValueLabel.gameObject.SetActive(false);
            }
        }

        private void SetReward(MissionReward reward, int rewardBooster, int creditsPickedUp)
        {
			// A null reward, or one worth zero or fewer credits, hides the whole credits row.
			if (reward != null && reward.GetCredits() > 0)
			{
				creditsRewardLabel.gameObject.SetActive(true);
				creditsRewardValueLabel.gameObject.SetActive(true);
				// Only a multiplier above 1 is shown: 150 credits with booster 2 reads "150
				// (x2)", with two spaces.
				if (rewardBooster > 1)
				{
					creditsRewardValueLabel.text = reward.GetCredits().ToString() + "  (x" + rewardBooster.ToString() + ")";
				}
				else
				{
					creditsRewardValueLabel.text = reward.GetCredits().ToString();
				}
			}
			else
			{
				creditsRewardLabel.gameObject.SetActive(false);
				creditsRewardValueLabel.gameObject.SetActive(false);
			}

            // Looted credits get a plus sign, so 25 shows as "+25". Zero or a negative amount
            // hides the row.
            if (creditsPickedUp > 0)
            {
				lootedRewardLabel.gameObject.SetActive(true);
				lootedRewardValueLabel.gameObject.SetActive(true);
				lootedRewardValueLabel.text = "+" + creditsPickedUp;
			}
            else
            {
				lootedRewardLabel.gameObject.SetActive(false);
				lootedRewardValueLabel.gameObject.SetActive(false);
			}
		}
	}
}
