/*
 * A notification has a duration and a NotificationSeverity.
 */
namespace PeldaNor {
    public interface INotification {
        float Duration { get; }

        NotificationSeverity Severity { get; }
    }
}
