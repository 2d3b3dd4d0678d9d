using UnityEngine;

namespace PeldaNor
{
	/// <summary>
	/// Payload naming the skill weapon activated and its target object.
	/// </summary>
	public class SkillWeaponActivatedEventData
	{
		public SkillWeaponComponent weaponComponent;
		public GameObject target;
	}
}
