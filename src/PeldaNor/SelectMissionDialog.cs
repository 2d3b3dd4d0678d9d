/*
 * Lists every mission as a grid entry and opens one shared details panel when an entry is clicked.
 * A Start choice on that panel is forwarded through onMissionSelected. Awake creates and wires the
 * panel once, and each Show reuses it. Show rebuilds all entries, marking each as locked, current
 * or unlocked, then scrolls to the row of the last unlocked mission.
 */
namespace PeldaNor
{
	using System;
	using UnityEngine;
	using UnityEngine.UI;

	public class SelectMissionDialog : MonoBehaviour
	{
		public event Action<Mission> onMissionSelected = (Mission a) => { };

		[Header("Component")]
		[SerializeField]
		private GridLayoutGroup missionContainer;
		[SerializeField]
		private Button backButton;
		[SerializeField]
		private ScrollRect scrollView;

		[Header("Configuration")]
		[SerializeField]
		private SelectMissionEntry missionEntry;
		[SerializeField]
		private SelectMissionDetails missionDetailsDialog;

		private SelectMissionDetails instancedMissionDetailsDialog;

		private void Awake()
		{
			backButton.onClick.AddListener(OnBackButtonClicked);

			// The panel is placed under the enclosing Canvas rather than under this dialog, so
			// hiding the dialog does not deactivate it. A Canvas ancestor is required here.
			instancedMissionDetailsDialog = Instantiate(missionDetailsDialog, this.GetComponentInParent<Canvas>().transform, false);
			instancedMissionDetailsDialog.onStartSelected += OnSelectMissionDetailsStartSelected;
			instancedMissionDetailsDialog.onBackSelected += OnSelectMissionDetailsBackSelected;
			instancedMissionDetailsDialog.gameObject.SetActive(false);
		}

		public void Show(PlayerMissions playerMissions)
		{
			int lastMissionIndex = 0;

			this.gameObject.SetActive(true);
			// Old entries are cleared first, so repeated Show calls do not stack duplicates.
			GameUtils.ClearChildren(missionContainer.gameObject);

			for (int i = 0; i < playerMissions.Missions.Count; i++)
			{
				var mission = playerMissions.Missions[i];
				bool lastMissionUnlocked = playerMissions.IsLastMissionUnlocked(mission);
				// The last matching index wins, and it stays 0 if no mission matches.
				if (lastMissionUnlocked)
				{
					lastMissionIndex = i;
				}
				AddSelectMissionEntry(mission, i, playerMissions.IsLocked(mission), lastMissionUnlocked);
			}
			SnapToEntry(lastMissionIndex, playerMissions.Missions.Count);
		}

		public void Hide()
		{
			this.gameObject.SetActive(false);
		}

		private void AddSelectMissionEntry(Mission mission, int index, bool isLocked = false, bool lastMissionUnlocked = false)
		{
			// Locked takes precedence, so a locked mission is never shown as Current.
			SelectMissionEntry.State state = isLocked ? SelectMissionEntry.State.Locked : (lastMissionUnlocked ? SelectMissionEntry.State.Current : SelectMissionEntry.State.Unlocked);
			var entry = Instantiate(missionEntry, missionContainer.transform, false);
			entry.SetMission(mission, index, state);
			entry.onClicked += OnSelectMissionEntryClicked;
		}

		private void SnapToEntry(int index, int total)
		{
			int maxColumns = 5;
			int currentRow = index / maxColumns;
			int totalRows = total / maxColumns;
			// For example, with index 12 and total 23, currentRow is 2 and totalRows is 4, so
			// position is 0.5.
			float position = 1.0f / totalRows * currentRow;
			// A normalized position of 1 is the top of the list, so the row fraction is inverted
			// and capped at 1.
			scrollView.verticalNormalizedPosition = 1 - Mathf.Min(position, 1.0f);
		}

		private void OnSelectMissionEntryClicked(Mission mission)
		{
			instancedMissionDetailsDialog.Show(mission);
		}

		private void OnSelectMissionDetailsStartSelected(Mission mission)
		{
			onMissionSelected(mission);
		}

		private void OnSelectMissionDetailsBackSelected()
		{
			// Back on the details panel only closes that panel and leaves the mission list
			// showing.
			instancedMissionDetailsDialog.Hide();
		}

		private void OnBackButtonClicked()
		{
			this.Hide();
		}
	}
}
