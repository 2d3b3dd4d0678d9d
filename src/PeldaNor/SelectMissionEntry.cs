/*
 * Shows one mission button in a mission list. SetMission stores the mission, writes a one-based
 * index label and the localized, upper-cased mission target, and chooses the border sprite and
 * clickability from State. A click raises onClicked with the stored mission.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace PeldaNor
{
    public class SelectMissionEntry : MonoBehaviour
    {
        private const string KEY_MISSION_INDEX_LABEL = "SelectMissionEntry/MissionIndexLabel";

        [Header("Component")]
        [SerializeField]
        private Image windowBorder;
        [SerializeField]
        private Text missionIndexLabel;
        [SerializeField]
        private Text missionTypeLabel;
        [SerializeField]
        private Button button;
        [Space(5)]
        [Header("Configuration")]
        [SerializeField]
        private Sprite lockedImage;
        [SerializeField]
        private Sprite unlockedImage;
        [SerializeField]
        private Sprite currentImage;

        /// <summary>
        /// Starts with an empty delegate, so clicking with no subscribers does nothing.
        /// </summary>
        public event Action<Mission> onClicked = delegate { };

        private Mission mission;

        /// <summary>
        /// Locked makes the button non-interactable. Unlocked and Current are both clickable and
        /// differ only in their border sprite.
        /// </summary>
        public enum State
        {
            Locked,
            Unlocked,
            Current
        }

        private void Awake()
        {
            button.onClick.AddListener(OnButtonClicked);
        }

        public void SetMission(Mission mission, int index, State state)
        {
            this.mission = mission;
            // The index is zero-based, so index 0 is shown as 1. The localized format string is
            // upper-cased before the number is inserted.
            missionIndexLabel.text = string.Format(LocalizationUtils.LocalizeOrKey(KEY_MISSION_INDEX_LABEL).ToUpper(), index + 1);
            missionTypeLabel.text = LocalizationUtils.LocalizeTargetOrKey(mission).ToUpper();
            SetBorderImage(state);
        }

        private void SetBorderImage(State state)
        {
            // A value outside the three cases leaves the previous sprite and interactable state
            // unchanged.
            switch (state)
            {
                case State.Locked:
                {
                    button.interactable = false;
                    windowBorder.sprite = lockedImage;
                    break;
                }
                case State.Unlocked:
                {
                    button.interactable = true;
                    windowBorder.sprite = unlockedImage;
                    break;
                }
                case State.Current:
                {
                    button.interactable = true;
                    windowBorder.sprite = currentImage;
                    break;
                }
             }
        }

        private void OnButtonClicked()
        {
            onClicked(mission);
        }
    }
}
