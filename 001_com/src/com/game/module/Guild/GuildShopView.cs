/*
 * Builds and refreshes a guild shop window. Each configured shop entry is cloned from a template
 * row under a grid and filled with its name, price, currency icon and remaining purchase count,
 * plus a buy button gated by the player's guild position. Init looks up the widgets, builds the
 * rows from whatever purchase counts GuildShopMode already holds, and fills the guild header;
 * HandleAfterOpenView then calls Sen_31_68. Updates arrive as events from GuildShopMode and
 * GuildMode: a whole-shop update rebuilds every row, a buy result patches one row, and guild-info
 * or devotion updates refresh the header labels. The msg field, filled by UpdateGuildInfo, is
 * shared with the click handlers for fund checks.
 */
namespace Com.Game.Module.Guild
{
    using System.Collections.Generic;
    using com.game.consts;
    using com.game.data;
    using com.game.manager;
    using com.game.module.test;
    using DataUpateHandlerWithParam = com.game.module.test.DataUpateHandlerWithParam;
    using com.game.Public.Confirm;
    using com.game.Public.Message;
    using com.game.Public.Rules;
    using com.game.utils;
    using com.game.vo;
    using PCustomDataType;
    using Proto;
    using UnityEngine;

    public class GuildShopView : BaseView<GuildShopView>
    {
        /// <summary>
        /// Static shop table from BaseDataMgr, reloaded on each rebuild; rows are created in this
        /// list's order.
        /// </summary>
        private List<SysGuildShopVo> GuildShopList;
        /// <summary>
        /// Template row, which is itself a child of the items grid, so clearing the grid must skip
        /// it.
        /// </summary>
        private GameObject itemModel;
        private UIGrid items;
        private UILabel lab_lvl;
        private UILabel lab_money;
        private UILabel lab_contribution;
        /// <summary>
        /// Latest guild record, replaced by UpdateGuildInfo; the buy handler reads its fund for
        /// cost_type 14, so the check uses the last refresh rather than a fresh lookup.
        /// </summary>
        private GuildBasicInfoMsg_31_6 msg;
        /// <summary>
        /// Purchase counts per shop entry, where key is the shop id and val the times already
        /// bought; taken from GuildShopMode on each rebuild.
        /// </summary>
        public List<PKeyValue> alreadyBuyList;

        public override string url
        {
            get
            {
                return "UI/Guild/GuildShopView.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        public override int panelID
        {
            get
            {
                // Also passed to RulesView when the rule button is clicked.
                return 0x161;
            }
        }

        /// <summary>
        /// Adds one row per shop entry and never removes any, so calling it again without clearing
        /// the grid duplicates rows. Init must already have found items, itemModel and
        /// lab_contribution.
        /// </summary>
        private void initShopItems()
        {
            UILabel label = null;
            Button component = null;
            UILabel label2 = null;
            UISprite sprite = null;
            this.alreadyBuyList = Singleton<GuildShopMode>.Instance.list;
            this.GuildShopList = BaseDataMgr.instance.GetDataListByType<SysGuildShopVo>();
            this.lab_contribution.text = Singleton<GuildMode>.Instance.Devotion.ToString();
            for (int i = 0; i < this.GuildShopList.Count; i++)
            {
                // Declared inside the loop so each row's click delegate captures its own flag and
                // shopItem rather than the last row's values.
                bool isHasTimes = true;
                SysGuildShopVo shopItem = this.GuildShopList[i];
                GameObject go = NGUITools.AddChild(this.items.gameObject, this.itemModel);
                go.SetActive(true);
                // The row is named by shop id; UpdateShopItem finds rows by this name, and the
                // bound-diamond prompt parses it back from the button's parent.
                go.name = shopItem.id.ToString();
                NGUITools.FindInChild<UILabel>(go, "ItemName").text = shopItem.name;
                NGUITools.FindInChild<UILabel>(go, "price").text = shopItem.cost.ToString();
                NGUITools.FindInChild<UILabel>(go, "desc").text = shopItem.desc;
                NGUITools.FindInChild<UISprite>(go, "permissions").spriteName = "mall_" + shopItem.tag;
                component = NGUITools.FindInChild<Button>(go, "btn_get");
                label2 = NGUITools.FindInChild<UILabel>(go, "getdesc");
                sprite = NGUITools.FindInChild<UISprite>(go, "price/icon");
                label = NGUITools.FindInChild<UILabel>(go, "times");
                // limit[0] only chooses the caption wording (1 versus anything else); limit[1] is
                // the purchase cap used below.
                if (shopItem.limit[0] == 1)
                {
                    NGUITools.FindInChild<UILabel>(go, "times/desc").text = LanguageManager.GetWord("GuildShopView_800");
                }
                else
                {
                    NGUITools.FindInChild<UILabel>(go, "times/desc").text = LanguageManager.GetWord("GuildShopView_900");
                }
                // A cap of 0 hides the counter and never disables buying, so 0 means no cap. The
                // counter starts full as cap/cap until a matching bought entry lowers it.
                NGUITools.SetActive(label, shopItem.limit[1] > 0);
                label.text = string.Format("{0}/{1}", shopItem.limit[1], shopItem.limit[1]);
                using (List<PKeyValue>.Enumerator enumerator = this.alreadyBuyList.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        PKeyValue current = enumerator.Current;
                        // Only the first entry with this id counts. Example: cap 5 and val 3 give
                        // "2/5" and stay buyable; val 5 gives "0/5" and clears isHasTimes.
                        if (current.key == shopItem.id)
                        {
                            label.text = string.Format("{0}/{1}", shopItem.limit[1] - current.val, shopItem.limit[1]);
                            isHasTimes = (shopItem.limit[1] - current.val) != 0;
                            break;
                        }
                    }
                }
                // authority 0 shows the button to everyone, 1 only to guildPosition 1 or 2, 2 to
                // everyone except guildPosition 5; any other value leaves the cloned state. When
                // the button is hidden, getdesc shows the reason text instead.
                switch (shopItem.authority)
                {
                    case 0:
                        component.SetActive(true);
                        NGUITools.SetActive(label2, false);
                        break;

                    case 1:
                        if ((MeVo.instance.guildPosition == 1) || (MeVo.instance.guildPosition == 2))
                        {
                            component.SetActive(true);
                            NGUITools.SetActive(label2, false);
                        }
                        else
                        {
                            component.SetActive(false);
                            NGUITools.SetActive(label2, true);
                            label2.text = LanguageManager.GetWord("GuildShopView_600");
                        }
                        break;

                    case 2:
                        if (MeVo.instance.guildPosition == 5)
                        {
                            component.SetActive(false);
                            NGUITools.SetActive(label2, true);
                            label2.text = LanguageManager.GetWord("GuildShopView_700");
                            break;
                        }
                        component.SetActive(true);
                        NGUITools.SetActive(label2, false);
                        break;
                }
                // Currency icon per cost_type, using the same codes the buy handler checks (1
                // diamonds, 2 bound diamonds, 13 devotion, 14 the guild's fund); other codes keep
                // the template icon.
                switch (shopItem.cost_type)
                {
                    case 1:
                        sprite.spriteName = "icon_ls_1";
                        break;

                    case 2:
                        sprite.spriteName = "icon_bz_1";
                        break;

                    case 13:
                        sprite.spriteName = "icon_yb_4";
                        break;

                    case 14:
                        sprite.spriteName = "icon_yb_3";
                        break;
                }
                ItemContainer container = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(go, "item")).initContainer();
                container.gameObject.SetActive(true);
                container.setGoods(shopItem.icon, 0, true, 0);
                container.updateGoodsSprite(true);
                // The grey overlay appears only when a capped item is used up; uncapped items
                // never show it.
                NGUITools.SetActive(NGUITools.FindInChild<UISprite>(component.gameObject, "dis"), !isHasTimes && (shopItem.limit[1] != 0));
                // Balances are checked at click time. Too few diamonds, too little devotion or too
                // little fund shows a message and stops. Too few bound diamonds opens an OK/Cancel
                // prompt whose OK still sends the purchase. Otherwise Sen_31_69 is sent with the
                // shop id.
                component.onClick = delegate (GameObject o) {
                    if (isHasTimes || (shopItem.limit[1] == 0))
                    {
                        switch (shopItem.cost_type)
                        {
                            case 1:
                                if (MeVo.instance.GetMoneyByType(StoreShopConst.MoneyType.Diamond) < shopItem.cost)
                                {
                                    MessageManager.Show(LanguageManager.GetWord("GuildShopView_100"));
                                    return;
                                }
                                break;

                            case 2:
                                if (MeVo.instance.GetMoneyByType(StoreShopConst.MoneyType.Diam_Bind) >= shopItem.cost)
                                {
                                    break;
                                }
                                // The prompt text gets the cost formatted in, and OK re-reads the
                                // id from the row name set when the row was cloned.
                                ConfirmMgr.Instance.ShowOkCancelAlert(string.Format(LanguageManager.GetWord("GuildShopView_200"), shopItem.cost), "OK_CANCEL", delegate {
                                    Singleton<GuildShopControl>.Instance.Sen_31_69(uint.Parse(o.transform.parent.name));
                                }, NGUIText.Alignment.Automatic);
                                return;

                            case 13:
                                if (Singleton<GuildMode>.Instance.Devotion < shopItem.cost)
                                {
                                    MessageManager.Show(LanguageManager.GetWord("GuildShopView_300"));
                                    return;
                                }
                                break;

                            case 14:
                                if (this.msg.other.fund < shopItem.cost)
                                {
                                    MessageManager.Show(LanguageManager.GetWord("GuildShopView_400"));
                                    return;
                                }
                                break;
                        }
                        Singleton<GuildShopControl>.Instance.Sen_31_69(shopItem.id);
                    }
                    else
                    {
                        // isHasTimes is fixed when the row is built; if a later purchase uses the
                        // item up, UpdateShopItem replaces this whole handler with one that only
                        // shows this message.
                        MessageManager.Show(LanguageManager.GetWord("GuildShopView_1000"));
                    }
                };
            }
            // Hidden after cloning so the template never shows as an extra row; each clone was
            // activated separately.
            this.itemModel.SetActive(false);
        }

        protected override void HandleAfterOpenView()
        {
            Singleton<GuildShopControl>.Instance.Sen_31_68();
        }

        /// <summary>
        /// The widget lookups must come before initShopItems, which clones into items and writes
        /// lab_contribution; UpdateGuildInfo then fills the fund and level labels.
        /// </summary>
        protected override void Init()
        {
            (this.FindInChild<Button>("rule")).onClick = delegate (GameObject e) {
                RulesView.instance.ShowWindow(this.panelID, null);
            };
            (this.FindInChild<Button>("btn_close")).onClick = delegate (GameObject o) {
                this.CloseView();
            };
            this.items = this.FindInChild<UIGrid>("ScrollView/Items");
            this.itemModel = this.FindChild("ScrollView/Items/item");
            this.lab_money = this.FindInChild<UILabel>("guild/money");
            this.lab_lvl = this.FindInChild<UILabel>("guild/lvl");
            this.lab_contribution = this.FindInChild<UILabel>("guild/contribution");
            this.initShopItems();
            this.UpdateGuildInfo();
        }

        /// <summary>
        /// Must remove exactly the handlers RegisterUpdateHandler adds; updateHandler listens to
        /// two sources and tells them apart by sender.
        /// </summary>
        public override void CancelUpdateHandler()
        {
            Singleton<GuildShopMode>.Instance.dataUpdated -= new DataUpateHandler(this.updateHandler);
            Singleton<GuildShopMode>.Instance.dataUpdatedWithParam -= new DataUpateHandlerWithParam(this.DataUpdatedWithParam);
            Singleton<GuildMode>.Instance.dataUpdated -= new DataUpateHandler(this.updateHandler);
        }

        public void DataUpdatedWithParam(object sender, int code, object param)
        {
            GuildShopBuyItemMsg_31_69 shopItem;
            // Only buy results from GuildShopMode are handled; a param of any other type becomes
            // null here.
            if ((Singleton<GuildShopMode>.Instance == sender) && (code == Singleton<GuildShopMode>.Instance.UPDATE_BUYITEM))
            {
                shopItem = param as GuildShopBuyItemMsg_31_69;
                this.UpdateGuildInfo();
                this.UpdateShopItem(shopItem);
            }
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<GuildShopMode>.Instance.dataUpdated += new DataUpateHandler(this.updateHandler);
            Singleton<GuildShopMode>.Instance.dataUpdatedWithParam += new DataUpateHandlerWithParam(this.DataUpdatedWithParam);
            Singleton<GuildMode>.Instance.dataUpdated += new DataUpateHandler(this.updateHandler);
        }

        private void UpdateGuildInfo()
        {
            // Looked up by the player's guildId. If the record or its other part is missing, the
            // labels keep their old text, but msg is still replaced.
            this.msg = Singleton<GuildMode>.Instance.GetGuildItem(MeVo.instance.guildId);
            if ((this.msg != null) && (this.msg.other != null))
            {
                this.lab_money.text = this.msg.other.fund.ToString();
                this.lab_lvl.text = this.msg.info.lvl.ToString();
            }
        }

        /// <summary>
        /// Patches one row after a purchase, treating msg.times as the total bought so far: cap 5
        /// and times 5 give "0/5", show the overlay and replace the click handler. The row named by
        /// this id must exist.
        /// </summary>
        private void UpdateShopItem(GuildShopBuyItemMsg_31_69 msg)
        {
            bool flag = true;
            SysGuildShopVo dataById = BaseDataMgr.instance.GetDataById<SysGuildShopVo>(msg.id);
            GameObject child = NGUITools.FindChild(this.items.gameObject, msg.id.ToString());
            UILabel label = NGUITools.FindInChild<UILabel>(child, "times");
            label.text = string.Format("{0}/{1}", dataById.limit[1] - msg.times, dataById.limit[1]);
            flag = (dataById.limit[1] - msg.times) != 0;
            NGUITools.SetActive(NGUITools.FindInChild<UISprite>(child, "btn_get/dis"), !flag && (dataById.limit[1] != 0));
            // Only the used-up case is handled; a row with purchases left keeps its original
            // handler and captured flag.
            if (!flag && (dataById.limit[1] != 0))
            {
                (NGUITools.FindInChild<Button>(child, "btn_get")).onClick = delegate (GameObject o) {
                    MessageManager.Show(LanguageManager.GetWord("GuildShopView_1000"));
                };
            }
        }

        public void updateHandler(object sender, int code)
        {
            // A whole-shop update rebuilds all rows, so counts, authority and prices come from
            // fresh data.
            if ((Singleton<GuildShopMode>.Instance == sender) && (code == Singleton<GuildShopMode>.Instance.UPDATE_GUILDSHOP))
            {
                this.UpdateGuildInfo();
                // Old clones are removed first, keeping the template, since initShopItems only
                // adds new rows.
                for (int j = this.items.transform.childCount - 1; j >= 0; j--)
                {
                    Transform oldRow = this.items.transform.GetChild(j);
                    if (oldRow.gameObject != this.itemModel)
                    {
                        NGUITools.Destroy(oldRow.gameObject);
                    }
                }
                this.initShopItems();
            }
            // GuildMode events only refresh header labels; rows are not rebuilt, so button
            // visibility by guild position stays as of the last build.
            if (Singleton<GuildMode>.Instance == sender)
            {
                if (code == Singleton<GuildMode>.Instance.UPDATE_GUILD_INFO)
                {
                    this.UpdateGuildInfo();
                }
                if (code == Singleton<GuildMode>.Instance.UPDATE_DEVOTION)
                {
                    this.lab_contribution.text = Singleton<GuildMode>.Instance.Devotion.ToString();
                }
            }
        }
    }
}
