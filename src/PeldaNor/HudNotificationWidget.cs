/*
 * Shows a HUD notification's text in its label; Hide deactivates the widget's object.
 */
using UnityEngine;
using UnityEngine.UI;

namespace PeldaNor {
    public class HudNotificationWidget : NotificationWidget {
        [Header("Component")]
        [SerializeField]
        Text textLabel = default;

        public override void Show(INotification notification) {
            // The cast throws InvalidCastException for any other notification type.
            textLabel.text = ((HudNotification) notification).Text;
        }

        public override void Hide() {
            gameObject.SetActive(false);
        }
    }
}
