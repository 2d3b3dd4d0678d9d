using UnityEngine;

namespace PeldaNor
{
	/// <summary>
	/// Payload naming the damage component that destroyed itself on damage.
	/// </summary>
	public class SelfDestroyedOnDamageEventData
	{
		public DamageComponent damageComponent;
	}
}
