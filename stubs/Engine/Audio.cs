// Stand-in for the engine's audio: clips are blank placeholders (Resources.Load), an AudioSource
// only logs what it plays, with its volume and mute.
using UnityEngine;

namespace UnityEngine
{
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool mute;
        public bool loop;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Debug.Log("audio: play " + (clip == null ? "nothing" : clip.name) + " volume " + volume + (mute ? " muted" : "") + (loop ? " loop" : ""));
        }

        public void Stop()
        {
            if (isPlaying) Debug.Log("audio: stop " + (clip == null ? "nothing" : clip.name));
            isPlaying = false;
        }

        public void PlayOneShot(AudioClip oneShot)
        {
            Debug.Log("audio: play " + (oneShot == null ? "nothing" : oneShot.name) + " volume " + volume + (mute ? " muted" : ""));
        }
    }
}
