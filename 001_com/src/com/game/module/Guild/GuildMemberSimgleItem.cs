/*
 * Binds one row of a compact guild member list to a PGuildMember, showing level, name, position,
 * job and VIP sprite under the xinxi child. Init must run before SetMemberInfo, which must run
 * before any click or SetMemberPosition, since they read memberInfo without a null check. Clicking
 * the xinxi area opens GuildRuleView for any member other than the local player. A silkRoad
 * button, shown only on other members whose silkRoadsForHelp is 1, asks SilkRoadControl for that
 * member's info once SilkRoadMode allows it.
 */
namespace Com.Game.Module.Guild
{
    using Assets.Scripts.com.game.module.SilkRoad;
    using com.game.Public.UICommon;
    using Assets.Scripts.com.game.consts;
    using com.game.consts;
    using com.game.module.RoleReborn;
    using com.game.module.test;
    using com.game.vo;
    using UnityEngine;

    public class GuildMemberSimgleItem
    {
        public GameObject guildMemberGameObejct;
        private PCustomDataType.PGuildMember memberInfo;
        private UILabel labLevel;
        private UILabel labName;
        private UILabel labOffice;
        private UILabel labJob;
        private UISprite sprVip;
        private int index;
        private UISprite bgSprite;
        private GameObject goSilkRoad;
        private UIWidgetContainer goTotal;

        public void Init(GameObject obj)
        {
            this.guildMemberGameObejct = obj;
            this.initView();
        }

        private void initView()
        {
            this.labLevel = NGUITools.FindInChild<UILabel>(this.guildMemberGameObejct, "xinxi/level");
            this.labName = NGUITools.FindInChild<UILabel>(this.guildMemberGameObejct, "xinxi/rolename");
            this.labOffice = NGUITools.FindInChild<UILabel>(this.guildMemberGameObejct, "xinxi/office");
            this.labJob = NGUITools.FindInChild<UILabel>(this.guildMemberGameObejct, "xinxi/job");
            this.sprVip = NGUITools.FindInChild<UISprite>(this.guildMemberGameObejct, "xinxi/vip");
            this.bgSprite = NGUITools.FindInChild<UISprite>(this.guildMemberGameObejct, "xinxi/bg");
            // The xinxi/silkRoad child must carry a UIWidgetContainer, since its onClick is set at
            // once.
            this.goSilkRoad = NGUITools.FindChild(this.guildMemberGameObejct, "xinxi/silkRoad");
            this.goSilkRoad.GetComponent<UIWidgetContainer>().onClick = delegate (GameObject o) {
                // CanHelpAndTips(true) gates the request; when it returns false, nothing is sent
                // from here.
                if (SilkRoadMode.Instance.CanHelpAndTips(true))
                {
                    SilkRoadControl.Instance.GetInfo(this.memberInfo.id, 1);
                }
            };
            this.goTotal = NGUITools.FindInChild<UIWidgetContainer>(this.guildMemberGameObejct, "xinxi");
            this.goTotal.onClick = new UIWidgetContainer.VoidDelegate(this.DetalOnClick);
        }

        private void DetalOnClick(GameObject go)
        {
            // Ignores id 0 and the local player's own row.
            if (this.memberInfo.id != 0)
            {
                if (this.memberInfo.id != MeVo.instance.Id)
                {
                    GuildRuleView.Instance.ShowWindow(this.memberInfo);
                }
            }
        }

        public void SetMemberInfo(PCustomDataType.PGuildMember info, int i)
        {
            this.index = i;
            this.memberInfo = info;
            this.labLevel.text = RoleRebornMode.Instance.GetRebornAndLv((int) this.memberInfo.lvl);
            this.labName.text = this.memberInfo.name;
            this.labOffice.text = GuildMode.Instance.GetPositionStr((GuildPosition) this.memberInfo.position);
            // When the local player's guildId equals 10000, the job label is left empty.
            this.labJob.text = (MeVo.instance.guildId == 10000) ? string.Empty : PlayerConst.getJobNameById((PlayerConst.PlayerJobConst) this.memberInfo.job);
            this.sprVip.spriteName = UIUtils.GetVipSpriteName(this.memberInfo.vip);
            this.guildMemberGameObejct.SetActive(true);
            this.guildMemberGameObejct.name = "item_" + this.index.ToString().PadLeft(4, '0');
            // The local player's row hides the silkRoad button and uses Color1 with the txtinput6
            // background. Other rows use Color4, with backgrounds alternating by index: liebiaodi2
            // for odd and liebiaodi1 for even.
            if (this.memberInfo.id == MeVo.instance.Id)
            {
                this.goSilkRoad.SetActive(false);
                this.bgSprite.spriteName = "txtinput6";
                this.labLevel.color = ColorConst.Color1_color;
                this.labName.color = ColorConst.Color1_color;
                this.labOffice.color = ColorConst.Color1_color;
                this.labJob.color = ColorConst.Color1_color;
            }
            else
            {
                // Only a silkRoadsForHelp value of exactly 1 shows the button; any other value
                // hides it, which also clears a button left visible by an earlier call on this
                // row.
                if (this.memberInfo.silkRoadsForHelp == 1)
                {
                    this.goSilkRoad.SetActive(true);
                }
                else
                {
                    this.goSilkRoad.SetActive(false);
                }
                this.bgSprite.spriteName = (this.index % 2) != 0 ? "liebiaodi2" : "liebiaodi1";
                this.labLevel.color = ColorConst.Color4_color;
                this.labName.color = ColorConst.Color4_color;
                this.labOffice.color = ColorConst.Color4_color;
                this.labJob.color = ColorConst.Color4_color;
            }
        }

        public void SetMemberPosition(ulong roleId, byte pos)
        {
            // Refreshes the office text from the stored memberInfo.position when this row is
            // roleId's member or the local player; other rows are left alone.
            if ((this.memberInfo.id == roleId) || (this.memberInfo.id == MeVo.instance.Id))
            {
                this.labOffice.text = GuildMode.Instance.GetPositionStr((GuildPosition) this.memberInfo.position);
            }
        }
    }
}
