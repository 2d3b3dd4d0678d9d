/*
 * On start, shows a fixed cooldown message on the scene's HUD notification widget, using the
 * severity set in the inspector.
 */
using PeldaNor;
using UnityEngine;

public class HudNotificationWidgetSceneHelper : MonoBehaviour
{
    [Header("Configuration")]
    [SerializeField] private NotificationSeverity severity = default;

    private void Start()
    {
        FindObjectOfType<HudNotificationWidget>().Show(new HudNotification("Cooldown!", 2.5f, severity));
    }
}
