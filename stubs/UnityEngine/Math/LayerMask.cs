// Stand-in for UnityEngine.LayerMask: a bit mask of layers, interchangeable with int.
namespace UnityEngine
{
    public struct LayerMask
    {
        private int _mask;

        public int value { get { return _mask; } }

        public static implicit operator LayerMask(int intVal)
        {
            LayerMask mask;
            mask._mask = intVal;
            return mask;
        }

        public static implicit operator int(LayerMask mask) { return mask._mask; }
    }
}
