/*
 * Events carrying a TurretRotation source: the started event holds the angle requested, and the
 * finished event holds whether that angle was reached.
 */
using UnityEngine;

namespace PeldaNor
{
    // Event definition
    public class TurretRotationFinishedEvent : AbstractEvent<TurretRotation>
    {
        public bool TargetAngleReached { get; }

        public TurretRotationFinishedEvent(TurretRotation source, bool targetAngleReached) : base(source) {
            TargetAngleReached = targetAngleReached;
        }
    }

    public class TurretRotationStartedEvent : AbstractEvent<TurretRotation>
    {
        public float TargetAngle { get; }

        public TurretRotationStartedEvent(TurretRotation source, float targetAngle) : base(source) {
            TargetAngle = targetAngle;
        }
    }
}
