/*
 * Pop-up action panel for another player, offering private chat, profile details, friend request,
 * flowers, block, report, personal zone and copying the name. SetData stores the player's id,
 * name, server and content, and shows only the actions allowed for that player. It fills the
 * header from the passed name, level and photo, or asks ChatMode for role info; when that info
 * arrives, DataUpdatedWithParam writes it to the header while CommunityView is open. Most button
 * handlers act on the stored roleId and then hide the panel by deactivating its GameObject rather
 * than closing the view.
 */
using UnityEngine;

namespace com.game.module.Community
{
    internal class CommunityInteractiveView : com.game.module.test.BaseView<CommunityInteractiveView>
    {
        private Button btn_gn_sl;
        private Button btn_gn_xxzl;
        private Button btn_add;
        private Button btn_flower;
        private Button btn_block;
        private Button btn_report;
        private Button btn_gn_close;
        private Button btn_personalZone;
        private Button btn_copy;
        private UILabel labClickName;
        private UILabel labClickLvl;
        private com.game.module.main.HeadSpriteIcon clickPhoto;
        /// <summary>
        /// Player data last passed to SetData; the button handlers read these instead of taking
        /// arguments.
        /// </summary>
        private ulong roleId;
        private string roleName;
        private string content;
        private ushort servId;
        private UIGrid grid;

        public override com.game.module.test.ViewLayer layerType
        {
            get
            {
                return com.game.module.test.ViewLayer.NoneLayer;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        public void SetData(ulong roleId, string roleName, ushort servId, string content, uint lvl = 0, string name = "", string photo = "", byte job = 0)
        {
            this.roleId = roleId;
            this.roleName = roleName;
            this.content = content;
            this.servId = servId;
            // Private chat, details and flowers are offered only for a player on the local
            // player's server, and the add button also needs the player not to be in the friend
            // list already. Example: servId 3 against a MeVo servId of 5 hides all four, while
            // block, report, personal zone and copy are not touched here.
            bool flag = servId == com.game.vo.MeVo.instance.servId;
            ((UIWidgetContainer) this.btn_gn_sl).SetActive(flag);
            ((UIWidgetContainer) this.btn_gn_xxzl).SetActive(flag);
            ((UIWidgetContainer) this.btn_add).SetActive(flag && com.game.module.test.Singleton<Com.Game.Module.Friend.FriendMode>.Instance.findFriend(roleId) == null);
            ((UIWidgetContainer) this.btn_flower).SetActive(flag);
            this.gameObject.SetActive(true);
            // The grid is repositioned after the buttons are toggled so its layout reflects which
            // buttons are now active.
            this.grid.Reposition();
            // With a name supplied, the header is filled from the arguments at once; with the
            // default empty name, ChatMode is asked for role info and the header is filled later
            // by DataUpdatedWithParam.
            if (name != string.Empty)
            {
                // Only the first string returned by GetLevelString is shown.
                this.labClickLvl.text = VoUtils.GetLevelString(lvl, false)[0];
                this.labClickName.text = name;
                this.clickPhoto.SetInfo(roleId, job, photo, false, false);
            }
            else
                com.game.module.test.Singleton<Com.Game.Module.Chat.ChatMode>.Instance.requestChatRoleInfo(roleId);
        }

        protected override void Init()
        {
            this.grid = this.FindInChild<UIGrid>("grid");
            // AddMissingComponent reuses a HeadSpriteIcon already on the photo object or adds one.
            this.clickPhoto = NGUITools.AddMissingComponent<com.game.module.main.HeadSpriteIcon>(this.FindChild("photo"));
            this.labClickLvl = this.FindInChild<UILabel>("photo/lvl");
            this.labClickName = this.FindInChild<UILabel>("photo/name");
            // Action buttons are looked up under the grid that SetData repositions; the close
            // button is found from the view root instead.
            this.btn_gn_sl = NGUITools.FindInChild<Button>(this.grid.gameObject, "btn_siliao");
            ((UIWidgetContainer) this.btn_gn_sl).onClick = new UIWidgetContainer.VoidDelegate(this.OnPrivateChatClick);
            this.btn_gn_xxzl = NGUITools.FindInChild<Button>(this.grid.gameObject, "btn_xiangxi");
            ((UIWidgetContainer) this.btn_gn_xxzl).onClick = new UIWidgetContainer.VoidDelegate(this.XXZLOnClick);
            this.btn_add = NGUITools.FindInChild<Button>(this.grid.gameObject, "btn_add");
            ((UIWidgetContainer) this.btn_add).onClick = new UIWidgetContainer.VoidDelegate(this.AddOnClick);
            this.btn_flower = NGUITools.FindInChild<Button>(this.grid.gameObject, "btn_flower");
            ((UIWidgetContainer) this.btn_flower).onClick = new UIWidgetContainer.VoidDelegate(this.SendFlowerOnClick);
            this.btn_block = NGUITools.FindInChild<Button>(this.grid.gameObject, "btn_pingbi");
            ((UIWidgetContainer) this.btn_block).onClick = new UIWidgetContainer.VoidDelegate(this.BlockOnClick);
            this.btn_report = NGUITools.FindInChild<Button>(this.grid.gameObject, "btn_jubao");
            ((UIWidgetContainer) this.btn_report).onClick = new UIWidgetContainer.VoidDelegate(this.ReportOnClick);
            this.btn_gn_close = this.FindInChild<Button>("btn_close");
            ((UIWidgetContainer) this.btn_gn_close).onClick = new UIWidgetContainer.VoidDelegate(this.GnCloseOnClick);
            this.btn_personalZone = NGUITools.FindInChild<Button>(this.grid.gameObject, "btn_PersonalZone");
            ((UIWidgetContainer) this.btn_personalZone).onClick = new UIWidgetContainer.VoidDelegate(this.onPersonalZoneClick);
            this.btn_copy = NGUITools.FindInChild<Button>(this.grid.gameObject, "btn_fuzhi");
            ((UIWidgetContainer) this.btn_copy).onClick = new UIWidgetContainer.VoidDelegate(this.CopyOnClick);
        }

        private void OnPrivateChatClick(GameObject go)
        {
            // Both this panel and CommunityView are hidden before the role-info request for the
            // stored roleId is sent.
            this.gameObject.SetActive(false);
            com.game.module.test.Singleton<CommunityView>.Instance.CloseView();
            com.game.module.test.Singleton<Com.Game.Module.Chat.ChatMode>.Instance.requestChatRoleInfo(this.roleId);
        }

        private void XXZLOnClick(GameObject go)
        {
            com.game.module.test.Singleton<Com.Game.Module.Role.OtherInfoView>.Instance.OpenView(this.roleId);
            this.gameObject.SetActive(false);
        }

        private void SendFlowerOnClick(GameObject go)
        {
            com.game.module.test.Singleton<Assets.Scripts.com.game.module.Flower.FlowerView>.Instance.OpenView(this.roleId);
            this.gameObject.SetActive(false);
        }

        private void AddOnClick(GameObject go)
        {
            com.game.module.test.Singleton<Com.Game.Module.Friend.FriendControl>.Instance.SendFriendAskInfo(this.roleId);
            this.gameObject.SetActive(false);
        }

        private void BlockOnClick(GameObject go)
        {
            string content = string.Format(LanguageManager.GetWord("ChatView_5600"), (object)this.roleName);
            // The block is sent only if OK is chosen, but the panel hides at once, whichever
            // button is pressed.
            com.game.Public.Confirm.ConfirmMgr.Instance.ShowOkCancelAlert(content, "OK_CANCEL", (com.game.Public.Confirm.ClickCallback)(() => com.game.module.test.Singleton<Com.Game.Module.Chat.ChatMode>.Instance.SendBlockPlayer(this.roleId, this.roleName, true)), NGUIText.Alignment.Automatic);
            this.gameObject.SetActive(false);
        }

        private void ReportOnClick(GameObject go)
        {
            string content = string.Format(LanguageManager.GetWord("ChatView_5800"), (object)this.roleName);
            // Unlike blocking, the panel stays visible until a choice is made: OK reports roleId
            // with the content stored by SetData, and cancel only hides the panel.
            com.game.Public.Confirm.ConfirmMgr.Instance.ShowCommonAlert(content, "OK_CANCEL", (com.game.Public.Confirm.ClickCallback)(() =>
            {
                com.game.module.test.Singleton<Com.Game.Module.Chat.ChatMode>.Instance.SendReportPlayer(this.roleId, this.content);
                this.gameObject.SetActive(false);
            }), LanguageManager.GetWord("ConfirmView.Ok"), (com.game.Public.Confirm.ClickCallback)(() => this.gameObject.SetActive(false)), LanguageManager.GetWord("ConfirmView.Cancel"));
        }

        private void GnCloseOnClick(GameObject go)
        {
            this.gameObject.SetActive(false);
        }

        private void onPersonalZoneClick(GameObject go)
        {
            // CommunityView is reopened for the stored roleId; this panel is not deactivated here.
            com.game.module.test.Singleton<CommunityView>.Instance.CloseView();
            com.game.module.test.Singleton<CommunityView>.Instance.OpenView(this.roleId, false);
        }

        private void CopyOnClick(GameObject go)
        {
            // Copies the player's name, not the stored content.
            AppNet.main.CopyToClickboard(this.roleName);
            this.gameObject.SetActive(false);
            com.game.Public.Message.MessageManager.Show(LanguageManager.GetWord("CommunityInteractiveView_100"), com.game.Public.Message.MessageManager.ShowType.NORMAL);
        }

        public override void RegisterUpdateHandler()
        {
            // DataUpdatedWithParam can fill the header after a role-info request only while this
            // registration is in place.
            com.game.module.test.Singleton<Com.Game.Module.Chat.ChatMode>.Instance.dataUpdatedWithParam += new com.game.module.test.DataUpateHandlerWithParam(this.DataUpdatedWithParam);
        }

        public override void CancelUpdateHandler()
        {
            // Removing a newly created delegate works because C# delegate equality compares target
            // and method.
            com.game.module.test.Singleton<Com.Game.Module.Chat.ChatMode>.Instance.dataUpdatedWithParam -= new com.game.module.test.DataUpateHandlerWithParam(this.DataUpdatedWithParam);
        }

        private void DataUpdatedWithParam(object sender, int code, object param)
        {
            // Only role-info updates are used, and only while CommunityView is open; all other
            // ChatMode updates are ignored.
            if (code != com.game.module.test.Singleton<Com.Game.Module.Chat.ChatMode>.Instance.UPDATE_OTHER_INFO || !com.game.module.test.Singleton<CommunityView>.Instance.IsOpened)
                return;
            // The payload is cast directly to ChatBasicInfoReqMsg_10_10, so any other object type
            // throws InvalidCastException.
            Proto.ChatBasicInfoReqMsg_10_10 chatBasicInfoReqMsgForm = (Proto.ChatBasicInfoReqMsg_10_10)param;
            this.labClickLvl.text = VoUtils.GetLevelString(chatBasicInfoReqMsgForm.roleLvl, false)[0];
            this.labClickName.text = chatBasicInfoReqMsgForm.roleName;
            // The icon uses the stored roleId rather than an id from the message, so the reply is
            // shown for whichever player SetData was last given.
            this.clickPhoto.SetInfo(this.roleId, chatBasicInfoReqMsgForm.roleJob, chatBasicInfoReqMsgForm.customIcon, false, false);
        }
    }
}
