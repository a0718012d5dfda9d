// Stand-in for NGUI's TweenAlpha: fades the widget or panel on its object from 'from' to 'to'.
using UnityEngine;

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    /// <summary>
    /// Looks the UIRect up on every call, where NGUI's TweenAlpha caches it after the first lookup.
    /// </summary>
    public UIRect cachedRect { get { return GetComponent<UIRect>(); } }

    public float value
    {
        get { return cachedRect != null ? cachedRect.alpha : 1f; }
        set { if (cachedRect != null) cachedRect.alpha = value; }
    }

    protected override void OnUpdate(float factor, bool isFinished) { value = Mathf.Lerp(from, to, factor); }

    public static TweenAlpha Begin(GameObject go, float duration, float alpha) { return Begin(go, duration, go.AddMissingComponent<TweenAlpha>().value, alpha); }

    public static TweenAlpha Begin(GameObject go, float duration, float from, float to)
    {
        TweenAlpha comp = Begin<TweenAlpha>(go, duration);
        comp.from = from;
        comp.to = to;
        if (duration <= 0f)
        {
            comp.Sample(1f, true);
            comp.enabled = false;
        }
        return comp;
    }
}
