/*
 * On start, shows one HUD notification with fixed text and the value 2.5 on the scene's HUD
 * notification widget.
 */
using PeldaNor;
using UnityEngine;

/// <summary>
/// Scene helper to test hud notification widget.
/// </summary>
public class HudNotificationWidgetSceneHelper : MonoBehaviour
{
#region INSPECTOR

    /// <summary>
    /// Chosen in the Inspector and passed straight to the notification.
    /// </summary>
    [Header("Configuration")] [SerializeField]
    private NotificationSeverity severity;

#endregion

#region UNITY

    private void Start()
    {
        var notification = new HudNotification("Cooldown!", 2.5f, severity);

        var widget = FindObjectOfType<HudNotificationWidget>();
        widget.Show(notification);
    }

#endregion
}
