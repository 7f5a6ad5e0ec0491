// Stand-in for uGUI's ScrollRect: a scroll view, switched on and off by the game.
namespace UnityEngine.UI
{
    public class ScrollRect : EventSystems.UIBehaviour
    {
    }
}
