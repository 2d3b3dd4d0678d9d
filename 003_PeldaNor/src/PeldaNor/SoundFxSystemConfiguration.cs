using UnityEngine;
using valsanix.framework.core;
using valsanix.framework.services.audio;
using PeldaNor.Framework;

namespace PeldaNor
{
    /// <summary>
    /// Holds the audio source used to play sound effects.
    /// </summary>
    public class SoundFxSystemConfiguration : ISystemConfiguration
    {
        public AudioSource fxAudioSource;
    }
}
