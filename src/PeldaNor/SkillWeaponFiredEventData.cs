using UnityEngine;

namespace PeldaNor
{
	/// <summary>
	/// Payload naming the skill weapon that fired and its target object.
	/// </summary>
	public class SkillWeaponFiredEventData
	{
		public SkillWeaponComponent weaponComponent;
		public GameObject target;
	}
}
