// Stand-in for Unity's audio: sources and clips keep their settings and play nothing.
namespace UnityEngine
{
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume = 1f;
        public bool mute, loop;

        // True from PlayDelayed until Stop (a looping clip never ends; a clip is never heard).
        public bool isPlaying { get; private set; }

        public void PlayDelayed(float delay) => isPlaying = clip != null;
        public void Stop() => isPlaying = false;
        public void PlayOneShot(AudioClip clip, float volumeScale = 1f) { }
    }
}
