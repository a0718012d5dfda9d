/*
 * Tweens one local transform channel (position, scale or Euler rotation, chosen by localType) to a
 * start value plus an offset. On each update OnUpdate asks ValueHandle for the offset and writes
 * from + offset through value, so subclasses only need to override ValueHandle. This base returns
 * a zero offset, which holds the channel at from.
 */
using UnityEngine;

public class PunchOrShake : UITweener
{
    public enum LocalType
    {
        LocalPosition,
        LocalScale,
        LocalRotation,
    }

    public Vector3 amount;
    public Vector3 from;
    Transform mTrans;
    public LocalType localType = LocalType.LocalPosition;

    public Transform cachedTransform { get { if (mTrans == null) mTrans = transform; return mTrans; } }

    void Awake()
    {
        method = Method.None;
    }

	[ContextMenu("Set 'From' to current value")]
	override public void SetStartToCurrentValue () { from = value; method = Method.None;}

    /// <summary>
    /// Tween's current value.
    /// </summary>
    public Vector3 value
    {
        // Position is the fallback for any localType that is neither scale nor rotation.
        get
        {
            if (localType == LocalType.LocalScale)
                return cachedTransform.localScale;
            else if (localType == LocalType.LocalRotation)
                return cachedTransform.localEulerAngles;
            return cachedTransform.localPosition;
        }
        set
        {
            if (localType == LocalType.LocalScale)
            {
                cachedTransform.localScale = value;
            }
            else if (localType == LocalType.LocalRotation)
            {
                cachedTransform.localEulerAngles = value;
            }
            else
            {
                cachedTransform.localPosition = value;
            }
        }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        value = from + ValueHandle(factor, isFinished);
    }

    /// <summary>
    /// Override point: return the offset that is added to from for this factor.
    /// </summary>
    protected virtual Vector3 ValueHandle(float factor, bool isFinished)
    {
        return Vector3.zero;
    }
}
