// Stand-in for SmoothMoves' AnimationManager: the scene-wide list of bone animations, made on demand.
using System.Collections.Generic;
using UnityEngine;

namespace SmoothMoves
{
    public class AnimationManager : MonoBehaviour
    {
        private static AnimationManager _instance;

        internal readonly List<BoneAnimation> boneAnimations = new List<BoneAnimation>();

        static AnimationManager()
        {
            Player.AtReset(() => _instance = null);
        }

        // The manager, created on an object of its own (kept across scene loads) the first time.
        public static AnimationManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    GameObject go = new GameObject("AnimationManager");
                    DontDestroyOnLoad(go);
                    _instance = go.AddComponent<AnimationManager>();
                }
                return _instance;
            }
        }

        public void AddBoneAnimation(BoneAnimation boneAnimation)
        {
            if (boneAnimation != null && !boneAnimations.Contains(boneAnimation))
            {
                boneAnimations.Add(boneAnimation);
            }
        }
    }
}
