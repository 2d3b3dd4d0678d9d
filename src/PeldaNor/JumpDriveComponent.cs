/*
 * Jump drive activation duration, audio and effect, plus a runtime last-activation time.
 */
using UnityEngine;

namespace PeldaNor {
    [DisallowMultipleComponent]
    public class JumpDriveComponent : SystemComponent {
        public float activationDuration;
        public AudioClip activatedAudio;
        public GameObject activatedEffect;
        [HideInInspector] public float lastActivationTime;
    }
}
