/*
 * Each click publishes one notification on the game event bus, its kind picked by the dropdown's
 * current index, so whichever listener handles NotificationEvent can be tested without gameplay.
 */
using PeldaNor;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scene script to manually fire a notification.
/// </summary>
public class PushNotificationButton : MonoBehaviour
{
#region INSPECTOR

    [Header("Component")] [SerializeField] private Button button;
    [Header("Configuration")] [SerializeField] private Dropdown notificationTypeDropdown;
    [SerializeField] private NotificationSeverity notificationSeverity;

#endregion

#region UNITY

    private void Awake()
    {
        button.onClick.AddListener(OnButtonClicked);
    }

#endregion

#region PRIVATE_METHODS

    private void OnButtonClicked()
    {
        // Index 0 sends a text notification and 1 a HUD notification, both with the Inspector
        // severity and the value 2.5; any index above 2 sends nothing, so the order here must
        // match the dropdown's options.
        if (notificationTypeDropdown.value == 0)
        {
            Context.GameEventBus.NotificationEvent.Invoke(new TextNotification("Text notification message", 2.5f,
                                                                               notificationSeverity));
        }
        else if (notificationTypeDropdown.value == 1)
        {
            Context.GameEventBus.NotificationEvent.Invoke(new HudNotification("Hud notification message", 2.5f,
                                                                             notificationSeverity));
        }
        else if (notificationTypeDropdown.value == 2)
        {
            // The help notification takes no severity; it carries the value 3.5, the position
            // (0.85, 0.65) and the virtual-stick type.
            Context.GameEventBus.NotificationEvent.Invoke(new HelpNotification("Help notification message", 3.5f,
                                                                              new Vector2(0.85f, 0.65f),
                                                                              PlayerNotificationEventData
                                                                                  .PlayerNotificationType.VIRTUAL_STICK));
        }
    }

#endregion
}
