// Stand-in for uGUI's GraphicRaycaster: a canvas's pointer raycaster, enabled or not.
namespace UnityEngine.UI
{
    public class GraphicRaycaster : EventSystems.BaseRaycaster
    {
    }
}
