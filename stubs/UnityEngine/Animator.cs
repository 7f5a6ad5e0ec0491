// Stand-in for the engine's Animator: its clips are scene data, one per trigger name (AddClip: a length
// and events, a function name at a time). SetTrigger plays that trigger's clip from its start in place
// of the one playing; as the clip's time passes each event is sent to the object's scripts, as the
// engine's animation events are. A trigger with no clip changes nothing.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Animator : Behaviour
    {
        private static readonly List<Animator> playing = new List<Animator>();
        private readonly Dictionary<string, Clip> clips = new Dictionary<string, Clip>();
        private Clip current;
        // Bumped by every SetTrigger, so an event that sets a trigger ends the step.
        private int generation;

        static Animator()
        {
            Player.AtReset(playing.Clear);
        }

        // Scene data: the clip that a trigger plays, with its events.
        public void AddClip(string trigger, float length, params (float time, string function)[] events)
        {
            clips[trigger] = new Clip(trigger, length, false, events);
        }

        public void SetTrigger(string name)
        {
            if (!clips.TryGetValue(name, out Clip clip))
                return;
            clip.Rewind();
            clip.playing = true;
            current = clip;
            generation++;
            if (!playing.Contains(this))
                playing.Add(this);
        }

        // The animation step, after Update: the playing clips of enabled animators advance.
        internal static void Advance(float dt)
        {
            foreach (Animator animator in playing.ToArray())
                if (!animator.destroyed && animator.enabled && animator.gameObject.activeInHierarchy)
                    animator.Step(dt);
            playing.RemoveAll(a => a.destroyed || !a.current.playing);
        }

        private void Step(float dt)
        {
            int now = generation;
            foreach (string function in current.Step(dt))
            {
                gameObject.SendMessage(function);
                if (generation != now || destroyed)
                    return;
            }
        }
    }
}
