/*
 * Shows one guild member in the box grant list, with level, office, VIP and current and total
 * devotion. Init caches the widgets and wires the grant button. SetMemberInfo fills them, enables
 * the button only when GuildMode.CheckPresident is true, and renames the row by index. A click
 * grants the box to the stored member id and opens the waiting view.
 */
namespace Com.Game.Module.Guild
{
    using Assets.Scripts.com.game.consts;
    using com.game.module.RoleReborn;
    using com.game.module.test;
    using com.game.Public.UICommon;
    using UnityEngine;

    public class GuildBoxItem
    {
        public GameObject guildMemberGameObejct;
        /// <summary>
        /// The member shown by this row. PresentOnClick sends its id, so SetMemberInfo must run
        /// first.
        /// </summary>
        private PCustomDataType.PGuildMember memberInfo;
        private UILabel labLevel;
        private UILabel labName;
        private UILabel labOffice;
        private UISprite sprVip;
        private UILabel labHisContri;
        private UILabel labContri;
        private Button btnPresent;
        private int index;
        private UISprite bgSprite;

        public void Init(GameObject obj)
        {
            this.guildMemberGameObejct = obj;
            this.initView();
        }

        private void initView()
        {
            this.labLevel = NGUITools.FindInChild<UILabel>(this.guildMemberGameObejct, "level");
            this.labName = NGUITools.FindInChild<UILabel>(this.guildMemberGameObejct, "fmlname");
            this.labOffice = NGUITools.FindInChild<UILabel>(this.guildMemberGameObejct, "office");
            this.labContri = NGUITools.FindInChild<UILabel>(this.guildMemberGameObejct, "contri");
            this.labHisContri = NGUITools.FindInChild<UILabel>(this.guildMemberGameObejct, "hiscontri");
            this.sprVip = NGUITools.FindInChild<UISprite>(this.guildMemberGameObejct, "vip");
            this.btnPresent = NGUITools.FindInChild<Button>(this.guildMemberGameObejct, "btn_grant");
            this.bgSprite = NGUITools.FindInChild<UISprite>(this.guildMemberGameObejct, "bg");
            this.btnPresent.onClick = new UIWidgetContainer.VoidDelegate(this.PresentOnClick);
        }

        public void SetMemberInfo(PCustomDataType.PGuildMember info, int i)
        {
            this.index = i;
            this.memberInfo = info;
            this.labLevel.text = Singleton<RoleRebornMode>.Instance.GetRebornAndLv((int) this.memberInfo.lvl);
            this.labName.text = this.memberInfo.name;
            // The position number is cast to GuildPosition, and GuildMode turns it into text.
            this.labOffice.text = Singleton<GuildMode>.Instance.GetPositionStr((GuildPosition) this.memberInfo.position);
            this.sprVip.spriteName = UIUtils.GetVipSpriteName(this.memberInfo.vip);
            this.labContri.text = this.memberInfo.devotion.ToString();
            this.labHisContri.text = this.memberInfo.totalDevotion.ToString();
            this.guildMemberGameObejct.SetActive(true);
            // Permission is read once per SetMemberInfo call. PresentOnClick does not check it
            // again and relies on the button's enabled state.
            this.btnPresent.isEnabled = Singleton<GuildMode>.Instance.CheckPresident();
            this.guildMemberGameObejct.name = "item_" + this.index.ToString().PadLeft(4, '0');
            // For example, index 3 gives "item_0003" and the odd background liebiaodi2, while even
            // indexes get liebiaodi1.
            this.bgSprite.spriteName = ((this.index % 2) != 0) ? "liebiaodi2" : "liebiaodi1";
        }

        private void PresentOnClick(GameObject go)
        {
            // The grant request is sent first, then the waiting view opens.
            Singleton<GuildMode>.Instance.PresentGiftBox(this.memberInfo.id);
            Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.OpenView(true, null);
        }
    }
}
