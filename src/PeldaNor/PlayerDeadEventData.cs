using UnityEngine;

namespace PeldaNor
{
	/// <summary>
	/// Payload naming the player component whose death is reported.
	/// </summary>
	public class PlayerDeadEventData
	{
		public PlayerComponent playerComponent;
	}
}
