// Stand-in for NGUI's UIDragScrollView: drags on its object move the given scroll view.
using UnityEngine;

public class UIDragScrollView : MonoBehaviour
{
    public UIScrollView scrollView;

    void OnDrag(Vector2 delta) { if (scrollView != null) scrollView.MoveRelative(new Vector3(delta.x, delta.y)); }
}
