// Stand-in for SmoothMoves' BoneAnimation: clips that play, advance and fire user triggers.
using System.Collections.Generic;
using UnityEngine;

namespace SmoothMoves
{
    // Clips are scene data (AddClip); one plays at a time, advancing with Time.deltaTime, and each
    // user trigger crossed goes to every registered delegate.
    public class BoneAnimation : MonoBehaviour
    {
        public Animation mAnimation;
        public AnimationStateSM[] mAnimationStates = new AnimationStateSM[0];

        private UserTriggerDelegate _userTriggers;
        // Bumped by every Play and Stop, so a trigger handler that changes clips ends the step.
        private int _generation;

        // Scene data: adds a clip (its index is the order added) with user triggers at given times.
        public void AddClip(string name, float length, bool loop, params (float time, string tag)[] userTriggers)
        {
            AnimationStateSM state = new AnimationStateSM(new Clip(name, length, loop, userTriggers));
            List<AnimationStateSM> states = new List<AnimationStateSM>(mAnimationStates);
            int index = states.FindIndex(s => s.clip.name == name);
            if (index >= 0)
            {
                states[index] = state;
            }
            else
            {
                states.Add(state);
            }
            mAnimationStates = states.ToArray();
        }

        public void RegisterUserTriggerDelegate(UserTriggerDelegate triggerDelegate)
        {
            _userTriggers += triggerDelegate;
        }

        // Plays the first clip.
        public bool Play()
        {
            if (mAnimationStates.Length == 0)
            {
                Debug.Log("BoneAnimation " + name + ": no clips to play");
                return false;
            }
            return Play(mAnimationStates[0].clip.name);
        }

        // Starts the named clip from time 0 and stops the others.
        public bool Play(string animationName)
        {
            AnimationStateSM state = Find(animationName);
            if (state == null)
            {
                Debug.Log("BoneAnimation " + name + ": no clip named " + animationName);
                return false;
            }
            foreach (AnimationStateSM other in mAnimationStates)
            {
                other.clip.playing = false;
            }
            state.clip.Rewind();
            state.clip.playing = true;
            _generation++;
            return true;
        }

        public bool IsPlaying(string animationName)
        {
            AnimationStateSM state = Find(animationName);
            return state != null && state.clip.playing;
        }

        public bool IsPlaying(int clipIndex)
        {
            return clipIndex >= 0 && clipIndex < mAnimationStates.Length && mAnimationStates[clipIndex].clip.playing;
        }

        // Stops every clip where it is (Rewind takes them back to the start).
        public void Stop()
        {
            foreach (AnimationStateSM state in mAnimationStates)
            {
                state.clip.playing = false;
            }
            _generation++;
        }

        public void Stop(int clipIndex)
        {
            if (clipIndex >= 0 && clipIndex < mAnimationStates.Length)
            {
                mAnimationStates[clipIndex].clip.playing = false;
                _generation++;
            }
        }

        public void Rewind()
        {
            foreach (AnimationStateSM state in mAnimationStates)
            {
                state.clip.Rewind();
            }
        }

        private void Awake()
        {
            mAnimation = GetComponent<Animation>();
            if (mAnimation == null)
            {
                mAnimation = gameObject.AddComponent<Animation>();
            }
        }

        private void Update()
        {
            int generation = _generation;
            foreach (AnimationStateSM state in mAnimationStates)
            {
                if (!state.clip.playing)
                {
                    continue;
                }
                foreach (string tag in state.clip.Step(Time.deltaTime))
                {
                    Fire(state.clip.name, tag);
                    if (_generation != generation)
                    {
                        return;
                    }
                }
            }
        }

        private void Fire(string animationName, string tag)
        {
            if (_userTriggers == null)
            {
                return;
            }
            UserTriggerEvent triggerEvent = new UserTriggerEvent();
            triggerEvent.animationName = animationName;
            triggerEvent.boneAnimation = this;
            triggerEvent.tag = tag;
            _userTriggers(triggerEvent);
        }

        private AnimationStateSM Find(string animationName)
        {
            foreach (AnimationStateSM state in mAnimationStates)
            {
                if (state.clip.name == animationName)
                {
                    return state;
                }
            }
            return null;
        }
    }
}
