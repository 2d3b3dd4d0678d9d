/*
 * Runs the jump sequence for ships whose drive is triggered through the event bus. Activation
 * removes the ship's spawned barrier, makes it invulnerable, gives it a lifespan slightly longer
 * than the activation duration, stamps the time and adds the drive to a pending set. Update fires
 * each pending drive once its activation duration has elapsed, setting the ship's forward velocity
 * and removing it from the set. The set also stops a second trigger from restarting a drive
 * already in progress.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace PeldaNor {
    public class JumpDriveSystem : SimpleSystem {
        private readonly HashSet<JumpDriveComponent> activatedJumpDriveComponents;

        public JumpDriveSystem() {
            activatedJumpDriveComponents = new HashSet<JumpDriveComponent>();
        }

        protected override void OnSystemRegistered() {
            SystemEventBus.JumpDriveTriggeredEvent.Subscribe(OnJumpDriveTriggered);
        }

        public override void OnSystemUnRegistered() {
            SystemEventBus.JumpDriveTriggeredEvent.Unsubscribe(OnJumpDriveTriggered);
        }

        public override void Update() {
            if (activatedJumpDriveComponents.Count > 0) {
                // Iterating over a copy lets drives be removed from the set inside the loop.
                foreach (JumpDriveComponent jumpDriveComponent in activatedJumpDriveComponents.ToList()) {
                    // Example: activated at time 10 with duration 2, the drive fires on the first
                    // Update at or after time 12, while its lifespan was set to 2.15.
                    if (jumpDriveComponent.lastActivationTime + jumpDriveComponent.activationDuration <= Clock.GetNormalizedTime()) {
                        FireJumpDrive(jumpDriveComponent);
                        activatedJumpDriveComponents.Remove(jumpDriveComponent);
                    }
                }
            }
        }

        private void ActivateJumpDrive(JumpDriveComponent jumpDriveComponent) {
            WeaponLogic.DestroySpawnedBarrier(jumpDriveComponent); // spawned barrier are immune and will capture jump drive's trigger
            jumpDriveComponent.gameObject.AddComponent<InvulnerabilityComponent>();
            jumpDriveComponent.gameObject.AddComponent<LifespanComponent>().lifespan = jumpDriveComponent.activationDuration + 0.15f; // offset to match animation ending

            // The timestamp is taken at activation, so Update measures the duration from this
            // moment.
            jumpDriveComponent.lastActivationTime = Clock.GetNormalizedTime();
            activatedJumpDriveComponents.Add(jumpDriveComponent);
            SystemEventBus.JumpDriveActivatedEvent.Invoke(new JumpDriveActivatedEventData { jumpDriveComponent = jumpDriveComponent });
        }

        private void FireJumpDrive(JumpDriveComponent jumpDriveComponent) {
            // Firing only sets the z component of linear velocity to 25; the other components are
            // left as they were.
            jumpDriveComponent.GetComponent<MovementComponent>().linearVelocity.z = 25f;
            SystemEventBus.JumpDriveFiredEvent.Invoke(new JumpDriveFiredEventData { jumpDriveComponent = jumpDriveComponent });
        }

        private void OnJumpDriveTriggered(JumpDriveTriggeredEventData eventData) {
            // A ship without a jump drive does not jump, and a drive already activated keeps its
            // first activation.
            if (eventData.jumpDriveComponent != null && !activatedJumpDriveComponents.Contains(eventData.jumpDriveComponent)) {
                ActivateJumpDrive(eventData.jumpDriveComponent);
            }
        }
    }
}
