/*
 * Each axis of the punch offset comes from Punch on amount, with its sign taken from that axis of
 * the channel's current value. Begin records the current value as from.
 */
using UnityEngine;

public class TweenPunch : PunchOrShake
{
    protected override Vector3 ValueHandle(float factor, bool isFinish)
    {
        Vector3 tempValue = value;

        // Resets the channel to from before the offset is built, while the sign tests use the
        // value read just before.
        value = from;

        Vector3 finalValue = Vector3.zero;
        if (tempValue.x >= 0)
        {
            finalValue.x = Punch(amount.x, factor);
        }
        else if (tempValue.x < 0)
        {
            // For example, a current x of -2 with amount.x of 3 gives -Punch(3, factor).
            finalValue.x = -Punch(Mathf.Abs(amount.x), factor);
        }
        if (tempValue.y >= 0)
        {
            finalValue.y = Punch(amount.y, factor);
        }
        else if (tempValue.y < 0)
        {
            finalValue.y = -Punch(Mathf.Abs(amount.y), factor);
        }
        if (tempValue.z >= 0)
        {
            finalValue.z = Punch(amount.z, factor);
        }
        else if (tempValue.z < 0)
        {
            finalValue.z = -Punch(Mathf.Abs(amount.z), factor);
        }
        Debug.Log(" vector punch " + finalValue);
        return finalValue;
    }
    static public TweenPunch Begin(GameObject go, float duration,Vector3 amount,LocalType localType = LocalType.LocalPosition)
    {
        TweenPunch comp = UITweener.Begin<TweenPunch>(go, duration);
        comp.localType = localType;
        comp.amount = amount;
        comp.from = comp.value;
        if (duration <= 0f)
        {
            comp.Sample(1f, true);
            comp.enabled = false;
        }
        return comp;
    }
}
