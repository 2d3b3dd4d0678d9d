using UnityEngine;

namespace PeldaNor
{
	/// <summary>
	/// Payload naming the triggered ranged weapon and its target object.
	/// </summary>
	public class RangedWeaponTriggeredEventData
	{
		public RangedWeaponComponent weaponComponent;
		public GameObject target;
	}
}
