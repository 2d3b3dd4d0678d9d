/*
 * Reports a hit absorbed by an Invulnerability, with the world collision point.
 */
using UnityEngine;

namespace PeldaNor
{
    public class InvulnerableHitEvent : AbstractEvent<Invulnerability>
    {
        public InvulnerableHitEvent(Invulnerability source, Vector3 collisionPoint) : base(source)
        {
            CollisionPoint = collisionPoint;
        }

        public Vector3 CollisionPoint { get; }
    }

}
