// Stand-in for SmoothMoves' AnimationStateSM: one clip of a bone animation and where it is in time.
using System.Collections.Generic;

namespace SmoothMoves
{
    public class AnimationStateSM
    {
        internal const float FramesPerSecond = 30f;

        internal string name;
        internal float length;
        internal bool loop;
        internal readonly List<KeyValuePair<float, string>> userTriggers = new List<KeyValuePair<float, string>>();
        internal float time;
        internal bool playing;
        // True while a trigger at the current time has not been passed yet (fresh start or wrap).
        internal bool atStart;

        // The clip's time in frames at 30 fps.
        public float frame
        {
            get { return time * FramesPerSecond; }
            set
            {
                time = value / FramesPerSecond;
                atStart = false;
            }
        }
    }
}
