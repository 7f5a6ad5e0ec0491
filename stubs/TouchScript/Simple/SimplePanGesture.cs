// Stand-in for TouchScript's simple pan gesture (TouchScript.Gestures.Simple): a PanGesture.
namespace TouchScript.Gestures.Simple
{
    public class SimplePanGesture : PanGesture
    {
    }
}
