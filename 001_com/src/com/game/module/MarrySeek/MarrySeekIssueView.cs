/*
 * Dialog where the player writes a note and publishes it through MarrySeekControl.Issue; the
 * cancel button only closes the dialog.
 */
using com.game.module.test;
using com.game.Public.Message;
using UnityEngine;
using XLua;

namespace com.game.module.MarrySeek
{
    [Hotfix]
    internal class MarrySeekIssueView : BaseView<MarrySeekIssueView>
    {
        private UIInput inputDesc;

        protected override void Init()
        {
            this.inputDesc = base.FindInChild<UIInput>("desc");
            // The input starts filled with a localized text, so pressing OK without editing sends
            // that text as the note.
            this.inputDesc.value = LanguageManager.GetWord("MarrySeekIssueView_100");
            base.FindInChild<Button>("btn_quxiao").onClick = o => base.CloseView();
            base.FindInChild<Button>("btn_queding").onClick = new UIWidgetContainer.VoidDelegate(this.OnOk);
            EventDelegate.Add(this.inputDesc.onSubmit, new EventDelegate.Callback(this.msgEnterOnClick));
        }

        private void msgEnterOnClick()
        {
        }

        /// <summary>
        /// The dialog closes right after sending, before the server replies. Success or failure is
        /// shown by MarrySeekControl's handler for the issue reply.
        /// </summary>
        private void OnOk(GameObject go)
        {
            Singleton<MarrySeekControl>.Instance.Issue(this.inputDesc.value);
            base.CloseView();
        }

        public override string url
        {
            get
            {
                return "UI/MarrySeek/MarrySeekIssueView.assetbundle";
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }
    }
}
