/*
 * Shows a mount panel that hosts an embedded DoubleMountView in its "double" child and asks
 * LoveControl for mount info each time it opens. The panel stays hidden behind the waiting view
 * until SetVisible is called, and closing it closes the embedded view before the panel itself.
 */
using com.game.Public.Message;
using com.game.module.test;
using com.game;
using Com.Game.Module.Waiting;
using UnityEngine;

namespace Assets.Scripts.com.game.module.Love
{
    class LoveMountView : BaseView<LoveMountView>
    {
        public override string url
        {
            get
            {
                return "UI/Love/LoveMountView.assetbundle";
            }
        }
        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }
        public override bool IsShowMoney
        {
            get
            {
                return true;
            }
        }
        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = delegate(GameObject obj)
            {
                CloseView();
            };
            // The embedded view must receive its child object before OpenView, because opening it
            // works on that object.
            Singleton<DoubleMountView>.Instance.gameObject = FindChild("double");
            Singleton<DoubleMountView>.Instance.OpenView();

        }


        protected override void HandleAfterOpenView()
        {
            Singleton<LoveControl>.Instance.GetMountInfo();
            Singleton<WaitingView>.Instance.OpenView();
            // The panel hides itself until SetVisible runs. Meanwhile the waiting view opened
            // above covers the gap while mount info is requested.
            this.gameObject.SetActive(false);
        }

        /// <summary>
        /// This is the counterpart of HandleAfterOpenView: it reveals the panel and dismisses the
        /// waiting view. Nothing in this class calls it.
        /// </summary>
        public void SetVisible()
        {

            this.gameObject.SetActive(true);
            Singleton<WaitingView>.Instance.CloseView();

        }


        public override void CloseView()
        {
            Singleton<DoubleMountView>.Instance.CloseView();
            
            base.CloseView();
        }
    }
}
