using PeldaNor;
using UnityEngine;

/// <summary>
/// Scene helper that removes the notification UI controller.
/// </summary>
public class NotificationUiControllerSceneHelper : MonoBehaviour
{
#region UNITY

    private void Start()
    {
        // DestroyImmediate removes the controller at once, so no notification gets through during
        // this scene.
        DestroyImmediate(Context.DialogLoader.GetNotificationUiController().gameObject);
    }

#endregion
}
