// Stand-in for uGUI's UIBehaviour: the MonoBehaviour base of every uGUI component.
namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour
    {
    }
}
