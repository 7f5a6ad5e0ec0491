// Stand-in for uGUI's Graphic: a drawable UI element with a tint colour and a RectTransform.
namespace UnityEngine.UI
{
    public class Graphic : EventSystems.UIBehaviour
    {
        private Color _color = Color.white;

        public Color color
        {
            get { return _color; }
            set { _color = value; }
        }

        // The RectTransform on the element's object (null when the object has a plain Transform).
        public RectTransform rectTransform
        {
            get { return GetComponent<RectTransform>(); }
        }
    }
}
