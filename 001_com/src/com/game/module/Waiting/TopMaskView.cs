/*
 * Holds a top-layer mask for one owner GameObject. OpenView(go) records the owner and opens the
 * view, and CloseView(go) closes it only for that same owner. A 10 second timer started on open
 * closes it regardless of owner.
 */
using com.game.module.test;
using UnityEngine;

namespace Com.Game.Module.Waiting
{
    public class TopMaskView : BaseView<TopMaskView>
    {
        private GameObject maskPanel;

        public override string url
        {
            get { return "UI/Waiting/TopMaskView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.TopUILabyer; }
        }

        public override bool isDestroy
        {
            get { return false; }
        }

        public override bool waiting
        {
            get { return false; }
        }

        public void OpenView(GameObject go)
        {
            this.maskPanel = go;
            base.OpenView();
        }

        protected override void HandleAfterOpenView()
        {
            vp_Timer.In(10f, () =>
            {
                this.CloseView();
            });
        }

        public void CloseView(GameObject go)
        {
            // Casting to UnityEngine.Object uses Unity's equality, where a destroyed object
            // compares equal to null.
            if ((UnityEngine.Object)this.maskPanel == (UnityEngine.Object)go)
            {
                base.CloseView();
            }
        }

        protected override void HandleBeforeCloseView()
        {
            this.maskPanel = null;
        }
    }
}
