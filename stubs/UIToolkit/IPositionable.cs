// Stand-in for prime31 UIToolkit's IPositionable: something the positioning extensions can place.
public interface IPositionable
{
}
