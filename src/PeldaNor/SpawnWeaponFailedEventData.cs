using UnityEngine;

namespace PeldaNor
{
	/// <summary>
	/// Payload naming a spawn weapon that failed: cooldown or insufficient energy.
	/// </summary>
	public class SpawnWeaponFailedEventData 
	{
		public enum FailedReason { IN_COOLDOWN, NOT_ENOUGH_ENERGY }

		public SpawnWeaponComponent weaponComponent;
		public FailedReason reason;
	}
}
