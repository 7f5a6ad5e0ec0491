// Stand-in for uGUI's Scrollbar: a handle position from 0 to 1.
namespace UnityEngine.UI
{
    public class Scrollbar : Selectable
    {
        private float _value;

        // Clamped to 0..1 as the real control does.
        public float value
        {
            get { return _value; }
            set { _value = value < 0f ? 0f : (value > 1f ? 1f : value); }
        }
    }
}
