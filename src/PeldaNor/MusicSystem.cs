/*
 * Plays one looping background track chosen at random from the configured clips. The constructor
 * prepares the audio source. Start plays it after a short delay and Stop halts it, and both do
 * nothing if setup was skipped.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PeldaNor
{
    public class MusicSystemConfiguration : ISystemConfiguration
    {
        public AudioSource musicAudioSource;
        public List<AudioClip> audioClips;
    }

    public class MusicSystem : System<MusicSystemConfiguration>
    {
        private AudioSource audioSource;

        public MusicSystem(MusicSystemConfiguration configuration): base(configuration)
        {
            SetUp();
        }

        public void SetUp()
        {
            // A muted source, or a null or empty clip list, leaves audioSource null.
            if (!Configuration.musicAudioSource.mute && Configuration.audioClips != null &&
                Configuration.audioClips.Count > 0)
            {
                audioSource = Configuration.musicAudioSource;
                audioSource.loop = true;
                audioSource.volume = 0.25f;
                // Random.Range with int arguments excludes the upper bound, so the index always
                // points to an existing clip.
                audioSource.clip = Configuration.audioClips[Random.Range(0, Configuration.audioClips.Count)];
            }
        }

        public override void Start()
        {
            if (audioSource != null)
            {
                audioSource.PlayDelayed(0.25f);
            }
        }

        public override void Stop()
        {
            if (audioSource != null)
            {
                audioSource.Stop();
            }
        }
    }
}
