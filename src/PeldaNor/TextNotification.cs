namespace PeldaNor
{
    /// <summary>
    ///     <para>A notification that is used to provide notification in the notification area.</para>
    /// </summary>
    public class TextNotification : INotification
    {
        /// <summary>
        /// Severity defaults to Warning when omitted, matching HudNotification; only the
        /// destination area differs.
        /// </summary>
        public TextNotification(string text, float duration, NotificationSeverity severity = NotificationSeverity.Warning)
        {
            Text = text;
            Duration = duration;
            Severity = severity;
        }

        public string Text { get; }
        public float Duration { get; }
        public NotificationSeverity Severity { get; }
    }
}
