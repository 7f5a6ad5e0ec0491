// Stand-in for uGUI's BaseRaycaster: the base of the event system's pointer raycasters.
namespace UnityEngine.EventSystems
{
    public class BaseRaycaster : UIBehaviour
    {
    }
}
