using UnityEngine;

namespace PeldaNor
{
	/// <summary>
	/// Payload for a player message: its text, duration, screen position and notification kind, one
	/// of Help, LeftArrow or RightArrow.
	/// </summary>
	public class PlayerNotificationEventData
	{
		public enum PlayerNotificationType
		{
			Help,
			LeftArrow,
			RightArrow
		}

		public PlayerComponent playerComponent;
		public string message;
		public float duration;
		public Vector2 screenPosition;
		public PlayerNotificationType notificationType;
	}
}
