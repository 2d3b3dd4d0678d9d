/*
 * A Unity login dialog that collects a username and password and passes them to the caller's
 * callback after a successful login. Button listeners are attached once in Awake, and Show
 * activates the object and stores the callbacks. Login first checks that both fields are
 * non-empty, posting a warning notification if not. It then calls the user service, whose success
 * callback hands the entered credentials to the caller and hides the dialog. Cancel invokes the
 * cancel callback and hides.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace PeldaNor
{
    public class UserLoginDialog : MonoBehaviour
    {
        private static readonly string KEY_VALIDATION_MESSAGE = "UserLoginDialog/ValidationMessage";

        public class InputData
        {
            public string username;
            public string password;
        }

        [Header("Component")]
        [SerializeField] private InputField usernameValue;
        [SerializeField] private InputField passwordValue;
        [SerializeField] private Button loginButton;
        [SerializeField] private Button cancelButton;

        /// <summary>
        /// Each Show call replaces both callbacks; either may be null, so they are invoked with ?.
        /// </summary>
        private Action<InputData> onLogin;
        private Action onCancel;

        private void Awake()
        {
            loginButton.onClick.AddListener(OnLoginButtonClicked);
            cancelButton.onClick.AddListener(OnCancelButtonClicked);
        }

        public void Show(Action<InputData> onLogin = null, Action onCancel = null)
        {
            gameObject.SetActive(true);
            this.onLogin = onLogin;
            this.onCancel = onCancel;
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }

        private bool ValidateInput()
        {
            // Both fields need at least one character, so whitespace such as " " passes.
            var res = usernameValue.text.Length >= 1;
            if (res && passwordValue.text.Length < 1)
            {
                res = false;
            }
            if (!res)
            {
                Context.GameEventBus.NotificationEvent.Invoke(
                    new TextNotification(LocalizationUtils.LocalizeOrKey(KEY_VALIDATION_MESSAGE), 2.5f, NotificationSeverity.Warning));
            }
            return res;
        }

        #region UI Event
        private void OnLoginButtonClicked()
        {
            if (ValidateInput())
            {
                // Only a success callback is passed, so on any other outcome the dialog stays open
                // and onLogin is not called.
                Context.UserService.Login(usernameValue.text, passwordValue.text, LoginSuccess);
            }
        }

        private void LoginSuccess()
        {
            // The fields are read when login succeeds, so edits made while the request is pending
            // are what the caller receives.
            onLogin?.Invoke(new InputData()
            {
                username = usernameValue.text,
                password = passwordValue.text,
            });
            Hide();
        }

        private void OnCancelButtonClicked()
        {
            onCancel?.Invoke();
            Hide();
        }
        #endregion
    }
}
