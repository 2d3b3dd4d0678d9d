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
        /// <summary>
        /// The listener is added in Awake, before Start decides whether the dialog exists.
        /// </summary>
        private void Awake()
        {
            loginButton.onClick.AddListener(OnLoginButtonClicked);
        }
        private void Start()
        {
            if (Context.UserService.IsUserRegistered())
            {
                loginButton.gameObject.SetActive(false);
                registerButton.gameObject.SetActive(false);
            }
            else
            {
                // Parented under the enclosing Canvas rather than this panel, keeping local
                // transform values, so the dialog is not confined to the panel's layout.
                instancedUserLoginDialog = Instantiate(Context.UiPrefabRepository.userLoginDialog, GetComponentInParent<Canvas>().transform, false);
                instancedUserLoginDialog.gameObject.SetActive(false);
            }
        }
        private void OnLoginButtonClicked()
        {
            // Null when the user was already registered at Start, or before Start has run, so a
            // click then does nothing.
            if (instancedUserLoginDialog != null)
            {
                instancedUserLoginDialog.Show(null, null);
            }
        }
    }

}
