// Stand-in for the iTween animation plug-in: rotates, scales and fades an object over time on the engine stand-in's frame loop,
// from a hashtable of arguments (rotation/scale, time, easetype, oncomplete) as the game's scripts pass them.
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Each call adds a component that advances by Time.deltaTime per frame, then destroys itself;
/// unlike iTween, eases besides easeOutCubic run linear, FadeTo starts at alpha 1, not the current
/// alpha, and oncomplete runs only as an Action.
/// </summary>
public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeOutCubic }

    Action<float> apply;
    float duration;
    float elapsed;
    bool easeOut;
    Action oncomplete;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    public static void RotateTo(GameObject target, Hashtable args)
    {
        Vector3 from = target.transform.localEulerAngles, to = (Vector3)args["rotation"];
        Launch(target, args, f => target.transform.localEulerAngles = Vector3.Lerp(from, to, f));
    }

    public static void ScaleTo(GameObject target, Hashtable args)
    {
        Vector3 from = target.transform.localScale, to = (Vector3)args["scale"];
        Launch(target, args, f => target.transform.localScale = Vector3.Lerp(from, to, f));
    }

    public static void ScaleTo(GameObject target, Vector3 scale, float time) { ScaleTo(target, Hash("scale", scale, "time", time)); }

    // The alpha of the object's renderers' materials, from 1 to alpha.
    public static void FadeTo(GameObject target, float alpha, float time)
    {
        Renderer[] renderers = target.GetComponentsInChildren<Renderer>(true);
        Launch(target, Hash("time", time), f =>
        {
            foreach (Renderer r in renderers)
            {
                if (r.material == null) continue;
                Color c = r.material.color;
                c.a = Mathf.Lerp(1f, alpha, f);
                r.material.color = c;
            }
        });
    }

    static void Launch(GameObject target, Hashtable args, Action<float> apply)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.apply = apply;
        tween.duration = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
        object ease = args.ContainsKey("easeType") ? args["easeType"] : args["easetype"];
        tween.easeOut = ease != null && ease.ToString() == EaseType.easeOutCubic.ToString();
        tween.oncomplete = args["oncomplete"] as Action;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        float f = duration <= 0f ? 1f : Mathf.Clamp01(elapsed / duration);
        apply(easeOut ? 1f - (1f - f) * (1f - f) * (1f - f) : f);
        if (f < 1f) return;
        Destroy(this);
        if (oncomplete != null) oncomplete();
    }
}
