using UnityEngine;

namespace PeldaNor
{
	/// <summary>
	/// Payload: spawn weapon, the archetype it spawned, and the target point.
	/// </summary>
	public class SpawnWeaponFiredEventData
	{
		public SpawnWeaponComponent weaponComponent;
		public Archetype archetypeSpawned;
		public Vector3 target;
	}
}
