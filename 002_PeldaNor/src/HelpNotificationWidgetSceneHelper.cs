/*
 * On start, builds one help notification from fixed text, the value 2.5, the position (0.5, 0.5)
 * and the virtual-stick type, and shows it on the first help notification widget found in the
 * scene.
 */
using PeldaNor;
using UnityEngine;

/// <summary>
/// Scene helper to test help notification widget.
/// </summary>
public class HelpNotificationWidgetSceneHelper : MonoBehaviour
{
#region UNITY

    private void Start()
    {
        var notification = new HelpNotification("Click here for help!", 2.5f,
                                                new Vector2(0.5f, 0.5f),
                                                PlayerNotificationEventData.PlayerNotificationType.VIRTUAL_STICK);
        var widget = FindObjectOfType<HelpNotificationWidget>();
        widget.Show(notification);
    }

#endregion
}
