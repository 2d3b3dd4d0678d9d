using UnityEngine;
using UnityEngine.UI;

namespace PeldaNor {
    [RequireComponent(typeof(RectTransform))]
    public class HelpNotificationWidget : NotificationWidget {
        [Header("Component")]
        [SerializeField]
        Text textLabel = default;

        /// <summary>
        /// The screen position is in 0..1 screen units, so it anchors the widget on the canvas next
        /// to what the help explains.
        /// </summary>
        public override void Show(INotification notification) {
            var helpNotification = (HelpNotification) notification;
            var rectTransform = (RectTransform) transform;
            textLabel.text = helpNotification.Text;
            rectTransform.anchorMin = rectTransform.anchorMax = helpNotification.ScreenPosition;
        }

        public override void Hide() {
            gameObject.SetActive(false);
        }
    }
}
