using UnityEngine;

namespace PeldaNor
{
	/// <summary>
	/// Payload naming the triggered spawn weapon and its target point.
	/// </summary>
	public class SpawnWeaponTriggeredEventData
	{
		public SpawnWeaponComponent weaponComponent;
		public Vector3 target;
	}
}
