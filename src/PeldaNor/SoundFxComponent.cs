/*
 * Clips for created, damaged, destroyed and expired events; a runtime flag records the expired
 * clip played.
 */
using UnityEngine;

namespace PeldaNor {
    [DisallowMultipleComponent]
    public class SoundFxComponent : SystemComponent {
        public AudioClip createdAudio;
        public AudioClip damagedAudio;
        public AudioClip destroyedAudio;
        public AudioClip expiredAudio;
        [HideInInspector] public bool expiredAudioPlayed;
    }
}
