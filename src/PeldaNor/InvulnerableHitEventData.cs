/*
 * Payload naming the invulnerability component that was hit and where.
 */
using UnityEngine;

namespace PeldaNor
{
	public class InvulnerableHitEventData
	{
		public InvulnerabilityComponent invulnerabilityComponent;
		public Vector3 collisionPoint;
	}
}
