/*
 * Turns the object about its Y axis to a requested angle over several frames, keeping its X and Z
 * euler angles. RotateTo sets the target and starts the MEC coroutine only when none is running,
 * so later calls just retarget it. OnStarted fires on every call; OnFinished fires once, when the
 * coroutine reaches the target.
 */
using System.Collections.Generic;
using System.ComponentModel;
using MEC;
using UnityEngine;

namespace PeldaNor
{
    [DisallowMultipleComponent]
    public class TurretRotation : AbstractComponent
    {
        [Header("TurretRotation")]
        public float rotationSpeed;

        private CoroutineHandle rotateCoroutine;
        private Quaternion targetRotation;

        public event System.Action<TurretRotationStartedEvent> OnStarted;
        public event System.Action<TurretRotationFinishedEvent> OnFinished;

        private void OnDestroy()
        {
            // Drops all subscribers so none outlive the component.
            OnStarted = null;
            OnFinished = null;
        }

        public void RotateTo([Description("Angle in degrees between -180 and 180")] float targetAngle)
        {
            UpdateTargetRotation(targetAngle);
            if (!rotateCoroutine.IsRunning)
            {
                rotateCoroutine = Timing.RunCoroutine(_RotateToTargetRotation().CancelWith(gameObject));
            }
            OnStarted?.Invoke(new TurretRotationStartedEvent(this, targetAngle));
        }

        private void UpdateTargetRotation(float targetAngle)
        {
            targetRotation = Quaternion.Euler(transform.rotation.eulerAngles.x, targetAngle, transform.rotation.eulerAngles.z);
        }

        private IEnumerator<float> _RotateToTargetRotation()
        {
            float lerpProgress = 0.0f;
            while (lerpProgress < 1.0f)
            {
                // Waits one frame before each step, so turning begins on the frame after RotateTo.
                yield return float.NegativeInfinity;

                // movementTime is the seconds left at rotationSpeed degrees per second: 90 degrees
                // at 45 gives 2 s, so a 0.02 s frame slerps 1% of the remaining way. At zero angle
                // the division yields infinity, the step becomes 1 and the loop ends.
                float movementTime = Quaternion.Angle(transform.rotation, targetRotation) / rotationSpeed;
                lerpProgress = Mathf.Min(1.0f, Time.deltaTime / movementTime);
                transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, lerpProgress);
            }
            OnFinished?.Invoke(new TurretRotationFinishedEvent(this, true));
        }
    }
}
