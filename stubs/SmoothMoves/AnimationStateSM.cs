// Stand-in for SmoothMoves' AnimationStateSM: one clip of a bone animation and where it is in time.
using UnityEngine;

namespace SmoothMoves
{
    public class AnimationStateSM
    {
        internal const float FramesPerSecond = 30f;

        internal readonly Clip clip;

        internal AnimationStateSM(Clip clip)
        {
            this.clip = clip;
        }

        // The clip's time in frames at 30 fps.
        public float frame
        {
            get { return clip.time * FramesPerSecond; }
            set
            {
                clip.time = value / FramesPerSecond;
                clip.atStart = false;
            }
        }
    }
}
