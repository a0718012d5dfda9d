/*
 * Shows an effect above an NPC and keeps it alive only while EffectId is positive. Setting a
 * positive EffectId asks EffectMgr for a follow effect placed above the top of the first child
 * BoxCollider. The new object comes back through EffectCreateCallback, which clears the old effect
 * first. A zero or negative id clears the effect through OnDestroy, which also runs when Unity
 * destroys the component. Display must be assigned before a positive id is set, because the height
 * reads Display.GoCloth.
 */
using com.game.module.effect;
using UnityEngine;
using XLua;

[Hotfix]
public class TaskNpcEffect : MonoBehaviour
{

    private int effectId;
    private GameObject effect;
    private com.u3d.bases.display.BaseDisplay display;
    public com.u3d.bases.display.BaseDisplay Display
    {
        get
        {
            return display;
        }
        set
        {
            display = value;
        }
    }
    /// <summary>
    /// 特效id
    /// </summary>
    public int EffectId
    {
        get
        {
            return effectId;
        }
        set
        {
            // Setting the current id again does nothing, so an existing effect is not rebuilt.
            if (effectId == value)
            {
                return;
            }

            BoxCollider collider = transform.GetComponentInChildren<BoxCollider>();
            // Without a collider the id is not stored, so a later set with the same value tries
            // again instead of returning early.
            if (collider == null)
            {
                return;
            }
            effectId = value;
            if (effectId > 0)
            {
                Vector3 pos = Vector3.zero;
                // The collider top is scaled by the cloth's local y scale and raised 0.5; e.g.
                // center.y 1, size.y 2, scale 1.5 gives (1 + 1) * 1.5 + 0.5 = 3.5.
                pos.y = (collider.center.y + collider.size.y * 0.5f) * Display.GoCloth.transform.localScale.y + 0.5f;
                EffectMgr.Instance.CreateMainFollowEffect(effectId.ToString(), gameObject, pos, true, null, EffectCreateCallback, true, false, true);
            }
            else
            {
                OnDestroy();
            }
        }
    }

    void EffectCreateCallback(GameObject effectObj)
    {
        OnDestroy();
        // Unity's overloaded equality reports a destroyed component as null, so an effect arriving
        // after destruction is not stored.
        if (this == null || gameObject == null) return;
        effect = effectObj;
    }
    void OnDestroy()
    {
        if (effect != null)
        {
            EffectControler effectControler = effect.GetComponent<EffectControler>();
            if (effectControler != null)
                effectControler.Clear(true);

            effect = null;
        }
    }
}
