/*
 * On start, immediately destroys the notification UI controller object that the dialog loader
 * returns.
 */
using PeldaNor;
using UnityEngine;

public class NotificationUiControllerSceneHelper : MonoBehaviour
{
    private void Start()
    {
        DestroyImmediate(Context.DialogLoader.GetNotificationUiController().gameObject);
    }
}
