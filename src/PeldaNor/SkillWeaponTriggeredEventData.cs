using UnityEngine;

namespace PeldaNor
{
	/// <summary>
	/// Payload naming the triggered skill weapon and its target object.
	/// </summary>
	public class SkillWeaponTriggeredEventData
	{
		public SkillWeaponComponent weaponComponent;
		public GameObject target;
	}
}
