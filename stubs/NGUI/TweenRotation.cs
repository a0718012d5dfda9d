// Stand-in for NGUI's TweenRotation: turns its object from the 'from' to the 'to' Euler angles.
using UnityEngine;

public class TweenRotation : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float factor, bool isFinished) { transform.localEulerAngles = from * (1f - factor) + to * factor; }
}
