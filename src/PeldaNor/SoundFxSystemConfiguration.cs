/*
 * Configuration that supplies a single Unity AudioSource to a system.
 */
using UnityEngine;

namespace PeldaNor
{
    public class SoundFxSystemConfiguration : ISystemConfiguration
    {
        public AudioSource fxAudioSource;
    }
}
