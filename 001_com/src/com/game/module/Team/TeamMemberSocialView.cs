/*
 * Popup of social actions for one team member: private chat, detailed info, friend request and
 * personal zone. OpenView(id) stores the role id before opening. Each button passes that id to the
 * matching module and then closes the popup.
 */
using System;
using com.game.module.Community;
using com.game.module.test;
using Com.Game.Module.Chat;
using Com.Game.Module.Friend;
using Com.Game.Module.Role;
using UnityEngine;
namespace com.game.module.Team
{
	internal class TeamMemberSocialView : BaseView<TeamMemberSocialView>
	{
        private Button btn_gn_sl;
        private Button btn_gn_xxzl;
        private Button btn_add;
        private Button btn_personalZone;
        /// <summary>
        /// Set only in OpenView(id). All four buttons read it, so the popup must be opened through
        /// that overload to target the right player.
        /// </summary>
        private UInt64 roleId;

		public TeamMemberSocialView ()
		{
		}

		public override ViewLayer layerType
		{
			get{ return ViewLayer.NoneLayer; }
		}

		protected override void Init()
		{
            this.FindInChild<Button>("btn_close").onClick = delegate(GameObject o)
            {
                this.CloseView();
            };
            btn_gn_sl = this.FindInChild<Button>("btn_siliao");
            btn_gn_sl.onClick = OnPrivateChatClick;
            btn_gn_xxzl = this.FindInChild<Button>("btn_xiangxi");
            btn_gn_xxzl.onClick = XXZLOnClick;
            btn_add = this.FindInChild<Button>("btn_add");
            btn_add.onClick = AddOnClick;
            btn_personalZone = this.FindInChild<Button>("btn_PersonalZone");
            btn_personalZone.onClick = onPersonalZoneClick;
		}

        private void onPersonalZoneClick(GameObject go)
        {
            Singleton<CommunityView>.Instance.OpenView(roleId, false);
            this.CloseView();
        }

        private void AddOnClick(GameObject go)
        {
            Singleton<FriendControl>.Instance.SendFriendAskInfo(roleId);
            CloseView();
        }

        private void XXZLOnClick(GameObject go)
        {
            Singleton<OtherInfoView>.Instance.OpenView(roleId);
            this.CloseView();
        }

        private void OnPrivateChatClick(GameObject go)
        {
            Singleton<ChatMode>.Instance.requestChatRoleInfo(roleId);
            this.CloseView();
        }

        /// <summary>
        /// Hides the base OpenView so the id is stored before the view opens and its buttons can be
        /// clicked.
        /// </summary>
        public new void OpenView(UInt64 id)
        {
            roleId = id;
            base.OpenView();
        }
	}
}
