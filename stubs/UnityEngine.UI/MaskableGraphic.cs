// Stand-in for uGUI's MaskableGraphic: a Graphic that a mask may clip (no clipping here).
namespace UnityEngine.UI
{
    public class MaskableGraphic : Graphic
    {
    }
}
