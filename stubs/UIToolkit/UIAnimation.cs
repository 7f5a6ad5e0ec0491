// Stand-in for prime31 UIToolkit's UIAnimation: one tween, stepped by its element's manager.
using System;
using UnityEngine;

public class UIAnimation
{
    private readonly float _duration;
    private readonly Vector3 _from;
    private readonly Vector3 _to;
    private readonly Func<float, float> _ease;
    private readonly Action<Vector3> _apply;
    private float _elapsed;
    private bool _reversing;

    public bool autoreverse;
    public Action onComplete;

    internal UIAnimation(float duration, Vector3 from, Vector3 to, Func<float, float> ease, Action<Vector3> apply)
    {
        _duration = duration;
        _from = from;
        _to = to;
        _ease = ease;
        _apply = apply;
    }

    // Advances by dt and applies the eased value; true once the tween is over.
    internal bool Step(float dt)
    {
        _elapsed += dt;
        while (true)
        {
            float t = _duration <= 0f ? 1f : Mathf.Clamp01(_elapsed / _duration);
            float eased = _ease(_reversing ? 1f - t : t);
            _apply(_from + (_to - _from) * eased);
            if (t < 1f)
            {
                return false;
            }
            if (_reversing || !autoreverse)
            {
                return true;
            }
            _reversing = true;
            _elapsed = _duration <= 0f ? 0f : _elapsed - _duration;
        }
    }

    internal void Complete()
    {
        Action handler = onComplete;
        if (handler != null)
        {
            handler();
        }
    }
}
