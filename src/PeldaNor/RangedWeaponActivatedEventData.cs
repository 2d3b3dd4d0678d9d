using UnityEngine;

namespace PeldaNor
{
	/// <summary>
	/// Payload naming the ranged weapon activated and its target object.
	/// </summary>
	public class RangedWeaponActivatedEventData
	{
		public RangedWeaponComponent weaponComponent;
		public GameObject target;
	}
}
