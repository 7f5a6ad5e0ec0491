// Stand-in for SmoothMoves' UserTriggerEvent: what a clip's user trigger reports when it fires.
namespace SmoothMoves
{
    public class UserTriggerEvent
    {
        public string animationName;
        public BoneAnimation boneAnimation;
        public string tag;
    }
}
