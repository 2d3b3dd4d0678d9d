using UnityEngine;

namespace PeldaNor
{
	/// <summary>
	/// Payload naming a skill weapon that failed and why: cooldown, energy or uses.
	/// </summary>
	public class SkillWeaponFailedEventData
	{
		public enum FailedReason { InCooldown, NotEnoughEnergy, NotEnoughUses }

		public SkillWeaponComponent weaponComponent;
		public FailedReason reason;
	}
}
