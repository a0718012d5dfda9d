/*
 * Shows a dialog for forwarding a community moment with an optional comment. OpenView(zone) builds
 * openInfo from the moment. Init wires the cancel, send and emotion buttons and creates the quote
 * area. HandleAfterOpenView fills the quote from openInfo, and OnSend passes openInfo.id and the
 * typed text to CommunityControl.Forward before closing. Emotion picking is handled by the
 * CommunityView singleton, which is given this view's input field and emotion panel.
 */
using UnityEngine;

namespace com.game.module.Community
{
    internal class CommunityForwardView : com.game.module.test.BaseView<CommunityForwardView>
    {
        private QuoteItem quoteItem = null;
        private PCustomDataType.PZoneMomentForwardInfo openInfo = null;
        private global::UIInput input = null;
        private GameObject emotionPkgView = null;
        /// <summary>
        /// Passed by reference to QuoteItem.SetData, which may update it; it starts at zero and
        /// nothing else here reads it.
        /// </summary>
        private float curHeight = 0.0f;

        public override string url
        {
            get
            {
                return "UI/Community/CommunityForwardView.assetbundle";
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        public override com.game.module.test.ViewLayer layerType
        {
            get
            {
                return com.game.module.test.ViewLayer.MiddleLayer;
            }
        }

        protected override void Init()
        {
            ((UIWidgetContainer) this.FindInChild<Button>("btn_cancel")).onClick = (UIWidgetContainer.VoidDelegate) (o => this.CloseView());
            ((UIWidgetContainer) this.FindInChild<Button>("btn_send")).onClick = new UIWidgetContainer.VoidDelegate(this.OnSend);
            this.quoteItem = new QuoteItem(this.FindChild("quote"));
            this.input = this.FindInChild<global::UIInput>("desc");
            this.emotionPkgView = this.FindInChild<UnityEngine.Transform>("bq").gameObject;
            this.emotionPkgView.SetActive(false);
            // The CommunityView singleton sets up the emotion entries in this panel, and the
            // emotion button hands it the panel together with this view's input field.
            com.game.module.test.Singleton<CommunityView>.Instance.initEmotions(this.emotionPkgView);
            ((UIWidgetContainer) this.FindInChild<Button>("btn_biaoqing")).onClick = (UIWidgetContainer.VoidDelegate) (o => com.game.module.test.Singleton<CommunityView>.Instance.OpenEmotions(this.input, this.emotionPkgView));
        }

        protected override void HandleAfterOpenView()
        {
            this.quoteItem.SetData(this.openInfo, ref this.curHeight);
            this.quoteItem.objItem.SetActive(false);
        }

        private void OnSend(GameObject go)
        {
            // openInfo.id is set to zone.id in both branches of OpenView, so the forward targets
            // the opened moment even when the quote shows an earlier forwarded moment.
            com.game.module.test.Singleton<CommunityControl>.Instance.Forward(this.openInfo.id, this.input.value);
            this.CloseView();
        }

        public void OpenView(PCustomDataType.PZoneMoment zone)
        {
            // For a moment that is itself a forward, the quote uses its first forwarded entry;
            // because openInfo refers to that entry, writing the id also changes it inside
            // zone.forwardMoment.
            if (zone.forwardMoment.Count > 0)
            {
                this.openInfo = zone.forwardMoment[0];
                this.openInfo.id = zone.id;
            }
            else
            {
                // Otherwise the moment's own author and content fields are copied into a new
                // forward info, so the quote shows the post itself.
                this.openInfo = new PCustomDataType.PZoneMomentForwardInfo();
                this.openInfo.birthday = zone.birthday;
                this.openInfo.content = zone.content;
                this.openInfo.customIcon = zone.customIcon;
                this.openInfo.id = zone.id;
                this.openInfo.job = zone.job;
                this.openInfo.name = zone.name;
                this.openInfo.roleId = zone.roleId;
                this.openInfo.servId = zone.servId;
                this.openInfo.sex = zone.sex;
                this.openInfo.time = zone.time;
            }
            // openInfo is filled before the base OpenView call because HandleAfterOpenView and
            // OnSend read it.
            this.OpenView();
        }
    }
}
