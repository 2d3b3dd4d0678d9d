/*
 * Turns objects with a RotateToComponent about the vertical axis toward their target entity every
 * frame. Components enter and leave a set through the registration callbacks, and Update walks
 * that set, skipping entries that have no target. Rotate keeps the current pitch and roll, works
 * out the yaw toward the target, and slerps toward it so the turn runs at roughly the component's
 * rotation speed.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PeldaNor
{
    public class RotateToSystem : SimpleSystem
    {
        /// <summary>
        /// Because this is a set, registering the same component twice still gives one entry.
        /// </summary>
        private HashSet<RotateToComponent> rotateToComponents;

        public RotateToSystem()
        {
            rotateToComponents = new HashSet<RotateToComponent>();
        }


        public override void OnComponentRegistered(SystemComponent component)
        {
            if (typeof(RotateToComponent).IsInstanceOfType(component))
            {
                rotateToComponents.Add((RotateToComponent)component);
            }
        }

        public override void OnComponentUnregistered(SystemComponent component)
        {
            if (typeof(RotateToComponent).IsInstanceOfType(component))
            {
                rotateToComponents.Remove((RotateToComponent)component);
            }
        }

        public override void Update()
        {
            foreach (RotateToComponent rotateToComponent in rotateToComponents)
            {
                // A component with a null target stays in the set and starts turning again once a
                // target is assigned.
                if (rotateToComponent.targetEntity != null)
                {
                    Rotate(rotateToComponent);
                }
            }
        }

        private void Rotate(RotateToComponent rotateToComponent)
        {
            float destinationRotationY = GameUtils.YawToTarget(rotateToComponent.transform.position, rotateToComponent.targetEntity.transform.position);
            // When the object already faces the target within the Approximately tolerance, the
            // work is skipped, which also keeps a near-zero angle out of the division below.
            if (!GameUtils.Approximately(rotateToComponent.transform.rotation.eulerAngles.y, destinationRotationY))
            {
                Quaternion destinationRotation = Quaternion.Euler(rotateToComponent.transform.rotation.eulerAngles.x,
                    destinationRotationY, rotateToComponent.transform.rotation.eulerAngles.z);

                float destinationAngle = Quaternion.Angle(rotateToComponent.transform.rotation, destinationRotation);
                // This is the time to finish the turn at rotationSpeed degrees per second, since
                // Quaternion.Angle returns degrees. The frame's share of that time, capped at 1,
                // becomes the slerp fraction. For example, 90 degrees at 180 per second gives 0.5
                // s, so a 0.02 s frame moves 0.04 of the way.
                float waitTime = destinationAngle / rotateToComponent.rotationSpeed;
                float normalizedT = Mathf.Min(1f, Time.deltaTime / waitTime);
                rotateToComponent.transform.rotation = Quaternion.Slerp(rotateToComponent.transform.rotation, destinationRotation, normalizedT);
            }
        }
    }
}
