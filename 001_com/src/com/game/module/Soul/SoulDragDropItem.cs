/*
 * Lets a soul icon be dragged with NGUI. If it is dropped over an object with a
 * SoulDragDropSurface among its parents, onDragSoulEnd is called with that surface's GameObject.
 * After any release, the icon returns to its original parent at local position zero with that
 * parent's layer. isOnDrop makes the release logic run once per drag, whether the release comes
 * from the base class or from OnPress(false).
 */
using UnityEngine;

namespace Com.Game.Module.Soul
{
    internal class SoulDragDropItem : UIDragDropItem
    {
        public System.Action<GameObject> onDragSoulEnd;
        private bool isOnDrop;

        protected override void OnDragDropStart()
        {
            base.OnDragDropStart();
            // Matches the layer of the new drag parent so the icon keeps rendering while it is
            // dragged.
            NGUITools.SetLayer(gameObject, mTrans.parent.gameObject.layer);
            isOnDrop = true;
        }

        protected override void OnDragDropRelease(GameObject surface)
        {
            if (!isOnDrop) return;
            isOnDrop = false;
            if (surface != null)
            {
                // Clears the touch id once a surface is hit, before the callback runs.
                mTouchID = int.MinValue;
                SoulDragDropSurface soulSur = surface.GetComponentInParent<SoulDragDropSurface>();
                if (soulSur != null && onDragSoulEnd != null) onDragSoulEnd(soulSur.gameObject);
            }

            if (mCollider != null) mCollider.enabled = true;
            mTrans.parent = mParent;
            mTrans.localPosition = Vector3.zero;
            NGUITools.SetLayer(gameObject, mTrans.parent.gameObject.layer);
        }

        void OnPress(bool isPressed)
        {
            // Releasing the press while a drag is active treats the hovered object as the drop
            // surface.
            if (isPressed) mPressTime = RealTime.time;
            else if (isOnDrop) OnDragDropRelease(UICamera.hoveredObject);
        }
    }
}
