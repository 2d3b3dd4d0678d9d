/*
 * An editor screen for the saved player progression. Start copies five values into input fields,
 * and Update parses them back into the session's progression and saves it. Only the first turret
 * slot is shown and edited. Player Home switches to the player home scene without saving.
 */
using UnityEngine;
using UnityEngine.UI;

namespace PeldaNor
{
    public class ProgressionEditor : MonoBehaviour
    {
        [Header("Component")]
        [SerializeField] private Button playerHomeButton;
        [SerializeField] private Button updateButton;
        [SerializeField] private InputField dailyMissionsLeftValue;
        [SerializeField] private InputField lastMissionUnlockedValue;
        [SerializeField] private InputField currentCreditsValue;
        [SerializeField] private InputField currentShipValue;
        [SerializeField] private InputField currentTurretsValue;

        void Awake()
        {
            updateButton.onClick.AddListener(OnUpdateButtonClicked);
            playerHomeButton.onClick.AddListener(OnPlayerHomeButtonClicked);
        }

        void Start()
        {
            PlayerProgression progression = Context.PlayerService.Session().GetPlayerProgression();

            dailyMissionsLeftValue.text = progression.Booster.DailyMissionsLeft.ToString();
            lastMissionUnlockedValue.text = progression.Combat.LastMissionUnlocked.ToString();
            currentCreditsValue.text = progression.Currency.GetCurrentCredits().ToString();
            currentShipValue.text = progression.ShipUpgrade.GetEquippedUpgrade().ToString();
            // Reads index 0 of the turret slot's equipped list, so that list must hold at least
            // one entry.
            currentTurretsValue.text = progression.ShipLoadoutUpgrade.GetEquippedUpgrades(PlayerShipLoadoutUpgradeProgression.SLOT_TURRET)[0].ToString();
        }

        private void UpdatePlayerProgression()
        {
            PlayerProgression progression = Context.PlayerService.Session().GetPlayerProgression();

            // int.Parse throws on empty or non-numeric text. A failure partway leaves the earlier
            // fields already written to the in-memory progression, and SaveSession is skipped.
            progression.Booster.DailyMissionsLeft = int.Parse(dailyMissionsLeftValue.text);

            progression.Combat.LastMissionUnlocked = int.Parse(lastMissionUnlockedValue.text);

            progression.Currency.SetCurrentCredits(int.Parse(currentCreditsValue.text));

            // The ship and turret ids are added before they are equipped, and each is parsed twice
            // from the same field.
            progression.ShipUpgrade.AddUpgrade(int.Parse(currentShipValue.text));
            progression.ShipUpgrade.EquipUpgrade(int.Parse(currentShipValue.text));

            progression.ShipLoadoutUpgrade.AddUpgrade(int.Parse(currentTurretsValue.text));
            progression.ShipLoadoutUpgrade.EquipUpgrade(int.Parse(currentTurretsValue.text), PlayerShipLoadoutUpgradeProgression.SLOT_TURRET, 0);

            // Any unlocked mission above 0 marks the tutorial as completed. A value of 0 or less
            // leaves the flag unchanged rather than clearing it.
            if (progression.Combat.LastMissionUnlocked > 0)
            {
                progression.Combat.TutorialCompleted = true;
            }

            Context.PlayerService.SaveSession();
        }

        private void OnUpdateButtonClicked()
        {
            UpdatePlayerProgression();

            Debug.Log("Player Session Saved");
        }

        private void OnPlayerHomeButtonClicked()
        {
            Context.SceneLoader.LoadPlayerHomeScene();
        }
    }
}
