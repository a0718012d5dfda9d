/*
 * Shows a pop-up card for another player, filled from a PlayerVo with their name, level, fight
 * points, VIP level and head icon. It also has buttons to open their full info, start a private
 * chat or close. OpenView stores the PlayerVo before opening the view, HandleAfterOpenView reads
 * it to fill the controls, and HandleBeforeCloseView nulls it. Both the fill step and the click
 * handlers therefore depend on OpenView(PlayerVo) having been called for the current opening.
 */
using Com.Game.Module.Manager;
using Com.Game.Module.Chat;
using com.game.module.RoleReborn;
using com.game.module.test;
using com.game.vo;
using UnityEngine;

namespace Com.Game.Module.Role
{
    class SeeOtherInfoAlert : BaseView<SeeOtherInfoAlert>
    {
        private UILabel txtName;
        private UILabel txtLv;
        private UILabel txtFightPoint;

        private UISprite spHeadIcon;
        
        private Button btnClose;

        private Button btnSeeInfo;  // 查看资料按钮
        private Button btnChat;     // 私聊按钮
        private Button btnVip;      //vip按钮

        /// <summary>
        /// Holds the displayed player only between OpenView and HandleBeforeCloseView; the fill
        /// step and the handlers dereference it without a null check.
        /// </summary>
        private PlayerVo playerVo;

        public SeeOtherInfoAlert()
        {

        }

        public override string url
        {
            get
            {
                return "UI/Role/OtherInfoAlertView.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        public override ViewType viewType
        {
            get
            {
                return ViewType.CityView;
            }
        }

        public override bool IsFullUI
        {
            get { return false; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        protected override void Init()
        {
            txtName = NGUITools.FindInChild<UILabel>(gameObject, "window/name");
            txtLv = NGUITools.FindInChild<UILabel>(gameObject, "window/head/lv");
            txtFightPoint = NGUITools.FindInChild<UILabel>(gameObject, "window/zhanli");
            spHeadIcon = NGUITools.FindInChild<UISprite>(gameObject, "window/head/icon");
            btnClose = NGUITools.FindInChild<Button>(gameObject, "window/btn_close");
            // The VIP button gets no click handler here; only its label text is set when the view
            // opens.
            btnVip = NGUITools.FindInChild<Button>(gameObject, "window/btn_vip");
            btnChat = NGUITools.FindInChild<Button>(gameObject, "window/btn_chat");
            btnSeeInfo = NGUITools.FindInChild<Button>(gameObject, "window/btn_seeInfo");
            btnChat.onClick = onPriavateChatClick;
            btnSeeInfo.onClick = onSeeInfoClick;
            btnClose.onClick = onCloseClick;
        }

        protected override void HandleAfterOpenView() 
        {
            txtName.text = playerVo.Name;
            // Level display is handed to RoleRebornControl along with the reborn and non-reborn
            // child nodes, passing an NGUI white colour tag for the text.
            Singleton<RoleRebornControl>.Instance.setLvView(playerVo.Level, FindChild("window/head/reborn"),
                FindChild("window/head/noReborn"), "[FFFFFF]");
            // The label is a localized prefix followed by the fight point number, for example
            // prefix plus "12345".
            txtFightPoint.text = LanguageManager.GetWord("SeeOtherInfoAlert_100") + playerVo.fightPoint.ToString();
            // Appending an empty string turns the VIP value into text for the button label.
            btnVip.label.text = playerVo.vip + "";

            // The atlas is assigned before spriteName so the job-based sprite name is looked up in
            // the CommonIcon atlas.
            spHeadIcon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            spHeadIcon.spriteName = Singleton<RoleMode>.Instance.GetPlayerHeadSpriteName( playerVo.job);
        }

        protected override void HandleBeforeCloseView() 
        {
            playerVo = null;
        }

        public void OpenView(PlayerVo playerVo)
        {
            this.playerVo = playerVo;
            base.OpenView();
        }

        private void onSeeInfoClick(GameObject go)
        {
            // Both action handlers use playerVo.Id to open the target view or request chat data,
            // then close this card.
            Singleton<OtherInfoView>.Instance.OpenView(playerVo.Id);
            CloseView();
        }

        //打开私聊界面
        private void onPriavateChatClick(GameObject go)
        {
            Singleton<ChatMode>.Instance.requestChatRoleInfo(playerVo.Id);
            CloseView();
        }

        private void onCloseClick(GameObject go)
        {
            CloseView();
        }
    }
}
