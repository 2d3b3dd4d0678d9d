/*
 * Shows login and register buttons only while no user is registered. At Start, a registered user
 * gets both buttons hidden; otherwise hidden login and registration dialogs are created under the
 * parent Canvas and the buttons show them. Submitting the registration dialog calls the user
 * service, whose completion callback hides that dialog and both buttons.
 */
using UnityEngine;
using UnityEngine.UI;

namespace PeldaNor
{
    public class AccountPanel : MonoBehaviour
    {
        [Header("Component")]
        [SerializeField]
        private Button loginButton;
        [SerializeField]
        private Button registerButton;
        private UserLoginDialog instancedUserLoginDialog;
        private UserRegistrationDialog instancedUserRegistrationDialog;
        private void Awake()
        {
            // Listeners are added before Start runs, so the click handlers check for a null dialog
            // rather than assume one exists.
            loginButton.onClick.AddListener(OnLoginButtonClicked);
            registerButton.onClick.AddListener(OnRegisterButtonClicked);
        }
        private void Start()
        {
            // For a registered user no dialogs are created, so both dialog fields stay null.
            if (Context.UserService.IsUserRegistered())
            {
                loginButton.gameObject.SetActive(false);
                registerButton.gameObject.SetActive(false);
            }
            else
            {
                // Passing false for worldPositionStays keeps the prefab's local layout under the
                // Canvas.
                instancedUserLoginDialog = Instantiate(Context.UiPrefabRepository.userLoginDialog, GetComponentInParent<Canvas>().transform, false);
                instancedUserLoginDialog.gameObject.SetActive(false);
                instancedUserRegistrationDialog = Instantiate(Context.UiPrefabRepository.userRegistrationDialog, GetComponentInParent<Canvas>().transform, false);
                instancedUserRegistrationDialog.onRegisterSelected += OnRegisterSelected;
                instancedUserRegistrationDialog.gameObject.SetActive(false);
            }
        }
        private void OnLoginButtonClicked()
        {
            if (instancedUserLoginDialog != null)
            {
                instancedUserLoginDialog.Show(null, null);
            }
        }
        private void OnRegisterButtonClicked()
        {
            if (instancedUserRegistrationDialog != null)
            {
                instancedUserRegistrationDialog.Show();
            }
        }
        private void OnRegisterSelected(UserRegistrationDialog.InputData inputData)
        {
            // The dialog and buttons change only inside this callback, so they stay visible if
            // Register never invokes it.
            Context.UserService.Register(inputData.username, inputData.password, inputData.alias, () =>
            {
                instancedUserRegistrationDialog.Hide();
                loginButton.gameObject.SetActive(false);
                registerButton.gameObject.SetActive(false);
            });
        }
    }

}
