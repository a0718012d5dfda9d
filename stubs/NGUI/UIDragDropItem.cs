// Stand-in for NGUI's UIDragDropItem: the drag state a game subclass reads, and the start and release hooks it overrides.
using UnityEngine;

public class UIDragDropItem : MonoBehaviour
{
    protected Transform mTrans;
    protected Transform mParent;
    protected Collider mCollider;
    protected int mTouchID = int.MinValue;
    protected float mPressTime;

    protected virtual void Awake()
    {
        mTrans = transform;
        mCollider = GetComponent<Collider>();
    }

    void OnDragStart()
    {
        mParent = mTrans.parent;
        OnDragDropStart();
    }

    void OnDragEnd() { OnDragDropRelease(UICamera.hoveredObject); }

    protected virtual void OnDragDropStart()
    {
        if (mCollider != null) mCollider.enabled = false;
    }

    protected virtual void OnDragDropRelease(GameObject surface)
    {
        if (mCollider != null) mCollider.enabled = true;
    }
}
