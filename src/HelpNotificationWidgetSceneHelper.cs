/*
 * On start, shows a fixed help notification on the scene's help widget, with the values 2.5 and
 * (0.5, 0.5).
 */
using PeldaNor;
using UnityEngine;

public class HelpNotificationWidgetSceneHelper : MonoBehaviour
{
    private void Start()
    {
        FindObjectOfType<HelpNotificationWidget>().Show(new HelpNotification("Click here for help!", 2.5f,
            new Vector2(0.5f, 0.5f),
            PlayerNotificationEventData.PlayerNotificationType.Help));
    }
}
