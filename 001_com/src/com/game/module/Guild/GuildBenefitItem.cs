/*
 * Binds one row of the guild benefit list to a SysGuildListVo and handles its buttons. Init caches
 * the widgets and wires both buttons to one handler. SetInfo then uses the row id to pick the
 * visible button, its caption and the extra text, reading gift, stock and salary counts from
 * GuildMode.GiftInfo. It then sets the item slot, renames the row and activates it. The click
 * handler acts on memberInfo, so SetInfo must run first. Without a guide direction, only id 1
 * sends anything, and only through a confirmation alert.
 */
namespace Com.Game.Module.Guild
{
    using Assets.Scripts.com.game.consts;
    using com.game.data;
    using com.game.module.test;
    using com.game.Public.Confirm;
    using com.game.Public.Message;
    using com.game.Public.UICommon;
    using UnityEngine;

    public class GuildBenefitItem
    {
        public GameObject guildMemberGameObejct;
        public SysGuildListVo memberInfo;
        private GameObject item;
        /// <summary>
        /// Extra icon, hidden on each SetInfo and shown again only for id 3.
        /// </summary>
        private GameObject icon;
        private UILabel labName;
        private Button btnSee;
        private Button btnOpen;
        private UILabel labDesc;
        private UILabel labExt;

        public void Init(GameObject obj)
        {
            this.guildMemberGameObejct = obj;
            this.initView();
        }

        private void initView()
        {
            this.labName = NGUITools.FindInChild<UILabel>(this.guildMemberGameObejct, "name");
            this.labDesc = NGUITools.FindInChild<UILabel>(this.guildMemberGameObejct, "desc");
            this.labExt = NGUITools.FindInChild<UILabel>(this.guildMemberGameObejct, "ext");
            this.btnSee = NGUITools.FindInChild<Button>(this.guildMemberGameObejct, "btn_see");
            this.btnOpen = NGUITools.FindInChild<Button>(this.guildMemberGameObejct, "btn_open");
            this.item = NGUITools.FindChild(this.guildMemberGameObejct, "item");
            this.icon = NGUITools.FindChild(this.guildMemberGameObejct, "icon");
            this.btnSee.onClick = new UIWidgetContainer.VoidDelegate(this.ButtonOnClick);
            this.btnOpen.onClick = new UIWidgetContainer.VoidDelegate(this.ButtonOnClick);
        }

        public void SetInfo(SysGuildListVo info)
        {
            this.memberInfo = info;
            this.labName.text = info.name;
            this.labDesc.text = info.desc;
            this.icon.SetActive(false);
            // Gift info is read once. Each branch that uses it skips its text when it is null,
            // leaving labExt as it was.
            Proto.GuildWelfareMsg_31_45 giftInfo = Singleton<GuildMode>.Instance.GiftInfo;
            if (info.id == 1)
            {
                this.btnOpen.SetActive(true);
                this.btnSee.SetActive(false);
                if (giftInfo != null)
                {
                    // For example, giftCount 2 and giftCountMax 5 show "2/5" in white after the
                    // GuildView_2700 text.
                    this.labExt.text = "[4e321e]" + LanguageManager.GetWord("GuildView_2700") + "[FFFFFF]" + giftInfo.giftCount + "/" + giftInfo.giftCountMax + "[-]";
                    // With gifts left, the button is enabled only when canGetGift is true. Its
                    // caption is GuildBenefitItem_100 when it can be taken and _200 when it
                    // cannot. With no gifts left, it is disabled with caption _300.
                    if (giftInfo.giftCount > 0)
                    {
                        this.btnOpen.isEnabled = giftInfo.canGetGift;
                        this.btnOpen.label.text = !giftInfo.canGetGift ? LanguageManager.GetWord("GuildBenefitItem_200") : LanguageManager.GetWord("GuildBenefitItem_100");
                    }
                    else
                    {
                        this.btnOpen.isEnabled = false;
                        this.btnOpen.label.text = LanguageManager.GetWord("GuildBenefitItem_300");
                    }
                }
            }
            else if (info.id == 4)
            {
                this.btnOpen.SetActive(true);
                this.btnSee.SetActive(false);
                this.btnOpen.label.text = LanguageManager.GetWord("GuildBenefitItem_400");
                // Ids 4 and 8 hide labExt. Neither id 4 nor id 8 sets text on it.
                NGUITools.SetActive(this.labExt, false);
            }
            else if (info.id == 8)
            {
                this.btnOpen.SetActive(true);
                this.btnSee.SetActive(false);
                NGUITools.SetActive(this.labExt, false);
                this.SetItemIcon();
            }
            else
            {
                // Every remaining id shows only the see button. Of these, only ids 2, 5 and 3
                // touch labExt, and only when gift info exists.
                this.btnOpen.SetActive(false);
                this.btnSee.SetActive(true);
                this.btnSee.label.text = LanguageManager.GetWord("GuildBenefitItem_500");
                if (info.id == 2)
                {
                    if (giftInfo != null)
                    {
                        // Id 2 clears any text left in labExt from earlier use.
                        this.labExt.text = string.Empty;
                    }
                }
                else if (info.id == 5)
                {
                    if (giftInfo != null)
                    {
                        // The stock arguments are "[FFFFFF]" + stockCount and stockCountMax +
                        // "[-]", so both numbers show white inside GuildBenefitItem_700.
                        this.labExt.text = "[4e321e]" + string.Format(LanguageManager.GetWord("GuildBenefitItem_700"), "[FFFFFF]" + giftInfo.stockCount, giftInfo.stockCountMax + "[-]");
                    }
                }
                else if (info.id == 3)
                {
                    this.icon.SetActive(true);
                    if (giftInfo != null)
                    {
                        // The salary is wrapped in white and closed with [-] before being
                        // formatted into GuildBenefitItem_800.
                        this.labExt.text = "[4e321e]" + string.Format(LanguageManager.GetWord("GuildBenefitItem_800"), "[FFFFFF]" + giftInfo.salary + "[-]");
                    }
                }
            }
            this.SetItemIcon();
            // The name is reorder padded to four digits, then "_" and the id. For example, reorder
            // 12 and id 4 give "0012_4".
            this.guildMemberGameObejct.name = this.memberInfo.reorder.ToString().PadLeft(4, '0') + "_" + this.memberInfo.id;
            this.guildMemberGameObejct.SetActive(true);
        }

        private void SetItemIcon()
        {
            // With goods above zero, a goods container is added and initialised once per slot and
            // reused on later calls.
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
                if (this.item.GetComponent<ItemContainer>() != null)
                {
                    NGUITools.RemoveComponent<ItemContainer>(this.item);
                }
                // Without goods, any container is removed first. icon[0] goes to
                // ItemSpriteExt.SetItemIcon and icon[1] picks the frame color, so icon needs at
                // least two entries.
                UISprite sprite = NGUITools.FindInChild<UISprite>(this.item, "icon");
                ItemSpriteExt.SetItemIcon(sprite, this.memberInfo.icon[0]);
                NGUITools.FindInChild<UISprite>(this.item, "pzk").spriteName = UIUtils.getItemFrameNameByColor(this.memberInfo.icon[1]);
                NGUITools.FindInChild<UISprite>(this.item, "effect_background").spriteName = UIUtils.getItemFrameNameByColor(this.memberInfo.icon[1]) + "1";
            }
        }

        private void ButtonOnClick(GameObject go)
        {
            // A positive direction opens its UI guide and skips the id check.
            if (this.memberInfo.direction > 0)
            {
                Assets.Scripts.com.game.consts.UIGuideConst.openByUIGuideID(this.memberInfo.direction, null);
            }
            else if (this.memberInfo.id == 1)
            {
                // Id 1 only opens a choice alert. The gift request and waiting view sit in its
                // callback, so nothing is sent until ConfirmMgr runs that callback.
                ConfirmMgr.Instance.ShowSelectOneAlert(LanguageManager.GetWord("GuildView_2400"), "SELECT_ONE", delegate {
                    Singleton<GuildMode>.Instance.GetGuildGift();
                    Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.OpenView(true, null);
                }, LanguageManager.GetWord("GuildView_2500"), null, LanguageManager.GetWord("GuildView_2600"));
            }
        }
    }
}
