// Stand-in for SmoothMoves' UserTriggerDelegate: a listener for a bone animation's user triggers.
namespace SmoothMoves
{
    public delegate void UserTriggerDelegate(UserTriggerEvent triggerEvent);
}
