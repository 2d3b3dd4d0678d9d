namespace PeldaNor
{
    /// <summary>
    ///     <para>A notification that is used to provide notification in the HUD.</para>
    /// </summary>
    public class HudNotification : INotification
    {
        /// <summary>
        /// Severity defaults to Warning when the caller omits it, so informational HUD messages
        /// must pass it explicitly.
        /// </summary>
        public HudNotification(string text, float duration, NotificationSeverity severity = NotificationSeverity.Warning)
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
