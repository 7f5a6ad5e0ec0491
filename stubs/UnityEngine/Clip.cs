// Part of the engine stand-in: an animation clip as scene data (a name, a length, looping or not, events
// named at times) and where it is in time. The Animator plays these, and so does SmoothMoves' BoneAnimation.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    internal sealed class Clip
    {
        internal readonly string name;
        internal readonly float length;
        internal readonly bool loop;
        // In time order, each within the clip.
        private readonly List<KeyValuePair<float, string>> events = new List<KeyValuePair<float, string>>();
        internal float time;
        internal bool playing;
        // True while an event at the current time has not been passed yet (fresh start or wrap).
        internal bool atStart;

        internal Clip(string name, float length, bool loop, IEnumerable<(float time, string name)> events)
        {
            this.name = name;
            this.length = Mathf.Max(0f, length);
            this.loop = loop;
            foreach (var e in events.OrderBy(x => x.time))
                this.events.Add(new KeyValuePair<float, string>(Mathf.Clamp(e.time, 0f, this.length), e.name));
        }

        internal void Rewind()
        {
            time = 0f;
            atStart = true;
        }

        // Advances the clip by dt: a looping clip wraps (its events come again on each pass), any
        // other clip stops at its end. Returns the names of the events passed, in time order.
        internal List<string> Step(float dt)
        {
            List<string> names = new List<string>();
            float from = time;
            float to = time + dt;
            bool inclusive = atStart;
            atStart = false;
            if (length <= 0f)
            {
                Collect(0f, 0f, true, names);
                time = 0f;
                playing = loop;
                return names;
            }
            while (to >= length)
            {
                Collect(from, length, inclusive, names);
                if (!loop)
                {
                    time = length;
                    playing = false;
                    return names;
                }
                to -= length;
                from = 0f;
                inclusive = true;
            }
            Collect(from, to, inclusive, names);
            time = to;
            return names;
        }

        private void Collect(float from, float to, bool inclusive, List<string> names)
        {
            foreach (KeyValuePair<float, string> e in events)
            {
                bool afterStart = inclusive ? e.Key >= from : e.Key > from;
                if (afterStart && e.Key <= to)
                    names.Add(e.Value);
            }
        }
    }
}
