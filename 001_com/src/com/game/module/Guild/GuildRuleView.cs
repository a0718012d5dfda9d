/*
 * Shows a popup of actions on one guild member, chosen by comparing the viewer's guild position
 * with that member's. ShowWindow stores the member and opens the view, and on each open
 * HandleAfterOpenView runs UpdateInfo, which shows only the management buttons the viewer's
 * position allows for the target's position. UpdateInfo then repositions the grid and sizes the
 * background to fit. Each handler closes the popup and passes the member's id to another module:
 * chat, friends, the other-player info view, or GuildMode.ManageGuild with an operation code and a
 * position value.
 */
using PCustomDataType;
using UnityEngine;
using com.game.module.test;
using com.game.vo;
using Com.Game.Module.Role;
using Com.Game.Module.Chat;
using Com.Game.Module.Friend;

namespace Com.Game.Module.Guild
{
    public class GuildRuleView : BaseView<GuildRuleView>
    {
        private Button btnClose;
        private UISprite bg;
        private Button btnSiliao;
        private Button btnFriend;
        private Button btnInviteTeam;
        private Button btnAssign;
        private Button btnReduce;
        private Button btnPromote;
        private Button btnConvertion;
        private Button btnKick;
        private Button btnLook;
        private UIGrid grid;
        /// <summary>
        /// Target of every action; set only by ShowWindow and read by UpdateInfo and all the
        /// handlers, so it must be assigned before the view opens.
        /// </summary>
        private PGuildMember member;

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        protected override void Init()
        {
            btnClose = FindInChild<Button>("tanchuang1/btn_close");
            bg = FindInChild<UISprite>("tanchuang1/diban");
            btnSiliao = FindInChild<Button>("grid/btn_siliao");
            btnFriend = FindInChild<Button>("grid/btn_friend");
            btnInviteTeam = FindInChild<Button>("grid/btn_invite_team");
            // The team-invite button is hidden here and gets no click handler, while private chat
            // and friend are shown for any member; btnLook is never toggled by this class.
            btnInviteTeam.SetActive(false);
            btnAssign = FindInChild<Button>("grid/btn_assign");
            btnReduce = FindInChild<Button>("grid/btn_reduce");
            btnLook = FindInChild<Button>("grid/btn_look");
            btnPromote = FindInChild<Button>("grid/btn_promote");
            btnConvertion = FindInChild<Button>("grid/btn_conversion");
            btnKick = FindInChild<Button>("grid/btn_kick");
            grid = FindInChild<UIGrid>("grid");

            btnClose.onClick = CloseOnClick;
            btnSiliao.onClick = SiliaoOnClick;
            btnFriend.onClick = FriendOnClick;
            btnAssign.onClick = AssignOnClick;
            btnReduce.onClick = ReduceOnClick;
            btnPromote.onClick = PromoteOnClick;
            btnConvertion.onClick = ConvertionOnClick;
            btnKick.onClick = KickOnClick;
            btnLook.onClick = LookOnClick;

            btnSiliao.SetActive(true);
            btnFriend.SetActive(true);
        }

        /// <summary>
        /// The background starts at 215 and each shown management button adds 55: a president
        /// viewing a vice-president sees assign and reduce only, giving 215 + 55 + 55 = 325.
        /// </summary>
        private void UpdateInfo()
        {
            // member is dereferenced without a null check, so the view has to be opened through
            // ShowWindow.
            GuildPosition pos = (GuildPosition)member.position;
            GuildPosition mypos = (GuildPosition)MeVo.instance.guildPosition;
            int bgHeight = 215;

            //指派会长 只有会长可以操作
            if (mypos == GuildPosition.President && pos == GuildPosition.VicePresident)
            {
                btnAssign.SetActive(true);
                bgHeight += 55;
            }
            else
            {
                btnAssign.SetActive(false);
            }

            //撤销职位 会长撤销副会长~会员，副会长撤销会员
            if ((mypos == GuildPosition.President && (pos == GuildPosition.VicePresident
                                                      || pos == GuildPosition.EliteMember))
                || (mypos == GuildPosition.VicePresident && pos == GuildPosition.EliteMember))
            {
                btnReduce.SetActive(true);
                bgHeight += 55;
            }
            else
            {
                btnReduce.SetActive(false);
            }

            //任命职位 会长任命正式成员~精英会员~副会长，副会长任命正式成员
            if ((mypos == GuildPosition.President
                 && (pos == GuildPosition.NormalMember || pos == GuildPosition.EliteMember))
                || (mypos == GuildPosition.VicePresident && pos == GuildPosition.NormalMember))
            {
                btnPromote.SetActive(true);
                bgHeight += 55;
            }
            else
            {
                btnPromote.SetActive(false);
            }

            //踢出帮战 会长和副会长 正式成员 和 预备成员
            if ((mypos == GuildPosition.President || mypos == GuildPosition.VicePresident)
                && (pos == GuildPosition.NormalMember || pos == GuildPosition.Trainee))
            {
                btnKick.SetActive(true);
                bgHeight += 55;
            }
            else
            {
                btnKick.SetActive(false);
            }

            //转正 会长和副会长~ 预备会员
            if ((mypos == GuildPosition.President || mypos == GuildPosition.VicePresident) 
                && pos == GuildPosition.Trainee)
            {
                btnConvertion.SetActive(true);
                bgHeight += 55;
            }
            else
            {
                btnConvertion.SetActive(false);
            }

            // Repositioning after the toggles closes the gaps left by hidden buttons, and the
            // background height then matches the count of visible ones.
            grid.Reposition();
            bg.height = bgHeight;
        }

        private void CloseOnClick(GameObject go)
        {
            CloseView();
        }

        protected override void HandleAfterOpenView()
        {
            // Runs on every open, so the buttons always reflect the member passed to the latest
            // ShowWindow call.
            UpdateInfo();
        }

        private void SiliaoOnClick(GameObject go)
        {
            // The guild and role views are closed along with this popup before the chat module is
            // asked for the member's info.
            CloseView();
            GuildView.Instance.CloseView();
            RoleView.Instance.CloseView();
            ChatMode.Instance.requestChatRoleInfo(member.id);
        }

        private void FriendOnClick(GameObject go)
        {
            // An existing friend gets a notice and the popup stays open; only otherwise is it
            // closed and a friend request sent.
            if (FriendMode.Instance.findFriend(member.id) != null)
            {
                com.game.Public.Message.MessageManager.Show(LanguageManager.GetWord("GuildRuleView_300"));
                return;
            }
            CloseView();
            FriendControl.Instance.SendFriendAskInfo(member.id);
        }

        private void InviteOnClick(GameObject go)
        {
        }

        private void ReduceOnClick(GameObject go)
        {
            CloseView();
            //撤销职位
            int pos = member.position + 1;
            GuildMode.Instance.ManageGuild(2, member.id, (byte) pos);
        }

        private void PromoteOnClick(GameObject go)
        {
            CloseView();
            //任命为 member.position -1
            int pos = member.position - 1;
            GuildMode.Instance.ManageGuild(1, member.id, (byte) pos);
        }

        private void ConvertionOnClick(GameObject go)
        {
            CloseView();
            // Unlike reduce and promote, the position sent here is fixed at 4 and not derived from
            // member.position.
            GuildMode.Instance.ManageGuild(1, member.id, 4);
        }

        private void LookOnClick(GameObject go)
        {
            CloseView();
            OtherInfoView.Instance.OpenView(member.id);
        }

        private void KickOnClick(GameObject go)
        {
            CloseView();
            // Unlike the rank changes, the position argument is fixed at 0 here.
            GuildMode.Instance.ManageGuild(3, member.id, 0);
        }

        private void AssignOnClick(GameObject go)
        {
            CloseView();
            // Always sends position 1 whatever the target's current value; UpdateInfo shows this
            // button only to a president viewing a vice-president.
            GuildMode.Instance.ManageGuild(0, member.id, 1);
        }


        private void Dismiss()
        {
            GuildMode.Instance.ManageGuild(2, member.id, 0);
        }

        /// <summary>
        /// Storing member before OpenView matters because HandleAfterOpenView reads it to lay out
        /// the buttons.
        /// </summary>
        public void ShowWindow(PGuildMember member)
        {
            this.member = member;
            OpenView();
        }
    }
}
