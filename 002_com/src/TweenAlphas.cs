/*
 * Tweens alpha on a UIPanel on the same object, or, when there is none, on every UIWidget below
 * it, including inactive ones, which Awake gathers once. OnUpdate lerps from toward to and writes
 * the result through alpha. Begin starts the tween from the current alpha.
 */
using UnityEngine;

/// <summary>
/// Tween the widget's alpha.
/// </summary>

[AddComponentMenu("NGUI/Tween/Tween Alphas")]
public class TweenAlphas : UITweener
{
	Transform mTrans;

	UIWidget[] mWidgets;
	UIPanel mPanel;

    public Transform cachedTransform { get { if (mTrans == null) mTrans = transform; return mTrans; } }

	[Range(0f, 1f)] public float from = 1f;
	[Range(0f, 1f)] public float to = 1f;

    void Awake()
    {
        mPanel = GetComponent<UIPanel>();
        if (mPanel == null) mWidgets = GetComponentsInChildren<UIWidget>(true);
    }

    public float alpha
    {

        get
        {
            // The first widget is read as representative; with no widgets and no panel the getter
            // reports 0.
            if (mWidgets != null && mWidgets.Length > 0) return mWidgets[0].alpha;
            if (mPanel != null) return mPanel.alpha;
            return 0;
        }
        set
        {
            if (mWidgets != null)
            {
                foreach (var w in mWidgets) 
                    w.alpha = value;
            }
            else if (mPanel != null)
            {
                mPanel.alpha = value;
            }
        }
    }

	public static TweenAlphas Begin (GameObject go, float duration, float alpha) 
	{
		TweenAlphas comp = Begin<TweenAlphas>(go, duration);
		comp.from = comp.alpha;
		comp.to = alpha;

		if (duration <= 0f)
		{
			comp.Sample(1f, true);
			comp.enabled = false;
		}
		return comp;
	}
	
	/// <summary>
	/// Mathf.Lerp clamps factor to 0..1, so from 1, to 0 and factor 0.25 give 0.75.
	/// </summary>
	protected override void OnUpdate(float factor, bool isFinished) { alpha = Mathf.Lerp(from, to, factor); }

}
