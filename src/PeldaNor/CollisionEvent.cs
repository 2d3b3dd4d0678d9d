/*
 * Carries a collision together with the object that was hit and the contact point.
 */
using UnityEngine;

namespace PeldaNor
{
    public class CollisionEvent : AbstractEvent<Collision>
    {
        public CollisionEvent(Collision source, GameObject target, Vector3 hitPoint) : base(source)
        {
            Target = target;
            HitPoint = hitPoint;
        }

        public GameObject Target { get; }
        public Vector3 HitPoint { get; }
    }
}
