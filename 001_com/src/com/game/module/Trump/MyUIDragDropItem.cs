using UnityEngine;

namespace Com.Game.Module.Trump
{
    /// <summary>
    /// Drag item of the trump list: with cloneOnDrag a copy is dragged and the item stays put.
    /// onDragCloneStart gets (item, copy); onDragCloneEnd gets (copy, the UIDragDropContainer
    /// dropped on) when the copy lands on one. The copy is destroyed after the release.
    /// </summary>
    public class MyUIDragDropItem : UIDragDropItem
    {
        public bool cloneOnDrag;
        public System.Action<GameObject, GameObject> onDragCloneStart;
        public System.Action<GameObject, GameObject> onDragCloneEnd;
        private GameObject clone;

        protected override void OnDragDropStart()
        {
            if (!cloneOnDrag)
            {
                base.OnDragDropStart();
                return;
            }
            clone = NGUITools.AddChild(mTrans.parent.gameObject, gameObject);
            clone.transform.localPosition = mTrans.localPosition;
            MyUIDragDropItem item = clone.GetComponent<MyUIDragDropItem>();
            if (item != null) Object.Destroy(item);
            if (onDragCloneStart != null) onDragCloneStart(gameObject, clone);
        }

        protected override void OnDragDropRelease(GameObject surface)
        {
            if (clone == null)
            {
                base.OnDragDropRelease(surface);
                return;
            }
            UIDragDropContainer container = surface == null ? null : surface.GetComponentInParent<UIDragDropContainer>();
            if (container != null && onDragCloneEnd != null) onDragCloneEnd(clone, container.gameObject);
            Object.Destroy(clone);
            clone = null;
        }
    }
}
