// Stand-in plumbing for SmoothMoves: moves one clip through time and lists the user triggers crossed.
using System.Collections.Generic;

namespace SmoothMoves
{
    internal static class ClipStepper
    {
        // Advances the clip by dt: a looping clip wraps (its triggers fire again on each pass), any
        // other clip stops at its end. Returns the tags of the triggers crossed, in time order.
        internal static List<string> Step(AnimationStateSM state, float dt)
        {
            List<string> tags = new List<string>();
            float from = state.time;
            float to = state.time + dt;
            bool inclusive = state.atStart;
            state.atStart = false;
            if (state.length <= 0f)
            {
                Collect(state, 0f, 0f, true, tags);
                state.time = 0f;
                state.playing = state.loop;
                return tags;
            }
            while (to >= state.length)
            {
                Collect(state, from, state.length, inclusive, tags);
                if (!state.loop)
                {
                    state.time = state.length;
                    state.playing = false;
                    return tags;
                }
                to -= state.length;
                from = 0f;
                inclusive = true;
            }
            Collect(state, from, to, inclusive, tags);
            state.time = to;
            return tags;
        }

        private static void Collect(AnimationStateSM state, float from, float to, bool inclusive, List<string> tags)
        {
            foreach (KeyValuePair<float, string> trigger in state.userTriggers)
            {
                bool afterStart = inclusive ? trigger.Key >= from : trigger.Key > from;
                if (afterStart && trigger.Key <= to)
                {
                    tags.Add(trigger.Value);
                }
            }
        }
    }
}
