/*
 * Wires the main menu buttons, shows the app version, and creates the settings and credits dialogs
 * once at Awake under the enclosing Canvas, hidden until their button calls Show. Start sends a
 * player who has not finished the combat tutorial straight into a generated tutorial mission,
 * unless showPlayerHomeOnFirstMission is set, and everyone else to the player home scene.
 */
using UnityEngine;
using UnityEngine.UI;

namespace PeldaNor {
    public class MainMenuPanel : MonoBehaviour {

        const string VERSION_STRING = "v{0}";

        [Header("Component")]
        [SerializeField]
        Button startButton = default;

        [SerializeField]
        Button settingsButton = default;

        [SerializeField]
        Button creditsButton = default;

        [SerializeField]
        Button quitButton = default;

        [SerializeField]
        Text versionLabel = default;

        [Header("Configuration")]
        [SerializeField]
        bool showPlayerHomeOnFirstMission = false;

        SettingsDialog instancedSettingsDialog;
        CreditsDialog instancedCreditsDialog;

        void Awake() {
            startButton.onClick.AddListener(OnStartButtonClicked);
            settingsButton.onClick.AddListener(OnSettingsButtonClicked);
            creditsButton.onClick.AddListener(OnCreditsButtonClicked);

            // On iPhone builds the quit button is hidden and never wired.
            if (Application.platform == RuntimePlatform.IPhonePlayer) {
                quitButton.gameObject.SetActive(false);
            } else {
                quitButton.onClick.AddListener(OnQuitButtonClicked);
            }

            // Example: an application version of 1.4 makes the label read v1.4.
            versionLabel.text = string.Format(VERSION_STRING, Application.version);

            instancedSettingsDialog = Instantiate(Context.UiPrefabRepository.settingsDialog, GetComponentInParent<Canvas>().transform, false);
            instancedSettingsDialog.gameObject.SetActive(false);

            instancedCreditsDialog = Instantiate(Context.UiPrefabRepository.creditsDialog, GetComponentInParent<Canvas>().transform, false);
            instancedCreditsDialog.gameObject.SetActive(false);
        }

        void OnStartButtonClicked() {
            PlayerSession playerSession = Context.PlayerService.Session();
            // Both conditions are needed for the tutorial path; setting the flag lets a new player
            // reach the first mission through the player home instead.
            if (!playerSession.GetPlayerProgression().Combat.TutorialCompleted && !showPlayerHomeOnFirstMission) {
                playerSession.SetCurrentMission(Context.MissionService.Generator().GenerateTutorialMission(MissionLocation.KhanoDarkness));
                Context.SceneLoader.LoadCombatMissionScene();
            } else {
                Context.SceneLoader.LoadPlayerHomeScene();
            }
        }

        void OnSettingsButtonClicked() {
            instancedSettingsDialog.Show();
        }

        void OnCreditsButtonClicked() {
            instancedCreditsDialog.Show();
        }

        void OnQuitButtonClicked() {
            Application.Quit();
        }

    }
}
