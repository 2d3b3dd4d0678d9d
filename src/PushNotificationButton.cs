/*
 * Each button click publishes one notification on the game event bus, its kind chosen by the
 * dropdown index: 0 text, 1 HUD, 2 help.
 */
using PeldaNor;
using UnityEngine;
using UnityEngine.UI;

public class PushNotificationButton : MonoBehaviour
{
    [Header("Component")]
    [SerializeField] private Button button = null;

    [Header("Configuration")]
    [SerializeField] private Dropdown notificationTypeDropdown = null;
    [SerializeField] private NotificationSeverity notificationSeverity = default;

    private void Awake()
    {
        button.onClick.AddListener(OnButtonClicked);
    }

    private void OnButtonClicked()
    {
        // Any other index publishes nothing.
        if (notificationTypeDropdown.value == 0)
        {
            // The text and HUD notifications use the inspector severity, each with 2.5.
            Context.GameEventBus.NotificationEvent.Invoke(new TextNotification(
                "Text notification message", 2.5f, notificationSeverity));
        }
        else if (notificationTypeDropdown.value == 1)
        {
            Context.GameEventBus.NotificationEvent.Invoke(new HudNotification(
                "Hud notification message", 2.5f, notificationSeverity));
        }
        else if (notificationTypeDropdown.value == 2)
        {
            // The help notification ignores the severity field and uses 3.5 instead of 2.5.
            Context.GameEventBus.NotificationEvent.Invoke(new HelpNotification(
                "Help notification message", 3.5f, new Vector2(0.85f, 0.65f), PlayerNotificationEventData.PlayerNotificationType.Help));
        }
    }
}
