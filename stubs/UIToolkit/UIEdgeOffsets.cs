// Stand-in for prime31 UIToolkit's UIEdgeOffsets: pixels added on each side of a touch area.
public struct UIEdgeOffsets
{
    internal int top;
    internal int left;
    internal int bottom;
    internal int right;

    public UIEdgeOffsets(int offsetForAllSides)
    {
        top = offsetForAllSides;
        left = offsetForAllSides;
        bottom = offsetForAllSides;
        right = offsetForAllSides;
    }
}
