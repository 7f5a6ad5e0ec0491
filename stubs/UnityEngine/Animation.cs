// Stand-ins for the engine's Animation (no clips run) and ParticleSystem (the state the scripts set is kept).
using System.Collections;

namespace UnityEngine
{
    public sealed class Animation : Behaviour, IEnumerable
    {
        // No clip plays here, so there is nothing to stop.
        public void Stop() { }

        public IEnumerator GetEnumerator()
        {
            return new object[0].GetEnumerator();
        }
    }

    public sealed class ParticleSystem : Component
    {
        // Systems play on awake, as the engine's default is.
        internal bool isPlaying { get; private set; } = true;
        public bool enableEmission { get; set; } = true;

        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public bool IsAlive() { return isPlaying; }
    }
}
