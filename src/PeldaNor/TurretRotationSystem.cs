/*
 * Turns registered turrets toward a target yaw angle over several frames. A rotation-triggered
 * event from the bus stores the target angle on the turret's component and marks it rotating. Each
 * Update then moves every rotating turret one step toward that angle. When a step reaches the
 * angle, the system clears the flag and publishes a rotation-finished event. All per-turret state
 * lives on the component, so the system itself keeps only the set of turrets.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PeldaNor
{
    public class TurretRotationSystem : SimpleSystem
    {
        /// <summary>
        /// A set, so a turret registered twice is held only once.
        /// </summary>
        private readonly HashSet<TurretComponent> turretComponents;

        public TurretRotationSystem()
        {
            turretComponents = new HashSet<TurretComponent>();
        }

        protected override void OnSystemRegistered()
        {
            SystemEventBus.TurretRotationTriggeredEvent.Subscribe(OnTurretRotationTriggered);
        }

        public override void OnSystemUnRegistered()
        {
            SystemEventBus.TurretRotationTriggeredEvent.Unsubscribe(OnTurretRotationTriggered);
        }

        public override void OnComponentRegistered(SystemComponent component)
        {
            AddComponent(component, turretComponents);
        }

        public override void OnComponentUnregistered(SystemComponent component)
        {
            RemoveComponent(component, turretComponents);
        }

        public override void Update()
        {
            foreach (var turretComponent in turretComponents)
                if (turretComponent.isRotating)
                    RotateTurret(turretComponent);
        }

        private void OnTurretRotationTriggered(TurretRotationTriggeredEventData eventData)
        {
            StartTurretRotation(eventData.turretComponent, eventData.targetAngle);
        }

        /// <summary>
        /// A trigger that arrives while the turret is already turning only replaces the target, and
        /// the next Update steers toward the new angle.
        /// </summary>
        private void StartTurretRotation(TurretComponent turretComponent, float targetAngle)
        {
            turretComponent.targetAngle = targetAngle;
            turretComponent.isRotating = true;
        }

        private void RotateTurret(TurretComponent turretComponent)
        {
            // Only the Y (yaw) Euler angle changes; X and Z keep the turret's current values.
            var targetRotation = Quaternion.Euler(turretComponent.transform.rotation.eulerAngles.x,
                turretComponent.targetAngle, turretComponent.transform.rotation.eulerAngles.z);

            // Remaining angle in degrees divided by rotationSpeed, e.g. 90 degrees left at 45 per
            // second gives 2 seconds.
            var totalRotationTime = Quaternion.Angle(turretComponent.transform.rotation, targetRotation) /
                                    turretComponent.rotationSpeed;

            // Fraction of the remaining turn covered this frame: with 2 s left and a 0.02 s frame,
            // t = 0.01. If the angle is already 0, the division by 0 yields infinity and Min
            // clamps t to 1.
            var t = Mathf.Min(1f, Time.deltaTime / totalRotationTime);

            turretComponent.transform.rotation =
                Quaternion.Slerp(turretComponent.transform.rotation, targetRotation, t);

            // t reaches 1 only when the remaining time is no more than one frame, so this last
            // Slerp lands exactly on the target.
            if (GameUtils.Approximately(t, 1f))
                FinishTurretRotation(turretComponent);
        }

        private void FinishTurretRotation(TurretComponent turretComponent)
        {
            turretComponent.isRotating = false;

            SystemEventBus.TurretRotationFinishedEvent.Invoke(new TurretRotationFinishedEventData
            {
                targetAngleReached = true,
                turretComponent = turretComponent
            });
        }
    }
}
