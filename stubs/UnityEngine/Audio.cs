// Stand-ins for the engine's audio: no sound is made; sources keep their clip, volume and playing
// state, and a clip that does not loop stops when its length has played.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class AudioSource : Behaviour
    {
        private static readonly List<AudioSource> playing = new List<AudioSource>();
        private float playedTime;
        private float _volume = 1f;

        public AudioClip clip { get; set; }
        // As in the engine, the volume stays between 0 and 1.
        public float volume
        {
            get { return _volume; }
            set { _volume = Mathf.Clamp01(value); }
        }
        public bool loop { get; set; }
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            playedTime = 0f;
            if (!playing.Contains(this))
                playing.Add(this);
        }

        public void PlayOneShot(AudioClip clip) { }

        public void Stop()
        {
            isPlaying = false;
            playing.Remove(this);
        }

        internal static void Advance(float dt)
        {
            foreach (AudioSource s in playing.ToArray())
            {
                s.playedTime += dt;
                if (s.destroyed || s.clip != null && !s.loop && s.playedTime >= s.clip.length)
                    s.Stop();
            }
        }

        internal static void Reset()
        {
            playing.Clear();
        }
    }

    public sealed class AudioClip : Object
    {
        // Clips are scene data: a name and a length in seconds.
        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }

        public float length { get; }
    }

    public sealed class AudioListener : Behaviour { }
}
