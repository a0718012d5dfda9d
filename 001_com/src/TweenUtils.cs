/*
 * Static helpers that attach and set up NGUI tween components on a GameObject. AddClickTween adds
 * position, alpha and scale tweens, each lasting 0.3 seconds and disabled, plus a TweenPlay. It
 * hands back the position tween so AdjustTransformToClick can later move the object to the ray hit
 * and start that tween from there. The alpha helper replaces any existing TweenAlpha, while the
 * position and scale helpers reuse a component already on the object; all three play once with
 * ease-in and start at once unless run is false.
 */
using UnityEngine;
using XLua;

[Hotfix(HotfixFlag.Stateless)]
public class TweenUtils
{
    /// <summary>
    /// 添加点击播放的动画
    /// </summary>
    public static TweenPlay AddClickTween(GameObject go, out TweenPosition tweenPosition)
    {
        tweenPosition = NGUITools.AddMissingComponent<TweenPosition>(go);
        tweenPosition.duration = 0.3f;
        // Each tween is left disabled so none of them plays as soon as it is added.
        tweenPosition.enabled = false;

        var tweenAlphas = NGUITools.AddMissingComponent<TweenAlphas>(go);
        tweenAlphas.duration = 0.3f;
        tweenAlphas.from = 0;
        tweenAlphas.enabled = false;

        var tweenScale = NGUITools.AddMissingComponent<TweenScale>(go);
        tweenScale.duration = 0.3f;
        tweenScale.from = new Vector3(0.2f, 0.2f, 0.2f);
        tweenScale.enabled = false;

        return NGUITools.AddMissingComponent<TweenPlay>(go);
    }

    /// <summary>
    /// 当组件中有tweenPosition的时候执行sethRelativePositionTo方法会有时有问题，而使用SetLocalPositionToRayHit可以保证点3在2的位置
    /// 谨慎使用
    /// </summary>
    public static void AdjustTransformToClick(TweenPosition tweenPosition)
    {
        NGUITools.SetLocalPositionToRayHit(tweenPosition.transform);
        // Copying the current value into from makes the tween start at the hit position rather
        // than the old one.
        tweenPosition.from = tweenPosition.value;
    }

    /// <summary>
    /// 给GameObject添加相关的渐变
    /// </summary>
    public static TweenAlpha AddTweenAlphaComponent(GameObject go, float from, float to, float duration = 0.5f, bool run = true)
    {
        // A new component is added on each call, so settings from an earlier TweenAlpha do not
        // carry over.
        TweenAlpha component = go.GetComponent<TweenAlpha>();
        if (null != component)
        {
            UnityEngine.Object.Destroy(component);
        }
        component = go.AddComponent<TweenAlpha>();

        component.from = from;
        component.to = to;
        component.style = UITweener.Style.Once;
        component.method = UITweener.Method.EaseIn;
        component.duration = duration;
        if (run)
        {
            component.Begin();
        }
        return component;
    }

    public static TweenPosition AddTweenPositionComponent(GameObject go, Vector3 from, Vector3 to, float duration = 0.5f, bool run = true)
    {
        var component = NGUITools.AddMissingComponent<TweenPosition>(go);
        component.from = from;
        component.to = to;
        component.style = UITweener.Style.Once;
        component.method = UITweener.Method.EaseIn;
        component.duration = duration;
        if (run)
        {
            component.Begin();
        }
        return component;
    }

    public static TweenScale AddTweenScaleComponent(GameObject go, Vector3 from, Vector3 to, float duration, bool run = true)
    {
        var component = NGUITools.AddMissingComponent<TweenScale>(go);
        component.from = from;
        component.to = to;
        component.style = UITweener.Style.Once;
        component.method = UITweener.Method.EaseIn;
        component.duration = duration;
        if (run)
        {
            component.Begin();
        }
        return component;
    }
}
