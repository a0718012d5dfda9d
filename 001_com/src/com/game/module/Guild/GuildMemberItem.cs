/*
 * Binds one row of the guild member list to a PGuildMember: level, name, position, job, VIP
 * sprite, time since logout, and current and total contribution. Init must run before
 * SetMemberInfo. SetMemberInfo must run before ShowDelTag, SetMemberPosition or any click, since
 * those read memberInfo without a null check. Row colors set apart the local player, members whose
 * lastLogoutTime is 0, and everyone else. Clicking another member opens GuildRuleView for them. In
 * GuildMemberView batch mode, trainees and normal members get a delete button that, after
 * confirmation, shows the waiting view and calls ManageGuild with 3 and that member's id.
 */
namespace Com.Game.Module.Guild
{
    using com.game.Public.Confirm;
    using com.game.Public.UICommon;
    using com.game.utils;
    using Assets.Scripts.com.game.consts;
    using com.game.consts;
    using com.game.data;
    using com.game.module.RoleReborn;
    using com.game.module.SystemData;
    using com.game.module.test;
    using com.game.vo;
    using Com.Game.Module.Waiting;
    using UnityEngine;

    public class GuildMemberItem
    {
        public GameObject guildMemberGameObejct;
        private PCustomDataType.PGuildMember memberInfo;
        private UILabel labLevel;
        private UILabel labName;
        private UILabel labOffice;
        private UISprite sprVip;
        private UIWidgetContainer btnMember;
        private UILabel labOffline;
        private UILabel labJob;
        private UILabel labHisContri;
        private UILabel labContri;
        private int index;
        private UISprite bgSprite;
        private GameObject delTag;

        public void Init(GameObject obj)
        {
            this.guildMemberGameObejct = obj;
            this.initView();
        }

        private void initView()
        {
            this.labLevel = NGUITools.FindInChild<UILabel>(this.guildMemberGameObejct, "level");
            this.labName = NGUITools.FindInChild<UILabel>(this.guildMemberGameObejct, "rolename");
            this.labOffice = NGUITools.FindInChild<UILabel>(this.guildMemberGameObejct, "office");
            this.labJob = NGUITools.FindInChild<UILabel>(this.guildMemberGameObejct, "job");
            this.labOffline = NGUITools.FindInChild<UILabel>(this.guildMemberGameObejct, "offtime");
            this.labContri = NGUITools.FindInChild<UILabel>(this.guildMemberGameObejct, "contri");
            this.labHisContri = NGUITools.FindInChild<UILabel>(this.guildMemberGameObejct, "hiscontri");
            this.sprVip = NGUITools.FindInChild<UISprite>(this.guildMemberGameObejct, "vip");
            this.bgSprite = NGUITools.FindInChild<UISprite>(this.guildMemberGameObejct, "bg");
            this.btnMember = this.guildMemberGameObejct.GetComponent<UIWidgetContainer>();
            // The row must contain a del child holding a Button, since GetComponent is called on
            // it straight away.
            this.delTag = NGUITools.FindChild(this.guildMemberGameObejct, "del");
            Button component = this.delTag.GetComponent<Button>();
            component.onClick = new UIWidgetContainer.VoidDelegate(this.DelOnClick);
            this.btnMember.onClick = new UIWidgetContainer.VoidDelegate(this.MemberOnClick);
        }

        public void SetMemberInfo(PCustomDataType.PGuildMember info, int i)
        {
            this.index = i;
            this.memberInfo = info;
            this.labLevel.text = RoleRebornMode.Instance.GetRebornAndLv((int) this.memberInfo.lvl);
            this.labName.text = this.memberInfo.name;
            this.labOffice.text = GuildMode.Instance.GetPositionStr((GuildPosition) this.memberInfo.position);
            // When the local player's guildId equals 10000, the job label and both contribution
            // labels are left empty.
            this.labJob.text = (MeVo.instance.guildId == 10000) ? string.Empty : PlayerConst.getJobNameById((PlayerConst.PlayerJobConst) this.memberInfo.job);
            this.sprVip.spriteName = UIUtils.GetVipSpriteName(this.memberInfo.vip);
            this.labOffline.text = this.GetOfflineInfo();
            this.labContri.text = (MeVo.instance.guildId == 10000) ? string.Empty : this.memberInfo.devotion.ToString();
            this.labHisContri.text = (MeVo.instance.guildId == 10000) ? string.Empty : this.memberInfo.totalDevotion.ToString();
            this.guildMemberGameObejct.SetActive(true);
            this.guildMemberGameObejct.name = "item_" + this.index.ToString().PadLeft(4, '0');
            this.bgSprite.spriteName = (this.index % 2) != 0 ? "liebiaodi2" : "liebiaodi1";
            // Each branch sets all seven label colors, so no color from an earlier call on this
            // row lingers. The local player's row gets Color1 and the txtinput6 background. A
            // member with lastLogoutTime 0 gets Color4, and anyone else gets Color5; those two
            // keep the alternating background.
            if (this.memberInfo.id == MeVo.instance.Id)
            {
                this.bgSprite.spriteName = "txtinput6";
                this.labLevel.color = ColorConst.Color1_color;
                this.labName.color = ColorConst.Color1_color;
                this.labOffice.color = ColorConst.Color1_color;
                this.labJob.color = ColorConst.Color1_color;
                this.labContri.color = ColorConst.Color1_color;
                this.labOffline.color = ColorConst.Color1_color;
                this.labHisContri.color = ColorConst.Color1_color;
            }
            else if (this.memberInfo.lastLogoutTime == 0)
            {
                this.bgSprite.spriteName = (this.index % 2) != 0 ? "liebiaodi2" : "liebiaodi1";
                this.labLevel.color = ColorConst.Color4_color;
                this.labName.color = ColorConst.Color4_color;
                this.labOffice.color = ColorConst.Color4_color;
                this.labJob.color = ColorConst.Color4_color;
                this.labContri.color = ColorConst.Color4_color;
                this.labOffline.color = ColorConst.Color4_color;
                this.labHisContri.color = ColorConst.Color4_color;
            }
            else
            {
                this.bgSprite.spriteName = (this.index % 2) != 0 ? "liebiaodi2" : "liebiaodi1";
                this.labLevel.color = ColorConst.Color5_color;
                this.labName.color = ColorConst.Color5_color;
                this.labOffice.color = ColorConst.Color5_color;
                this.labJob.color = ColorConst.Color5_color;
                this.labContri.color = ColorConst.Color5_color;
                this.labOffline.color = ColorConst.Color5_color;
                this.labHisContri.color = ColorConst.Color5_color;
            }
            this.ShowDelTag();
        }

        public void ShowDelTag()
        {
            if (this.delTag != null)
            {
                GuildPosition position = (GuildPosition) this.memberInfo.position;
                // Only trainees and normal members can be marked for deletion, and only while
                // GuildMemberView is in batch mode.
                this.delTag.SetActive(GuildMemberView.Instance.IsBatchMode && ((position == GuildPosition.Trainee) || (position == GuildPosition.NormalMember)));
            }
        }

        private void MemberOnClick(GameObject go)
        {
            // An id of 0 or the local player's own id opens nothing.
            if (this.memberInfo.id != 0)
            {
                if (this.memberInfo.id != MeVo.instance.Id)
                {
                    GuildRuleView.Instance.ShowWindow(this.memberInfo);
                }
            }
        }

        private void DelOnClick(GameObject go)
        {
            // The confirmation names the member in colored text, and the request is sent only from
            // the confirm callback, after the waiting view opens.
            string msg = string.Format(LanguageManager.GetWord("GuildMemberItem_500"), ColorUtils.GetColorText("[009CED]", this.memberInfo.name));
            ConfirmMgr.Instance.ShowCommonAlert2(msg, "DelGuildDepotItem", delegate
            {
                WaitingView.Instance.OpenView(true, null);
                GuildMode.Instance.ManageGuild(3, this.memberInfo.id, 0);
            }, string.Empty, null, string.Empty);
        }

        /// <summary>
        /// Builds the time-since-logout text; a lastLogoutTime of 0 gets the GuildMemberItem_100
        /// text, matching the Color4 case in SetMemberInfo.
        /// </summary>
        private string GetOfflineInfo()
        {
            int num2;
            int num3;
            int num4;
            if (this.memberInfo.lastLogoutTime == 0)
            {
                return LanguageManager.GetWord("GuildMemberItem_100");
            }
            // The gap is cast to int and falls into one of three ranges: at least 0x15180 (86400),
            // above 0xe10 (3600), or the rest counted in units of 60.
            int num = (int) (ServerTime.Instance.Timestamp - this.memberInfo.lastLogoutTime);
            if (num >= 0x15180)
            {
                num2 = num / 0x15180;
                // The count is capped at 3: a gap of 200000 gives 2, while 400000 gives 4 and is
                // shown as 3.
                num2 = Mathf.Min(3, num2);
                return (num2 + LanguageManager.GetWord("GuildMemberItem_200"));
            }
            // Exactly 3600 is not above 0xe10, so it falls to the last case and shows 60; a gap of
            // 7300 shows 2 here.
            if (num > 0xe10)
            {
                return ((num / 0xe10) + LanguageManager.GetWord("GuildMemberItem_300"));
            }
            num3 = num / 60;
            // Gaps under 60, including negative ones, still show 1, so this text never reads 0.
            num4 = Mathf.Max(1, num3);
            return (num4 + LanguageManager.GetWord("GuildMemberItem_400"));
        }

        public void SetMemberPosition(ulong roleId, byte pos)
        {
            // Refreshes the office label from the stored memberInfo.position when this row is
            // roleId's member or the local player; other rows are left unchanged.
            if ((this.memberInfo.id == roleId) || (this.memberInfo.id == MeVo.instance.Id))
            {
                this.labOffice.text = GuildMode.Instance.GetPositionStr((GuildPosition) this.memberInfo.position);
            }
        }
    }
}
