/*
 * Hides the scene's TextNotificationWidget in Start, then runs a MEC coroutine. The coroutine
 * waits delay seconds and shows a medium-severity notification for duration, then waits duration
 * seconds more and hides the widget.
 */
using MEC;
using System.Collections.Generic;
using PeldaNor;
using UnityEngine;

public class TextNotificationWidgetSceneHelper : MonoBehaviour
{
    [Header("Configuration")]
    public float delay = 1.0f;

    public float duration = 2.5f;

    private void Start()
    {
        TextNotificationWidget widget = FindObjectOfType<TextNotificationWidget>();
        widget.gameObject.SetActive(false);
        // CancelWith ties the coroutine to this GameObject's lifetime.
        Timing.RunCoroutine(_ShowAndHide(widget).CancelWith(gameObject));
    }

    private IEnumerator<float> _ShowAndHide(TextNotificationWidget widget)
    {
        yield return Timing.WaitForSeconds(delay);
        widget.Show(
            new TextNotification("Text Notification", duration, NotificationSeverity.MEDIUM)
        );

        yield return Timing.WaitForSeconds(duration);
        widget.Hide();
    }
}
