/*
 * A reusable yes/no dialog: a Show overload fills in the message and button labels, stores the two
 * callbacks and raises the dialog above its siblings. A button click then runs the matching
 * callback and hides the dialog. The shorter overloads fall through to the five-argument one: they
 * take the button labels from two localization keys, and the shortest passes no cancel callback.
 * Hide clears both callbacks, so each Show sets up one answer.
 */
using System;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace PeldaNor
{
    public class ConfirmDialog : MonoBehaviour
    {
        [Header("Component")]
        [SerializeField] private Text confirmLabel = null;
        [SerializeField] private Button confirmButton = null;
        [SerializeField] private Text confirmButtonLabel = null;
        [SerializeField] private Button cancelButton = null;
        [SerializeField] private Text cancelButtonLabel = null;

        /// <summary>
        /// These are the callbacks for the current showing. Either may be null, and then a click
        /// only hides the dialog.
        /// </summary>
        private Action onConfirm;
        private Action onCancel;

        //Loc keys
        private static readonly string KEY_CONFIRM_BUTTON_LABEL = "ConfirmDialog/ConfirmButtonLabel";
        private static readonly string KEY_CANCEL_BUTTON_LABEL = "ConfirmDialog/CancelButtonLabel";

        void Awake()
        {
            this.confirmButton.onClick.AddListener(OnConfirmButtonClicked);
            this.cancelButton.onClick.AddListener(OnCancelButtonClicked);
        }

        public void Show(string confirmText, Action onConfirm)
        {
            Show(confirmText, onConfirm, null);
        }

        public void Show(string confirmText, Action onConfirm, Action onCancel)
        {
            Show(
                confirmText,
                LocalizationUtils.LocalizeOrKey(KEY_CONFIRM_BUTTON_LABEL),
                LocalizationUtils.LocalizeOrKey(KEY_CANCEL_BUTTON_LABEL),
                onConfirm, 
                onCancel
           );
        }

        public void Show(string confirmText, string confirmButtonText, string cancelButtonText, Action onConfirm, Action onCancel)
        {
            gameObject.SetActive(true);
            confirmLabel.text = confirmText;
            // Both button texts must be non-null because ToUpper is called on them. The message
            // text is used as given.
            confirmButtonLabel.text = confirmButtonText.ToUpper();
            cancelButtonLabel.text = cancelButtonText.ToUpper();
            this.onConfirm = onConfirm;
            this.onCancel = onCancel;

            //Bring to top
            transform.SetAsLastSibling();
        }

        public void Hide()
        {
            gameObject.SetActive(false);
            onConfirm = null;
            onCancel = null;
        }

        /// <summary>
        /// The callback runs while the dialog is still active and its callbacks are still set. Hide
        /// then deactivates the dialog and clears both callbacks.
        /// </summary>
        void OnConfirmButtonClicked()
        {
            if (this.onConfirm != null)
            {
                onConfirm();
            }
            Hide();
        }

        void OnCancelButtonClicked()
        {
            if (this.onCancel != null)
            {
                this.onCancel();
            }
            Hide();
        }
    }
}
