/*
 * Tracks one touch dragging a UI object and, when that drag ends, passes the summed drag offset to
 * the OnDragEndDelegate subscriber. The UI camera's OnDragStart, OnDrag and OnDragEnd messages
 * feed virtual hooks that subclasses can override. mTouchID records the touch that began the drag,
 * so other touches are ignored until release.
 */
using UnityEngine;
using Com.Game.Module.GemRefine;

[XLua.Hotfix(XLua.HotfixFlag.Stateless)] 
public class GemRefineDrag : MonoBehaviour
{
    public delegate void DragEnd(Vector3 Target);
    protected Transform mTrans;
    protected Collider mCollider;
    /// <summary>
    /// int.MinValue means no drag is in progress, and OnDragStart proceeds only then. Release sets
    /// it back to this value.
    /// </summary>
    protected int mTouchID = int.MinValue;
    protected float mPressTime = 0f;

    private Vector3 m_Origin;
    private Vector3 m_Target;
    public DragEnd OnDragEndDelegate = null;

    protected virtual void Start() 
    {
        mTrans = transform;
        m_Origin = mTrans.localPosition;
    }

    void OnPress(bool isPressed)
    {
        if (isPressed)
        {
            mPressTime = RealTime.time;
        }
    }

    // OnDragStart
    void OnDragStart()
    {
        if (!enabled || mTouchID != int.MinValue) return;
        OnDragDropStart();
    }

    // OnDrag
    void OnDrag(Vector2 delta)
    {
        if (!enabled || mTouchID != UICamera.currentTouchID) return;
        OnDragDropMove(delta);
    }

    //OnDragEnd
    void OnDragEnd()
    {
        if (!enabled || mTouchID != UICamera.currentTouchID) return;
        OnDragDropRelease(UICamera.hoveredObject);
    }

    protected virtual void OnDragDropStart()
    {
        if (mCollider != null)
            mCollider.enabled = false;
        // The offset starts at zero for each drag, so deltas (3,0) and then (2,1) report (5,1).
        m_Target = Vector3.zero;
        mTouchID = UICamera.currentTouchID;
    }
    
    protected virtual void OnDragDropMove(Vector3 delta)
    {
        m_Target += delta;
    }

    protected virtual void OnDragDropRelease(GameObject surface)
    {
        mTouchID = int.MinValue;

        if (mCollider != null)
            mCollider.enabled = true;

        if(OnDragEndDelegate != null)
        {
            OnDragEndDelegate(m_Target);
        }
    }
}
