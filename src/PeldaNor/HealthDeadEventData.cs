/*
 * Payload: the health component that died, its damage source and the damage.
 */
using UnityEngine;

namespace PeldaNor
{
	public class HealthDeadEventData
	{
		public HealthComponent healthComponent;
		public DamageComponent cause;
		public int damage;
	}
}
