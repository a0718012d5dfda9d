// Stand-in for NGUI's TweenFOV: changes its camera's field of view.
using UnityEngine;

public class TweenFOV : UITweener
{
    public float from;
    public float to;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        Camera cam = GetComponent<Camera>();
        if (cam != null) cam.fieldOfView = Mathf.Lerp(from, to, factor);
    }

    public static TweenFOV Begin(GameObject go, float duration, float to)
    {
        TweenFOV comp = Begin<TweenFOV>(go, duration);
        Camera cam = go.GetComponent<Camera>();
        comp.from = cam != null ? cam.fieldOfView : to;
        comp.to = to;
        // There is no zero-duration jump here, whereas NGUI's Begin samples the end value at once.
        return comp;
    }
}
