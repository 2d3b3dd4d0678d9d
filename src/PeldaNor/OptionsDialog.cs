/*
 * An in-game options dialog. Its Exit button asks for confirmation through the shared
 * ConfirmDialog and, once confirmed, loads another scene. The confirm dialog is fetched in Start,
 * so Exit works only after Start has run.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace PeldaNor
{
	public class OptionsDialog : MonoBehaviour
    {
		private static readonly string KEY_QUIT_CONFIRM_MESSAGE = "OptionsDialog/QuitConfirmMessage";

		[Header("Component")]
		[SerializeField] private Button exitButton = null;
		[SerializeField] private Button backButton = null;

		public UnityEvent onDialogClosed = new UnityEvent();

		private ConfirmDialog confirmDialog;

		void Awake()
        {
            this.exitButton.onClick.AddListener(OnExitButtonClicked);
            this.backButton.onClick.AddListener(OnBackButtonClicked);
        }

        void Start()
        {
			confirmDialog = Context.DialogLoader.GetConfirmDialog();
        }

        void OnExitButtonClicked()
        {
            confirmDialog.Show(LocalizationUtils.LocalizeOrKey(KEY_QUIT_CONFIRM_MESSAGE), OnConfirmSelected);
        }

        void OnBackButtonClicked()
        {
            Hide();
        }

        private void OnConfirmSelected()
        {
			// Time.timeScale is global and survives scene loads, so it is reset to normal before
			// leaving.
			Time.timeScale = 1;
            Mission mission = Context.PlayerService.Session().GetCurrentMission();
            // The type must match exactly. A subclass of TutorialGameMode goes to the player home
            // scene, and so does having no current mission.
            if (mission != null && mission.GetGameMode().GetType() == typeof(TutorialGameMode))
			{
				Context.SceneLoader.LoadMainMenuScene();
			}
			else
			{
                Context.SceneLoader.LoadPlayerHomeScene();
            }
        }

        public void Show()
        {
            AnalyticsTracker.TrackEvent("OptionsDialog Show");
            this.gameObject.SetActive(true);

            //Bring to top
            transform.SetAsLastSibling();
        }

        public void Hide()
        {
            AnalyticsTracker.TrackEvent("OptionsDialog Hide");
            // Listeners run before the dialog is deactivated.
            onDialogClosed.Invoke();
            this.gameObject.SetActive(false);
        }
    }
}
