/*
 * Serializable pairing of an audio clip with a volume, default 1.
 */
using System;
using UnityEngine;

namespace PeldaNor
{
    [Serializable]
    public class SoundFxEffect
    {
        public AudioClip audioClip;
        public float volume = 1.0F;
    }
}
