// Stand-in for NGUI's UICenterOnChild: springs its scroll view so that a child comes to the panel's centre.
using UnityEngine;

public class UICenterOnChild : MonoBehaviour
{
    public delegate void OnCenterFinish();

    public GameObject centeredObject;
    public OnCenterFinish onCenterFinish;

    // As NGUI, the child nearest the panel's centre (with no panel, this object's origin) is centred when it starts.
    void Start() { Recenter(); }

    public void Recenter()
    {
        UIScrollView scrollView = NGUITools.FindInParents<UIScrollView>(gameObject);
        UIPanel panel = scrollView == null ? null : scrollView.panel;
        Vector3 center = panel == null ? transform.position : panel.transform.TransformPoint(new Vector3(panel.clipRange.x, panel.clipRange.y));
        Transform closest = null;
        float best = float.MaxValue;
        foreach (Transform child in transform)
        {
            float d = (child.position - center).sqrMagnitude;
            if (child.gameObject.activeInHierarchy && d < best) { best = d; closest = child; }
        }
        CenterOn(closest);
    }

    public void CenterOn(Transform target)
    {
        if (target == null) return;
        centeredObject = target.gameObject;
        UIScrollView scrollView = NGUITools.FindInParents<UIScrollView>(gameObject);
        UIPanel panel = scrollView == null ? null : scrollView.panel;
        if (panel == null)
        {
            if (onCenterFinish != null) onCenterFinish();
            return;
        }
        Vector3 center = new Vector3(panel.clipRange.x, panel.clipRange.y);
        Vector3 offset = panel.transform.InverseTransformPoint(target.position) - center;
        if (!scrollView.canMoveHorizontally) offset.x = 0f;
        if (!scrollView.canMoveVertically) offset.y = 0f;
        offset.z = 0f;
        SpringPanel.Begin(panel.gameObject, panel.transform.localPosition - offset, 8f).onFinished = () => { if (onCenterFinish != null) onCenterFinish(); };
    }
}
