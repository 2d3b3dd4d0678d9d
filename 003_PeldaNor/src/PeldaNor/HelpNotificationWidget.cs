using UnityEngine;
using UnityEngine.UI;

namespace PeldaNor {
    public class HelpNotificationWidget : NotificationWidget {
        [Header("Component")]
        [SerializeField]
        Text textLabel = default;

        public override void Show(INotification notification) {
            textLabel.text = ((HelpNotification) notification).Text;
        }

        public override void Hide() {
            gameObject.SetActive(false);
        }
    }
}
