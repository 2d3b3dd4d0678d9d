using UnityEngine;

namespace PeldaNor
{
	/// <summary>
	/// Payload naming a ranged weapon that failed and why: cooldown or insufficient energy.
	/// </summary>
	public class RangedWeaponFailedEventData 
	{
		public enum FailedReason { IN_COOLDOWN, NOT_ENOUGH_ENERGY }

		public RangedWeaponComponent weaponComponent;
		public FailedReason reason;
	}
}
