/*
 * Payload: damaged health component, damage source, amount and contact point.
 */
using UnityEngine;

namespace PeldaNor
{
	public class HealthDamagedEventData
	{
		public HealthComponent healthComponent;
		public DamageComponent cause;
		public int damage;
		public Vector3 collisionPoint;
	}
}
