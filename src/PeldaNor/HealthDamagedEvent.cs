/*
 * Reports damage dealt to a Health, with the hit point and the collision component that caused it.
 */
using UnityEngine;

namespace PeldaNor
{
    public class HealthDamagedEvent : AbstractEvent<Health>
    {
        public HealthDamagedEvent(Health source, int damage, Vector3 hitPoint, DamageOnCollision cause) : base(source)
        {
            Damage = damage;
            HitPoint = hitPoint;
            Cause = cause;
        }

        public int Damage { get; }
        public Vector3 HitPoint { get; }
        public DamageOnCollision Cause { get; }
    }

}
