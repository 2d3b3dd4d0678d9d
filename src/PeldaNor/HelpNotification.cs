/*
 * An immutable notification that carries text, a duration, a screen position and a player
 * notification type, all fixed at construction. Unlike HudNotification and TextNotification, its
 * severity cannot be passed in: the constructor always sets Information.
 */
using UnityEngine;

namespace PeldaNor
{
    /// <summary>
    ///     <para>A notification that is used to provide help contextually while playing.</para>
    /// </summary>
    public class HelpNotification : INotification
    {
        private readonly string text;
        private readonly float duration;
        private readonly Vector2 screenPosition;
        private readonly PlayerNotificationEventData.PlayerNotificationType notificationType;

        public HelpNotification(string text, float duration, Vector2 screenPosition,
            PlayerNotificationEventData.PlayerNotificationType notificationType)
        {
            this.text = text;
            this.duration = duration;
            this.screenPosition = screenPosition;
            this.notificationType = notificationType;
            // Severity is get-only, so this constructor assignment is the only place it is set.
            Severity = NotificationSeverity.Information;
        }

        public string Text => text;
        public float Duration => duration;
        public Vector2 ScreenPosition => screenPosition;
        public PlayerNotificationEventData.PlayerNotificationType NotificationType => notificationType;

        public NotificationSeverity Severity { get; }
    }
}
