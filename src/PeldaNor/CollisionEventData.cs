/*
 * Payload of CollisionEvent: the two colliding GameObjects and the contact point.
 */
using UnityEngine;

namespace PeldaNor
{
	public class CollisionEventData
	{
		public GameObject gameObjectA;
		public GameObject gameObjectB;
		public Vector3 collisionPoint;
	}
}
