/*
 * Runs one eased animation of a float: SetAnimation stores start, change, duration, curve and the
 * current time, and GetDelta evaluates the curve at the time elapsed since then. GetDelta returns
 * the eased value itself, start plus the eased share of the change. The static functions take
 * time, start, change and duration.
 */
using UnityEngine;

public class UITweens : MonoBehaviour

{
    private float _StartPosition;
    private float _Distance; // DistanceToMove
    private float _Duration = 2f;
	public enum AnimationEaseType { None, QuadEaseOut, QuadEaseInOut, ElasticEaseOut, ExpoEaseOut, SineEaseOut, SineEaseInOut, BackEaseOut, BackEaseInOut }
    private AnimationEaseType _animationType; // AnimationType -> AnimationEaseType.None
    private float _TimeStamp; // Time at which the first time animation got invoked
   
    // Use this for initialization
    void Start () 
    {
	}
	
	// Update is called once per frame
	void Update () 
    {
	}

    // Set Animation
    public void SetAnimation(AnimationEaseType type, float start, float distance, float duration)
    {
        _StartPosition = start;
		_Distance = distance;
		_animationType = type;
		_TimeStamp = Time.time;
		_Duration = duration;
    }

    // End Animation
    public bool IsEnded()
    {
		return (Time.time - _TimeStamp >= _Duration) ? true : false;
    }
	
	// Get Animation Type
	public AnimationEaseType GetType()
	{
		return _animationType;
	}
	
    // Get Delta with t-1 value and t value
    public float GetDelta()
    {
		float delta = 0f;
		
		switch(_animationType)
		{
			case AnimationEaseType.ElasticEaseOut:
			delta = ElasticEaseOut(Time.time - _TimeStamp , _StartPosition, _Distance, _Duration);
			break;
			
			case AnimationEaseType.QuadEaseOut:
			delta = QuadEaseOut(Time.time - _TimeStamp , _StartPosition, _Distance, _Duration);
			break;
			
			case AnimationEaseType.ExpoEaseOut:
			delta = ExpoEaseOut(Time.time - _TimeStamp , _StartPosition, _Distance, _Duration);
			break;

			case AnimationEaseType.SineEaseOut:
			delta = SineEaseOut(Time.time - _TimeStamp, _StartPosition, _Distance, _Duration);
			break;

			case AnimationEaseType.BackEaseInOut:
			delta = BackEaseInOut(Time.time - _TimeStamp, _StartPosition, _Distance, _Duration);
			break;

			case AnimationEaseType.BackEaseOut:
			delta = BackEaseOut(Time.time - _TimeStamp, _StartPosition, _Distance, _Duration);
			break;

			case AnimationEaseType.QuadEaseInOut:
			delta = QuadEaseInOut(Time.time - _TimeStamp, _StartPosition, _Distance, _Duration);
			break;

			case AnimationEaseType.SineEaseInOut:
			delta = SineEaseInOut(Time.time - _TimeStamp, _StartPosition, _Distance, _Duration);
			break;

            // None, and any value not listed, returns 0 rather than the start value.
            default:
            break;
		}
		return delta;
    }

    
    /*
    * Ease Functions
    */
    /*
    t : current time
    b : start val
    c : change in valu
    d : duration
    */
	public static float QuadEaseOut(float t, float b, float c, float d) {
		// With t scaled to 0..1 the value is b + c·t·(2 − t); halfway, t = 0.5 gives b + 0.75c.
		return -c * (t /= d) * (t - 2) + b;
	}

	public static float ElasticEaseOut(float t, float b , float c, float d) {
		// The exact end returns b + c; otherwise a sine wave with a period of 0.3d decays around b
		// + c by 2^(−10t).
		if ((t /= d) == 1) return b + c;
		var p = d * 0.3f;
		var a = p / 4;
		return (c * Mathf.Pow(2, -10 * t) * Mathf.Sin((t * d - a) * (2 * Mathf.PI) / p) + c + b);
	}
	
	public static float ExpoEaseOut(float t, float b , float c, float d) {
		// At the end 1 − 2^(−10) is about 0.999, so the exact-end check returns b + c.
		return (t == d) ? b + c : c * (-Mathf.Pow(2, -10 * t / d) + 1) + b;
	}

	public static float SineEaseOut(float t, float b , float c, float d) {
		return c * Mathf.Sin(t/d * (Mathf.PI/2)) + b;
	}

	public static float SineEaseInOut(float t, float b , float c, float d) {
		// Time is rescaled to 0..2, and each half covers c/2, meeting at b + c/2 when t = 1.
		if ((t/=d/2) < 1) return c/2 * (Mathf.Sin (Mathf.PI * t / 2)) + b;
		return -c/2 * (Mathf.Cos (Mathf.PI * --t /2) -2) + b;
	}
	
	public static float BackEaseOut(float t, float b , float c, float d) {
		var s = 1.70158f;
		// t runs from −1 to 0, so (s+1)t³ + st² + 1 goes from 0 to 1 and overshoots 1 on the way.
		return c * ((t = t / d - 1) * t * ((s + 1) * t + s) + 1) + b;
	}

	public static float BackEaseInOut(float t, float b , float c, float d) {
		var s = 1.70158f; 
		// s starts at 1.70158 on each call, so either branch uses 1.70158 × 1.525 ≈ 2.5949.
		if ((t /= d / 2) < 1) return c / 2 * (t * t * (((s *= (1.525f)) + 1) * t - s)) + b;
		return c / 2 * ((t -= 2) * t * (((s *= (1.525f)) + 1) * t + s) + 2) + b;
	}

	public static float QuadEaseInOut(float t, float b , float c, float d) {
		if ((t /= d / 2) < 1) return ((c / 2) * (t * t)) + b;
		// In the second half t is shifted to 0..1 and the value goes from b + c/2 to b + c.
		return -c / 2 * (((--t) * (t - 2)) - 1) + b;
	}
}
