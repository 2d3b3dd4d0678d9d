/*
 * Base for widgets that display an INotification and can be hidden again.
 */
namespace PeldaNor
{
	public abstract class NotificationWidget : UnityEngine.MonoBehaviour
	{
		public abstract void Show(INotification notification);
		public abstract void Hide();
	}
}
