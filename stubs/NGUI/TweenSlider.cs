// Stand-in for the game's NGUI add-on TweenSlider: moves the value of the slider or progress bar on its object.
using UnityEngine;

public class TweenSlider : UITweener
{
    public float from;
    public float to;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        UIProgressBar bar = GetComponent<UIProgressBar>();
        if (bar != null) bar.value = Mathf.Lerp(from, to, factor);
    }

    public static TweenSlider Begin(GameObject go, float duration, float value, Style style = Style.Once)
    {
        TweenSlider comp = Begin<TweenSlider>(go, duration);
        comp.style = style;
        UIProgressBar bar = go.GetComponent<UIProgressBar>();
        comp.from = bar != null ? bar.value : value;
        comp.to = value;
        if (duration <= 0f)
        {
            comp.Sample(1f, true);
            comp.enabled = false;
        }
        return comp;
    }
}
