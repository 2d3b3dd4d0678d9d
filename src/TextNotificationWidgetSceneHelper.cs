using PeldaNor;
using UnityEngine;

/**
 <summary>
 Helper class in order to debug TextNotificationWidget alone without all the sessions. This class should never
 reference any game session. Must be added to the TextNotificationWidgetScene, where the TextNotificationWidget is
 located.
 </summary>
*/
public class TextNotificationWidgetSceneHelper : MonoBehaviour
{
  private void Start()
  {
    // Shows a sample warning for 2.5 so the widget can be checked alone.
    FindObjectOfType<TextNotificationWidget>().Show(new TextNotification("Text Notification", 2.5f, NotificationSeverity.Warning));
  }
}
