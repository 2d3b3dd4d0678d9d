/*
 * Shows one mission's localized description and credit reward on a panel, then reports the
 * player's choice through onStartSelected or onBackSelected. Show must run before Start is
 * clicked, because the start handler passes along the mission stored by the most recent Show. The
 * panel never hides itself; its listener decides that.
 */
namespace PeldaNor
{
	using System;
	using UnityEngine;
	using UnityEngine.UI;

	public class SelectMissionDetails : MonoBehaviour
	{
		/// <summary>
		/// Both events start with empty handlers, so raising them with no subscribers does not
		/// throw.
		/// </summary>
		public event Action<Mission> onStartSelected = (Mission a) => { };
		public event Action onBackSelected = () => { };

		private static readonly string KEY_REWARD_LABEL = "SelectMissionDetails/RewardLabel";

		[Header("Component")]
		[SerializeField]
		private Text descriptionLabel;
		[SerializeField]
		private Text rewardLabel;
		[SerializeField]
		private Button startButton;
		[SerializeField]
		private Button backButton;

		private Mission mission;

		private void Awake()
		{
			startButton.onClick.AddListener(OnStartButtonClicked);
			backButton.onClick.AddListener(OnBackButtonClicked);
		}

		public void Show(Mission mission)
		{
			this.gameObject.SetActive(true);

			this.mission = mission;
			descriptionLabel.text = LocalizationUtils.LocalizeDescriptionOrKey(mission);
			// The localized reward text is used as a format string, and its first placeholder
			// receives the credit count.
			rewardLabel.text = string.Format(LocalizationUtils.LocalizeOrKey(KEY_REWARD_LABEL), mission.GetReward().GetCredits().ToString());
		}

		public void Hide()
		{
			this.gameObject.SetActive(false);
		}

		private void OnStartButtonClicked()
		{
			this.onStartSelected(mission);
		}

		private void OnBackButtonClicked()
		{
			this.onBackSelected();
		}
	}
}
