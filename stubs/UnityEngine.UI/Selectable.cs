// Stand-in for uGUI's Selectable: the base of interactive controls such as Scrollbar.
namespace UnityEngine.UI
{
    public class Selectable : EventSystems.UIBehaviour
    {
    }
}
