/*
 * Shows one guild join applicant in a list row and lets the viewer reject, accept or chat with
 * them. Init caches the widgets and wires the three buttons. SetMemberInfo stores the applicant
 * and its list index, fills the labels and renames the row. Reject and accept both check GuildMode
 * permission before sending Verify with the applicant id, while chat needs no permission.
 */
namespace Com.Game.Module.Guild
{
    using Assets.Scripts.com.game.consts;
    using Com.Game.Module.Chat;
    using com.game.module.RoleReborn;
    using com.game.module.test;
    using com.game.Public.Message;
    using com.game.Public.UICommon;
    using UnityEngine;

    public class GuildApplyItem
    {
        public GameObject guildMemberGameObejct;
        /// <summary>
        /// The applicant shown by this row. Every handler sends its id, so SetMemberInfo must run
        /// before any click.
        /// </summary>
        private PCustomDataType.PGuildApplyMember memberInfo;
        private UILabel labLevel;
        private UILabel labName;
        private UILabel labJob;
        private Button btnCancel;
        private UISprite vipLevel;
        private Button btnAccept;
        private Button btnChat;
        private int index;
        private UISprite bgSprite;

        public void Init(GameObject obj)
        {
            this.guildMemberGameObejct = obj;
            this.initView();
        }

        private void initView()
        {
            this.btnCancel = NGUITools.FindInChild<Button>(this.guildMemberGameObejct, "btn_reject");
            this.btnAccept = NGUITools.FindInChild<Button>(this.guildMemberGameObejct, "btn_accept");
            this.btnChat = NGUITools.FindInChild<Button>(this.guildMemberGameObejct, "btn_chat");
            this.labLevel = NGUITools.FindInChild<UILabel>(this.guildMemberGameObejct, "level");
            this.vipLevel = NGUITools.FindInChild<UISprite>(this.guildMemberGameObejct, "vip");
            this.labName = NGUITools.FindInChild<UILabel>(this.guildMemberGameObejct, "fmlname");
            this.labJob = NGUITools.FindInChild<UILabel>(this.guildMemberGameObejct, "job");
            this.bgSprite = NGUITools.FindInChild<UISprite>(this.guildMemberGameObejct, "bg");
            this.btnCancel.onClick = new UIWidgetContainer.VoidDelegate(this.CancelOnClick);
            this.btnAccept.onClick = new UIWidgetContainer.VoidDelegate(this.AcceptOnClick);
            this.btnChat.onClick = new UIWidgetContainer.VoidDelegate(this.ChatOnClick);
        }

        public void SetMemberInfo(PCustomDataType.PGuildApplyMember info, int i)
        {
            this.index = i;
            this.memberInfo = info;
            // lvl is cast to int, and RoleRebornMode turns it into the reborn-and-level text.
            this.labLevel.text = Singleton<RoleRebornMode>.Instance.GetRebornAndLv((int) this.memberInfo.lvl);
            this.vipLevel.spriteName = UIUtils.GetVipSpriteName(this.memberInfo.vip);
            this.labName.text = this.memberInfo.name;
            this.labJob.text = PlayerConst.getJobNameById((PlayerConst.PlayerJobConst) this.memberInfo.job);
            this.guildMemberGameObejct.SetActive(true);
            // The index is padded to four digits, so 5 gives "item_0005" and names sort as text in
            // index order up to 9999. Odd indexes get liebiaodi2 and even ones liebiaodi1, which
            // alternates row backgrounds.
            this.guildMemberGameObejct.name = "item_" + this.index.ToString().PadLeft(4, '0');
            this.bgSprite.spriteName = ((this.index % 2) != 0) ? "liebiaodi2" : "liebiaodi1";
        }

        private void CancelOnClick(GameObject go)
        {
            if (Singleton<GuildMode>.Instance.CheckPermission())
            {
                // With permission, the waiting view opens and Verify is sent with false to reject.
                // Without it, only a message shows and no request goes out.
                Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.OpenView(true, null);
                Singleton<GuildMode>.Instance.Verify(this.memberInfo.id, false);
            }
            else
            {
                MessageManager.Show(LanguageManager.GetWord("GuildApplyItem_100"), MessageManager.ShowType.NORMAL);
            }
        }

        private void AcceptOnClick(GameObject go)
        {
            if (Singleton<GuildMode>.Instance.CheckPermission())
            {
                Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.OpenView(true, null);
                // Accept sends Verify with true. When permission is denied it shows
                // GuildApplyItem_200 rather than the reject message.
                Singleton<GuildMode>.Instance.Verify(this.memberInfo.id, true);
            }
            else
            {
                MessageManager.Show(LanguageManager.GetWord("GuildApplyItem_200"), MessageManager.ShowType.NORMAL);
            }
        }

        private void ChatOnClick(GameObject go)
        {
            // Asks ChatMode for the applicant's role info by id, with no permission check.
            Singleton<ChatMode>.Instance.requestChatRoleInfo(this.memberInfo.id);
        }
    }
}
