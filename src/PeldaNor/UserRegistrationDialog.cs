/*
 * A Unity dialog that collects a username, password and alias and raises onRegisterSelected with
 * them only when all three fields are non-empty. If a field is empty, it posts a warning
 * notification on the game event bus instead. Cancel raises onCancelSelected and then hides the
 * dialog. The login button hides this dialog and shows a login dialog, which Awake creates once
 * under the parent Canvas and leaves inactive.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace PeldaNor
{
	public class UserRegistrationDialog : MonoBehaviour
	{
		#region Inspector

		[Header("Component")]
		[SerializeField] private InputField usernameValue;
		[SerializeField] private InputField passwordValue;
		[SerializeField] private InputField aliasValue;

		[SerializeField] private Button loginButton;
		[SerializeField] private Button registerButton;
		[SerializeField] private Button cancelButton;

		#endregion

		/// <summary>
		/// The no-op default handlers let the dialog raise its events without null checks when
		/// nothing has subscribed.
		/// </summary>
		public event Action<InputData> onRegisterSelected = a => { };
		public event Action onCancelSelected = () => { };

		#region Class

		public class InputData
		{
			public string username;
			public string password;
			public string alias;
		}

		#endregion

		static readonly string KEY_VALIDATION_MESSAGE = "UserRegistrationDialog/ValidationMessage";

		UserLoginDialog instancedUserLoginDialog;

		#region UnityMethods

		void Awake()
		{
			loginButton.onClick.AddListener(OnLoginButtonClicked);
			registerButton.onClick.AddListener(OnRegisterButtonClicked);
			cancelButton.onClick.AddListener(OnCancelButtonClicked);

			// Create login dialog
			instancedUserLoginDialog = Instantiate<UserLoginDialog>(Context.UiPrefabRepository.userLoginDialog, GetComponentInParent<Canvas>().transform, false);
			instancedUserLoginDialog.gameObject.SetActive(false);
		}

		#endregion

		#region PublicMethods

		public void Show()
		{
			this.gameObject.SetActive(true);
		}

		public void Hide()
		{
			this.gameObject.SetActive(false);
		}

		#endregion

		#region PrivateMethods

		bool ValidateInput()
		{
			// Only length is checked, so a field holding just a space (length 1) passes.
			bool valid = usernameValue.text.Length >= 1;
			if(valid && passwordValue.text.Length < 1)
				valid = false;

			if(valid && aliasValue.text.Length < 1)
				valid = false;

			if(!valid)
			{
				Context.GameEventBus.NotificationEvent.Invoke(new TextNotification(KEY_VALIDATION_MESSAGE.LocalizeOrKey(), 2.5f, NotificationSeverity.Warning));
			}
			return valid;
		}

		#endregion

		#region EventHandler

		void OnRegisterButtonClicked()
		{
			if(ValidateInput())
			{
				// The dialog stays open after raising the event, so the subscriber decides whether
				// to hide it.
				onRegisterSelected(new InputData()
				{
					username = usernameValue.text,
					password = passwordValue.text,
					alias = aliasValue.text
				});
			}
		}

		void OnCancelButtonClicked()
		{
			// Subscribers run while the dialog is still active; it is hidden only after they
			// return.
			onCancelSelected();
			this.Hide();
		}

		void OnLoginButtonClicked()
		{
			this.Hide();

			if(instancedUserLoginDialog != null)
			{
				instancedUserLoginDialog.Show(null, null);
			}
		}

		#endregion
	}
}
