/*
 * Shows a closable top-layer popup whose text the caller supplies. OpenView(string) stores the
 * text, and HandleAfterOpenView copies it into the label.
 */
using com.game.module.test;
using UnityEngine;

namespace com.game.module.RedPacketReplay
{
    class RedPacketReplayEndView : BaseView<RedPacketReplayEndView>
    {
        private UILabel labelContent;
        public override string url
        {
            get { return "UI/RedPacketReplay/RedPacketReplayEndView.assetbundle"; }
        }
        public override bool isDestroy
        {
            get { return true; }
        }
        public override ViewLayer layerType
        {
            get { return ViewLayer.TopLayer; }
        }
        public override bool IsShowMoney
        {
            get { return true; }
        }
        protected override void Init()
        {
            base.Init();
            labelContent = FindInChild<UILabel>("content");
            FindInChild<Button>("btn_close").onClick = obj =>
            {
                CloseView();
            };
        }
        /// <summary>
        /// Holds the text between OpenView(string) and HandleAfterOpenView, since the label is only
        /// found during Init.
        /// </summary>
        private string content;
        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            labelContent.text = content;
        }
        /// <summary>
        /// Logs an error and does not open the view. Callers must use OpenView(string).
        /// </summary>
        public override void OpenView()
        {
            Debug.LogError("请调用OpenView(String)");
        }

        public void OpenView(string content)
        {
            // Must be set before base.OpenView so that HandleAfterOpenView finds the text.
            this.content = content;
            base.OpenView();
        }
    }
}
