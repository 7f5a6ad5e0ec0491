// Stand-in for prime31 UIToolkit's Easing: easing curves mapping 0..1 progress to 0..1.
using System;

public static class Easing
{
    public static class Linear
    {
        public static float easeInOut(float t)
        {
            return t;
        }
    }

    public static class Quartic
    {
        public static float easeInOut(float t)
        {
            if (t < 0.5f)
            {
                return 8f * t * t * t * t;
            }
            float u = t - 1f;
            return 1f - 8f * u * u * u * u;
        }
    }

    public static class Sinusoidal
    {
        public static float easeOut(float t)
        {
            return (float)Math.Sin(t * Math.PI * 0.5);
        }
    }
}
