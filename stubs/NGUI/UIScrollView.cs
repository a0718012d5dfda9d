// Stand-in for NGUI's UIScrollView: moves its panel's content by the given amounts (no dragging input here).
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
    public delegate void OnDragNotification();
    public delegate void OnDragProcess(Vector3 delta);

    public bool canMoveHorizontally = true;
    public bool canMoveVertically = true;
    public UIProgressBar verticalScrollBar;
    public OnDragNotification onDragFinished;
    public OnDragProcess onDragProcess;

    Vector3 start;

    public UIPanel panel { get { return GetComponent<UIPanel>(); } }

    // The content's bounds in the scroll view's space.
    public Bounds bounds { get { return NGUIMath.CalculateRelativeWidgetBounds(transform, transform); } }

    void Awake() { start = transform.localPosition; }

    // Back to where the content starts: the panel unscrolled.
    public void ResetPosition()
    {
        transform.localPosition = start;
        if (panel != null) panel.clipOffset = Vector2.zero;
    }

    public void MoveRelative(Vector3 relative)
    {
        transform.localPosition += relative;
        UIPanel p = panel;
        if (p != null) p.clipOffset = p.clipOffset - new Vector2(relative.x, relative.y);
        if (onDragProcess != null) onDragProcess(relative);
    }

    public void MoveAbsolute(Vector3 absolute) { MoveRelative(transform.InverseTransformPoint(absolute) - transform.InverseTransformPoint(Vector3.zero)); }

    public void SetDragAmount(float x, float y, bool updateScrollbars)
    {
        if (verticalScrollBar != null && updateScrollbars) verticalScrollBar.value = y;
    }
}
