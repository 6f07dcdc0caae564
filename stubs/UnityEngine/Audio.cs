// Stand-in for the Unity engine, not the engine: there is no sound device. A clip is a named
// placeholder; Play marks the clip as playing and PlayOneShot plays nothing.
namespace UnityEngine
{
    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void PlayOneShot(AudioClip clip)
        {
        }
    }
}
