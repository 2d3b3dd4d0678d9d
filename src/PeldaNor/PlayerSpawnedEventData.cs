using UnityEngine;

namespace PeldaNor
{
	/// <summary>
	/// Payload naming the newly spawned player component.
	/// </summary>
	public class PlayerSpawnedEventData
	{
		public PlayerComponent playerComponent;
	}
}
