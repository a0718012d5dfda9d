// Stand-in for NGUI's TweenTransform: moves its object from one transform's place to another's.
using UnityEngine;

public class TweenTransform : UITweener
{
    public Transform from;
    public Transform to;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        if (to == null) return;
        Vector3 start = from != null ? from.position : transform.position;
        transform.position = start * (1f - factor) + to.position * factor;
    }
}
