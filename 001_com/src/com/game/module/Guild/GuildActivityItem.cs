/*
 * Binds one row of the guild activity list to a SysGuildListVo and reacts to its buttons. Init
 * must run first, because it caches the row's child widgets and hooks both buttons to one click
 * handler. SetInfo then fills the labels and uses the row's id to choose which button shows, its
 * caption and the hint badge. It reads live state from the GuildMode, GuildSlayMode and
 * GuildTreasureMode singletons, then sets the item slot, renames the row and activates it. The
 * click handler works from the stored memberInfo, so SetInfo must have run before any click.
 */
namespace Com.Game.Module.Guild
{
    using Assets.Scripts.com.game.consts;
    using com.game.autoroad;
    using com.game.consts;
    using com.game.data;
    using com.game.module.GuildSlay;
    using com.game.module.map;
    using com.game.module.RoleReborn;
    using com.game.module.test;
    using com.game.Public.Confirm;
    using com.game.Public.Message;
    using com.game.Public.UICommon;
    using com.game.utils;
    using com.game.vo;
    using com.u3d.bases.display;
    using com.u3d.bases.display.controler;
    using Com.Game.Module.Manager;
    using UnityEngine;

    public class GuildActivityItem
    {
        /// <summary>
        /// Root of the row. Every widget is looked up beneath it, and SetInfo renames it to carry a
        /// sort key.
        /// </summary>
        public GameObject guildMemberGameObejct;
        /// <summary>
        /// Row data from the last SetInfo call. ButtonOnClick branches on its direction and id.
        /// </summary>
        public SysGuildListVo memberInfo;
        private GameObject item;
        private UILabel labName;
        private UILabel labOpen;
        private Button btnSee;
        private Button btnOpen;
        private UILabel labTime;
        private UILabel labDesc;
        private UILabel labExt;
        /// <summary>
        /// Badge under the open button. initView hides it, and SetInfo sets it only for ids 0x10,
        /// 7, 6 and 0x13, from the matching live state.
        /// </summary>
        private GameObject hhhd;

        public void Init(GameObject obj)
        {
            this.guildMemberGameObejct = obj;
            this.initView();
        }

        private void initView()
        {
            // Each name must exist under the row, because the found widgets are used later without
            // null checks.
            this.labOpen = NGUITools.FindInChild<UILabel>(this.guildMemberGameObejct, "open");
            this.labName = NGUITools.FindInChild<UILabel>(this.guildMemberGameObejct, "name");
            this.labTime = NGUITools.FindInChild<UILabel>(this.guildMemberGameObejct, "time");
            this.labDesc = NGUITools.FindInChild<UILabel>(this.guildMemberGameObejct, "desc");
            this.labExt = NGUITools.FindInChild<UILabel>(this.guildMemberGameObejct, "ext");
            this.btnSee = NGUITools.FindInChild<Button>(this.guildMemberGameObejct, "btn_see");
            this.btnOpen = NGUITools.FindInChild<Button>(this.guildMemberGameObejct, "btn_open");
            this.item = NGUITools.FindChild(this.guildMemberGameObejct, "item");
            // hhhd is looked up under the open button, not under the row, and is used at once, so
            // the prefab must place it there.
            this.hhhd = NGUITools.FindChild(this.btnOpen.gameObject, "hhhd");
            this.hhhd.SetActive(false);
            // Both buttons share ButtonOnClick, which decides by memberInfo and not by which
            // button was pressed.
            this.btnSee.onClick = new UIWidgetContainer.VoidDelegate(this.ButtonOnClick);
            this.btnOpen.onClick = new UIWidgetContainer.VoidDelegate(this.ButtonOnClick);
        }

        public void SetInfo(SysGuildListVo info)
        {
            this.memberInfo = info;
            this.labName.text = info.name;
            this.labDesc.text = info.desc;
            // [4e321e] is an NGUI color tag in front of the time text. The id 7 branch replaces
            // this text when dice info exists.
            this.labTime.text = "[4e321e]" + info.time;
            this.labOpen.text = info.lvl;
            // labExt starts hidden for every row, and only the id 7 branch shows it.
            NGUITools.SetActive(this.labExt, false);
            // Id 0x10 shows the open button with caption GuildActivityItem_300. The badge needs
            // three things at once: the slay boss is alive, roundTimes is non-zero and
            // CheckOpenState(0xf1) passes.
            if (info.id == 0x10)
            {
                this.btnOpen.SetActive(true);
                this.btnSee.SetActive(false);
                this.btnOpen.label.text = LanguageManager.GetWord("GuildActivityItem_300");
                this.hhhd.SetActive((Singleton<GuildSlayMode>.Instance.BossIsLive && (Singleton<GuildSlayMode>.Instance.GuildSlayInfoMsg.roundTimes != 0)) && OpenLevelLimitManager.CheckOpenState(0xf1, false));
            }
            else if (info.id == 7)
            {
                this.btnOpen.SetActive(true);
                this.btnSee.SetActive(false);
                this.btnOpen.label.text = LanguageManager.GetWord("GuildActivityItem_100");
                NGUITools.SetActive(this.labExt, true);
                // When this dice info is null, the time text, labExt text and badge keep the
                // values they had before this branch.
                Proto.GuildShakeInfoMsg_31_47 luckDiceInfo = Singleton<GuildMode>.Instance.LuckDiceInfo;
                if (luckDiceInfo != null)
                {
                    this.hhhd.SetActive(luckDiceInfo.count != 0);
                    this.labTime.text = string.Format("[4e321e]" + LanguageManager.GetWord("GuildActivityItem_200"), ColorConst.WhiteText(luckDiceInfo.luckyNo.ToString()));
                    // For example, count 2 and max 3 give the arguments "[FFFFFF]2" and "3[-]", so
                    // the white color runs from the count through the max inside GuildView_3300.
                    this.labExt.text = string.Format("[4e321e]" + LanguageManager.GetWord("GuildView_3300"), "[FFFFFF]" + luckDiceInfo.count, luckDiceInfo.max + "[-]");
                }
            }
            else if (((info.id == 9) || (info.id == 12)) || (info.id == 14))
            {
                this.btnOpen.SetActive(false);
                this.btnSee.SetActive(true);
                this.btnSee.label.text = LanguageManager.GetWord("GuildActivityItem_300");
            }
            else if (((info.id == 8) || (info.id == 11)) || ((info.id == 13) || (info.id == 0x11)))
            {
                this.btnOpen.SetActive(false);
                this.btnSee.SetActive(false);
            }
            else
            {
                // Every id not matched above shows the open button, including 6, 0x13 and 0x12.
                // Its caption is GuildActivityItem_400 for ids 6 and 0x13 and
                // GuildActivityItem_500 otherwise.
                this.btnOpen.SetActive(true);
                this.btnSee.SetActive(false);
                if (info.id == 6)
                {
                    // For id 6, the badge shows while prayTimes still differs from maxPrayTimes.
                    this.hhhd.SetActive(Singleton<GuildMode>.Instance.maxPrayTimes != Singleton<GuildMode>.Instance.prayTimes);
                    this.btnOpen.label.text = LanguageManager.GetWord("GuildActivityItem_400");
                }
                else if (info.id == 0x13)
                {
                    this.hhhd.SetActive(Singleton<GuildTreasureMode>.Instance.isOpenTreasure());
                    this.btnOpen.label.text = LanguageManager.GetWord("GuildActivityItem_400");
                }
                else
                {
                    this.btnOpen.label.text = LanguageManager.GetWord("GuildActivityItem_500");
                }
            }
            this.SetItemIcon();
            // The name is reorder padded to four digits, then "_" and the id. For example, reorder
            // 3 and id 7 give "0003_7", so text order of names matches reorder order for values
            // below 10000.
            this.guildMemberGameObejct.name = this.memberInfo.reorder.ToString().PadLeft(4, '0') + "_" + this.memberInfo.id;
            this.guildMemberGameObejct.SetActive(true);
        }

        private void SetItemIcon()
        {
            // With goods above zero, the slot reuses its ItemContainer or adds one. initContainer
            // runs only when the component is newly added.
            if (this.memberInfo.goods > 0)
            {
                ItemContainer component = this.item.GetComponent<ItemContainer>();
                if (component == null)
                {
                    component = this.item.AddComponent<ItemContainer>();
                    component.initContainer();
                }
                component.setGoods((uint) this.memberInfo.goods, 0, true, 0);
                component.updateGoodsSprite(true);
            }
            else
            {
                // Without goods, any ItemContainer left from an earlier SetInfo is removed first.
                // The icon then comes from memberInfo.icon, which must have at least two entries:
                // [0] is the sprite name in the CommonIcon atlas and [1] picks the frame color.
                if (this.item.GetComponent<ItemContainer>() != null)
                {
                    NGUITools.RemoveComponent<ItemContainer>(this.item);
                }
                NGUITools.FindInChild<UISprite>(this.item, "icon").atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
                NGUITools.FindInChild<UISprite>(this.item, "icon").spriteName = this.memberInfo.icon[0].ToString();
                NGUITools.FindInChild<UISprite>(this.item, "pzk").spriteName = UIUtils.getItemFrameNameByColor(this.memberInfo.icon[1]);
                // The effect background uses the same frame name with "1" appended.
                NGUITools.FindInChild<UISprite>(this.item, "effect_background").spriteName = UIUtils.getItemFrameNameByColor(this.memberInfo.icon[1]) + "1";
            }
        }

        private void ButtonOnClick(GameObject go)
        {
            // A positive direction takes priority over every id branch and opens that UI guide
            // instead.
            if (this.memberInfo.direction > 0)
            {
                Assets.Scripts.com.game.consts.UIGuideConst.openByUIGuideID(this.memberInfo.direction, null);
            }
            else if (this.memberInfo.id == 7)
            {
                Proto.GuildShakeInfoMsg_31_47 luckDiceInfo = Singleton<GuildMode>.Instance.LuckDiceInfo;
                // As in SetInfo, missing LuckDiceInfo does not stop the roll.
                if ((luckDiceInfo != null) && (luckDiceInfo.count <= 0))
                {
                    MessageManager.ShowError(LanguageManager.GetWord("GuildActivityItem_600"));
                }
                else
                {
                    // The dice request is sent and the waiting view opened whenever the count
                    // check above does not block the roll.
                    Singleton<GuildMode>.Instance.GetLuckDice();
                    Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.OpenView(true, null);
                }
            }
            else if (this.memberInfo.id == 12)
            {
                // Ids 12, 14 and 0x12 walk the player on map 0xa410. If the player is already
                // there, the guild view closes and AutoRoad starts at once. Otherwise changeScene
                // runs first, and its callback starts the walk only if mapId is 0xa410 by then, so
                // a scene change that ends elsewhere starts no walk.
                if (MeVo.instance.mapId == 0xa410)
                {
                    Singleton<GuildView>.Instance.CloseView();
                    AutoRoad.intance.moveTo(new RunPathVo(0xa410, 0f, 0f, 100134.ToString(), "n", 1, false), null, false);
                }
                else
                {
                    Singleton<MapMode>.Instance.changeScene(0xa410, false, 0f, 0f, 0, delegate {
                        if (MeVo.instance.mapId == 0xa410)
                        {
                            AutoRoad.intance.moveTo(new RunPathVo(0xa410, 0f, 0f, 100134.ToString(), "n", 1, false), null, false);
                        }
                    });
                }
            }
            else if (this.memberInfo.id == 14)
            {
                if (MeVo.instance.mapId == 0xa410)
                {
                    Singleton<GuildView>.Instance.CloseView();
                    // This is the same route as id 12, but with coordinates 33, 29, target string
                    // "0" and 4 as the sixth argument instead of 100134 and 1.
                    AutoRoad.intance.moveTo(new RunPathVo(0xa410, 33f, 29f, 0.ToString(), "n", 4, false), null, false);
                }
                else
                {
                    Singleton<MapMode>.Instance.changeScene(0xa410, false, 0f, 0f, 0, delegate {
                        if (MeVo.instance.mapId == 0xa410)
                        {
                            AutoRoad.intance.moveTo(new RunPathVo(0xa410, 33f, 29f, 0.ToString(), "n", 4, false), null, false);
                        }
                    });
                }
            }
            else if (this.memberInfo.id == 0x12)
            {
                // Id 0x12 takes exactly the id 12 path, walking with target "100134" at zero
                // coordinates.
                if (MeVo.instance.mapId == 0xa410)
                {
                    Singleton<GuildView>.Instance.CloseView();
                    AutoRoad.intance.moveTo(new RunPathVo(0xa410, 0f, 0f, 100134.ToString(), "n", 1, false), null, false);
                }
                else
                {
                    Singleton<MapMode>.Instance.changeScene(0xa410, false, 0f, 0f, 0, delegate {
                        if (MeVo.instance.mapId == 0xa410)
                        {
                            AutoRoad.intance.moveTo(new RunPathVo(0xa410, 0f, 0f, 100134.ToString(), "n", 1, false), null, false);
                        }
                    });
                }
            }
        }
    }
}
