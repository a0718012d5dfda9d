/*
 * Binds one row of the guild list to a PGuildBase and fills the name, id, member count, owner and
 * level labels. Init must run before SetGuildInfo, because it hides the row and looks up the
 * labels, background sprite and join button. Clicking the row reports its guild to GuildJoinView,
 * and the join button asks GuildMode to join that guild's id. The background alternates by row
 * index and switches to a highlight when SetSelectItem passes this row's guild id.
 */
namespace Com.Game.Module.Guild
{
    using com.game.consts;
    using com.game.data;
    using com.game.manager;
    using com.game.module.test;
    using UnityEngine;

    public class GuildItem
    {
        public GameObject guildGameObejct;
        public PCustomDataType.PGuildBase guildInfo;
        private UILabel labName;
        private UILabel labGuildId;
        private UILabel labNum;
        private UILabel labOwner;
        private UILabel labLevel;
        private UISprite bgSprite;
        private int index;
        private uint selectId;
        private Button btn_join;
        /// <summary>
        /// Added to the level's max_member to form the capacity shown in labNum.
        /// </summary>
        public int apprenticeNum = 20;

        public void Init(GameObject obj)
        {
            this.guildGameObejct = obj;
            this.guildGameObejct.SetActive(false);
            this.initView();
            this.guildGameObejct.GetComponent<UIWidgetContainer>().onClick = new UIWidgetContainer.VoidDelegate(this.SelfOnClick);
        }

        private void initView()
        {
            this.labName = NGUITools.FindInChild<UILabel>(this.guildGameObejct, "fmlname");
            this.labGuildId = NGUITools.FindInChild<UILabel>(this.guildGameObejct, "guildid");
            this.labNum = NGUITools.FindInChild<UILabel>(this.guildGameObejct, "num");
            this.labLevel = NGUITools.FindInChild<UILabel>(this.guildGameObejct, "level");
            this.labOwner = NGUITools.FindInChild<UILabel>(this.guildGameObejct, "owner");
            this.bgSprite = NGUITools.FindInChild<UISprite>(this.guildGameObejct, "bg");
            this.btn_join = NGUITools.FindInChild<Button>(this.guildGameObejct, "btn_join");
            this.btn_join.onClick = delegate (GameObject j) {
                GuildMode.Instance.JoinGuild(this.guildInfo.id);
            };
        }

        private void SelfOnClick(GameObject go)
        {
            GuildJoinView.Instance.SelectGuildItem(this.guildInfo);
        }

        public void SetGuildInfo(PCustomDataType.PGuildBase info, int i)
        {
            this.guildInfo = info;
            this.index = i;
            // A null info hides the row, and its labels keep their previous text.
            if (this.guildInfo == null)
            {
                this.guildGameObejct.SetActive(false);
            }
            else
            {
                this.labName.text = this.guildInfo.name;
                this.labGuildId.text = this.guildInfo.id.ToString();
                SysGuildLevelVo level = BaseDataMgr.instance.GetDataById<SysGuildLevelVo>((uint) this.guildInfo.lvl);
                // For example, 15 members in a guild whose level row has max_member 30 shows
                // "15/50".
                this.labNum.text = this.guildInfo.memberNum + "/" + (level.max_member + this.apprenticeNum);
                this.labOwner.text = this.guildInfo.ownerName;
                this.labLevel.text = this.guildInfo.lvl.ToString();
                this.guildGameObejct.SetActive(true);
                // Index 7 gives the name "item_0007".
                this.guildGameObejct.name = "item_" + this.index.ToString().PadLeft(4, '0');
                this.SetBgSprite();
            }
        }

        public void SetSelectItem(uint selectId)
        {
            // Hidden rows, including those given null info, skip the update and keep their old
            // selectId, so SetBgSprite never reads guildInfo.id from a null guildInfo in this
            // flow.
            if (this.guildGameObejct.activeInHierarchy)
            {
                this.selectId = selectId;
                this.SetBgSprite();
            }
        }

        private void SetBgSprite()
        {
            if (this.selectId == this.guildInfo.id)
            {
                this.bgSprite.spriteName = "liebiaodi3";
            }
            else
            {
                // Odd indexes use liebiaodi2 and even ones use liebiaodi1, so neighbouring rows
                // alternate; the selected guild's row uses liebiaodi3 instead.
                this.bgSprite.spriteName = (this.index % 2) != 0 ? "liebiaodi2" : "liebiaodi1";
            }
        }
    }
}
