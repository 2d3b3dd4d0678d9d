/*
 * Two notification severities: Information is 0 and Warning is 1.
 */
namespace PeldaNor {
    public enum NotificationSeverity {
        Information = 0,
        Warning = 1
    }
}
