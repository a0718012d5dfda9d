// Stand-in for NGUI's UITweener: runs a tween on the engine stand-in's frame loop, from factor 0 to 1 (or back),
// once, looped or ping-pong, and calls onFinished and OnEnd when a single run ends.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Method { Linear, EaseIn, EaseOut, EaseInOut, BounceIn, BounceOut, None }

    public enum Style { Once, Loop, PingPong }

    // The tween whose onFinished is running.
    public static UITweener current;

    public Method method;
    public Style style;
    public float delay;
    public float duration = 1f;
    public bool ignoreTimeScale = true;
    public List<EventDelegate> onFinished = new List<EventDelegate>();
    public List<EventDelegate> OnEnd = new List<EventDelegate>();

    float factor;
    float direction = 1f;
    float waited;

    public float tweenFactor { get { return factor; } set { factor = Mathf.Clamp01(value); } }

    protected abstract void OnUpdate(float factor, bool isFinished);

    public virtual void SetStartToCurrentValue() { }

    void Update()
    {
        float delta = ignoreTimeScale ? RealTime.deltaTime : Time.deltaTime;
        if (waited < delay)
        {
            waited += delta;
            return;
        }
        factor += duration > 0f ? delta / duration * direction : direction;
        bool finished = false;
        if (style == Style.Loop) factor = factor > 1f ? factor - Mathf.Floor(factor) : factor;
        else if (style == Style.PingPong && (factor > 1f || factor < 0f))
        {
            factor = Mathf.Clamp01(factor);
            direction = -direction;
        }
        else if (factor > 1f || factor < 0f)
        {
            factor = Mathf.Clamp01(factor);
            finished = true;
        }
        Sample(factor, finished);
        if (!finished) return;
        enabled = false;
        UITweener previous = current;
        current = this;
        EventDelegate.Execute(onFinished);
        EventDelegate.Execute(OnEnd);
        current = previous;
    }

    public void Sample(float factor, bool isFinished)
    {
        float f = Mathf.Clamp01(factor);
        if (method == Method.EaseIn) f = f * f;
        else if (method == Method.EaseOut) f = 1f - (1f - f) * (1f - f);
        else if (method == Method.EaseInOut) f = f * f * (3f - 2f * f);
        OnUpdate(f, isFinished);
    }

    public void Play(bool forward)
    {
        direction = forward ? 1f : -1f;
        enabled = true;
    }

    public void Play() { Play(true); }

    public void PlayForward() { Play(true); }

    public void PlayReverse() { Play(false); }

    public void ResetToBeginning()
    {
        factor = direction > 0f ? 0f : 1f;
        waited = 0f;
        Sample(factor, false);
    }

    public void Replay(bool forward = true)
    {
        direction = forward ? 1f : -1f;
        ResetToBeginning();
        enabled = true;
    }

    // Starts the tween as it is set up.
    public void Begin() { Replay(); }

    public void AddOnFinished(EventDelegate.Callback callback) { EventDelegate.Add(onFinished, callback); }

    public void AddOnFinished(EventDelegate ev) { EventDelegate.Add(onFinished, ev); }

    public void AddOnFinished(EventDelegate.Callback callback, bool oneShot) { EventDelegate.Add(onFinished, callback, oneShot); }

    public void AddOnFinished(EventDelegate ev, bool oneShot) { EventDelegate.Add(onFinished, ev.callback, oneShot); }

    // A swing of the given amplitude that dies out as value goes from 0 to 1.
    protected static float Punch(float amplitude, float value) { return amplitude * Mathf.Sin(value * Mathf.PI * 4f) * (1f - value); }

    // The T on go (added if missing), set to run for duration seconds from the start.
    public static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T comp = go.AddMissingComponent<T>();
        comp.duration = duration;
        comp.factor = 0f;
        comp.direction = 1f;
        comp.waited = 0f;
        comp.style = Style.Once;
        comp.enabled = true;
        return comp;
    }
}
