using UnityEngine;

namespace PeldaNor {
    /// <summary>
    /// Makes the shared confirm dialog and notification controller under the loaded scene's canvas
    /// on first request; they go away with the scene and are made again in the next one.
    /// </summary>
    public class DialogLoader {
        private ConfirmDialog confirmDialog;
        private NotificationUiController notificationUiController;

        public ConfirmDialog GetConfirmDialog() {
            if (confirmDialog == null) {
                confirmDialog = Object.Instantiate(Context.UiPrefabRepository.confirmDialog, Object.FindObjectOfType<Canvas>().transform, false);
                confirmDialog.gameObject.SetActive(false);
            }
            return confirmDialog;
        }

        public NotificationUiController GetNotificationUiController() {
            if (notificationUiController == null) {
                notificationUiController = Object.Instantiate(Context.UiPrefabRepository.notificationUiController, Object.FindObjectOfType<Canvas>().transform, false);
            }
            return notificationUiController;
        }
    }
}
