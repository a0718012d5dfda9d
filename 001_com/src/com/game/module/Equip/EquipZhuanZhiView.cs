/*
 * Panel for a job-change operation on one piece of equipment. It opens a simple bag beside itself,
 * lets the player pick an eligible item, shows the item and gold costs, and sends the request
 * through EquipZhuanZhiControl. Selecting an item puts it in the slot, removes it from the bag
 * list and recalculates the cost item, counts and colours; clearing reverses this. Role and goods
 * events refresh gold and item counts. A code-1 event from EquipZhuanZhiMode with the matching
 * item id swaps the slot to the returned goods and opens its tips.
 */
using Proto;
using PCustomDataType;
using Assets.Scripts.com.game.module.Role.Goods;
using Com.Game.Module.Tips;
using com.game;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.Alchemy.SimpleBag;
using com.game.module.test;
using com.game.Public.Message;
using com.game.Public.Rules;
using com.game.vo;
using com.net;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using Com.Game.Module.Waiting;
using Com.Game.Utils;
using System.Collections.Generic;
using UnityEngine;

namespace Com.Game.Module.Equip
{
    class EquipZhuanZhiView : BaseView<EquipZhuanZhiView>
    {
        private UILabel itemCount;
        private UILabel gold;
        private UILabel txtDesc;
        private UISprite costItemIcon;
        private UIToggle autoBuy;

        public Button btn;
        public Button rm;

        private ItemContainer equip;

        /// <summary>
        /// The item in the slot; null means nothing is selected and both costs show as zero.
        /// </summary>
        private PGoods curEquip;
        /// <summary>
        /// Item id to preselect when the view opens; Clear resets it to zero.
        /// </summary>
        private uint openId = 0;
        /// <summary>
        /// Cost item id, replaced by EquipZhuanZhiMode's value each time an item is selected.
        /// </summary>
        private uint costGoodsId;

        public EquipZhuanZhiView()
        {
            costGoodsId = 100092;
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        public override int panelID
        {
            get { return 224; }
        }

        public void OpenView(uint id = 0)
        {
            // The id is stored before opening so HandleAfterOpenView can select that item from the
            // bag list.
            this.openId = id;
            base.OpenView();
        }

        protected override void Init()
        {
            itemCount = FindInChild<UILabel>("left/item/num");
            gold = FindInChild<UILabel>("left/gold/num");
            txtDesc = FindInChild<UILabel>("left/Label");
            autoBuy = FindInChild<UIToggle>("left/autoBuy");

            // The toggle mirrors EquipZhuanXiMode's auto-buy flag and writes changes back to it,
            // though setUIByViewType hides the toggle.
            autoBuy.value = Singleton<EquipZhuanXiMode>.Instance.AutoBuyItem;
            autoBuy.onStateChange = (b) =>
            {
                Singleton<EquipZhuanXiMode>.Instance.AutoBuyItem = b;
            };

            rm = FindInChild<Button>("left/rm");
            rm.onClick = onRemove;
            rm.SetActive(false);

            btn = FindInChild<Button>("left/btn");
            btn.onClick = onIdentify;

            equip = FindChild("left/equip").AddMissingComponent<ItemContainer>().initContainer();
            costItemIcon = FindInChild<UISprite>("left/item/icon");
            costItemIcon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            costItemIcon.spriteName = string.Empty;

            FindInChild<Button>("btn_rules").onClick = e =>
            {
                RulesView.instance.ShowWindow(panelID);
            };
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<RoleMode>.Instance.dataUpdated += DataUpdated;
            Singleton<GoodsMode>.Instance.dataUpdated += DataUpdated;
            Singleton<EquipZhuanZhiMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<RoleMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<GoodsMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<EquipZhuanZhiMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
            // Dropping updateCallback here means a callback set before closing does not fire on a
            // later result.
            updateCallback = null;
        }

        private void DataUpdatedWithParam(object sender, int code, object param)
        {
            if (sender == Singleton<EquipZhuanZhiMode>.Instance)
            {
                if (code == 1)
                {
                    SmeltChangeJobMsg_14_36 msg = (SmeltChangeJobMsg_14_36)param;
                    // Results for any item other than the one in the slot are ignored.
                    if (msg != null && msg.id == curEquip.id)
                    {
                        equip.setGoods(msg.goodsId, msg.id);
                        equip.updateGoodsSprite();
                        // curEquip is replaced by the container's goods info, so later cost
                        // queries use the changed item.
                        curEquip = equip.GoodsInfo;

                        Singleton<EquiptTipsView>.Instance.OpenViewByVo(equip.GoodsInfo, EquiptTipsState.NoBtns, PopupRule.B_ManualRule);

                        // The callback runs at most once per result and is then cleared.
                        if (updateCallback != null)
                        {
                            updateCallback();
                            updateCallback = null;
                        }
                    }
                }
            }
        }

        public override void DataUpdated(object sender, int code)
        {
            if (sender == Singleton<RoleMode>.Instance)
            {
                if (code == Singleton<RoleMode>.Instance.UPDATE_FORTUNE)
                {
                    updateGold();
                }
            }
            else if (sender == Singleton<GoodsMode>.Instance)
            {
                if (code == Singleton<GoodsMode>.Instance.UPDATE_GOODS)
                {
                    updateItemCount();
                }
            }
        }

        private void updateGold()
        {
            if (curEquip != null)
            {
                uint cost = Singleton<EquipZhuanZhiMode>.Instance.GetGoldCost(curEquip);
                // The label turns red when the cost exceeds the player's gold, for example a cost
                // of 500 with 300 gold.
                if (cost <= MeVo.instance.gold)
                {
                    gold.color = ColorConst.WHITE_COLOR;
                }
                else
                {
                    gold.color = ColorConst.RED_COLOR;
                }

                gold.text = cost.ToString();
            }
            else
            {
                gold.text = "0";
                gold.color = ColorConst.WHITE_COLOR;
            }
        }

        private void updateItemCount()
        {
            if (curEquip != null)
            {
                uint cost = Singleton<EquipZhuanZhiMode>.Instance.GetItemCost(curEquip);
                int count = Singleton<GoodsMode>.Instance.getGoodsCountInBag(costGoodsId, (int)ResType.Bag);
                // Shown as owned over needed; for example, 3 owned against 5 needed reads 3/5 in
                // red.
                itemCount.text = count + "/" + cost;
                if (count >= cost)
                {
                    itemCount.color = ColorConst.WHITE_COLOR;
                }
                else
                {
                    itemCount.color = ColorConst.RED_COLOR;
                }
            }
            else
            {
                itemCount.text = "0/0";
                itemCount.color = ColorConst.WHITE_COLOR;
            }
        }

        private void onIdentify(GameObject go)
        {
            if (curEquip == null)
            {
                return;
            }

            // Guards run in order: slot filled, enough gold, then enough items, and the request is
            // sent only after all three pass. When isGoldEnough returns false, this method stops
            // without showing a message of its own.
            if (!GoodsConst.isGoldEnough(Singleton<EquipZhuanZhiMode>.Instance.GetGoldCost(curEquip)))
            {
                return;
            }

            int count = Singleton<GoodsMode>.Instance.getGoodsCountInBag(costGoodsId, (int)ResType.Bag);
            uint cost = Singleton<EquipZhuanZhiMode>.Instance.GetItemCost(curEquip);
            if (cost > count)
            {
                // If the cost item has a guide entry, the player is sent to the where-to-get view;
                // otherwise a text message is shown.
                SysGuideProduct m_datainfo = BaseDataMgr.instance.GetDataById<SysGuideProduct>(costGoodsId);

                if (m_datainfo != null)
                {
                    Singleton<GoodsGuideToGetView>.Instance.OpenTheView(costGoodsId);
                }
                else
                {
                    MessageManager.Show(LanguageManager.GetWord("EquipZhuanXiView_100"));
                }
                return;
            }

            request();
        }

        private void request()
        {
            Singleton<EquipZhuanZhiControl>.Instance.Change(GoodsConst.GetGoodsRepos(curEquip), curEquip.id);
            // The waiting view opens over the button after the request is sent.
            Singleton<WaitingView>.Instance.DelayOpenView(btn);
        }

        private void onRemove(GameObject go)
        {
            clear();
            Singleton<SimpleBagView>.Instance.ReLoad(false);
        }

        protected override void HandleAfterOpenView()
        {
            // The bag gets selectEquip as its click handler and showRule as its filter, so only
            // eligible items appear and clicking one fills the slot; selectOpenId is passed as
            // well.
            Singleton<SimpleBagView>.Instance.OpenView(gameObject.GetComponent<UIPanel>(), SimpleBagState.BAG, selectEquip, showRule,
                false, selectOpenId, null, null, null, global::com.game.module.Alchemy.SimpleBag.SimpleBagView.ShowType.Bag);
            // clear runs before selectOpenId, so the slot starts empty and any preselected item
            // fills it afresh.
            clear();

            selectOpenId();
            setUIByViewType();
        }

        private void setUIByViewType()
        {
            btn.label.text = LanguageManager.GetWord("EquipZhuanZhiView_100");
            txtDesc.text = LanguageManager.GetWord("EquipZhuanZhiView_200");
            autoBuy.SetActive(false);
        }

        private void selectOpenId()
        {
            List<PGoods> list = Singleton<SimpleBagView>.Instance.CurList;
            // Nothing is selected if the bag has no list or if no item in it has openId.
            if (list == null)
            {
                return;
            }

            foreach (PGoods pg in list)
            {
                if (pg.id == openId)
                {
                    this.selectEquip(pg);
                    break;
                }
            }
        }

        protected override void HandleBeforeCloseView()
        {
            Singleton<SimpleBagView>.Instance.CloseView();
        }

        private void selectEquip(PGoods pGoods)
        {
            // The bag is reloaded before the picked item is removed from it. An item previously in
            // the slot therefore returns to the list, and only the new one is hidden.
            Singleton<SimpleBagView>.Instance.ReLoad(false);
            curEquip = pGoods;
            rm.SetActive(true);
            equip.setGoods(pGoods.goodsId, pGoods.id);
            equip.updateGoodsSprite();
            Singleton<SimpleBagView>.Instance.RemoveItem(pGoods);

            updateCostGoods();
        }

        private void updateCostGoods()
        {
            costGoodsId = Singleton<EquipZhuanZhiMode>.Instance.GetGoodsCostId(curEquip);
            // The cost item's icon name comes from its item config.
            costItemIcon.spriteName = BaseDataMgr.instance.GetDataById<SysItemVo>(costGoodsId).icon + "";

            updateItemCount();
            updateGold();
        }

        private void clear()
        {
            equip.Clear();
            curEquip = null;
            rm.SetActive(false);
            updateItemCount();
            updateGold();
            // Reloading the bag puts the removed item back in the list.
            Singleton<SimpleBagView>.Instance.ReLoad(false);
        }

        public override void Clear()
        {
            // Only openId is reset here; clear resets the slot the next time the view opens.
            this.openId = 0;
        }

        private bool showRule(PGoods goods)
        {
            // An item is eligible only if it passes CanZhuanZhi and its equipment config has type
            // 1.
            if (!goods.CanZhuanZhi())
            {
                return false;
            }

            SysEquipVo sysEquipVo = BaseDataMgr.instance.GetDataById<SysEquipVo>(goods.goodsId);
            if (sysEquipVo.type == 1)
            {
                return true;
            }

            return false;
        }
    }

    static class EquipZhuanZhiPGoods
    {
        public static bool CanZhuanZhi(this PGoods pGoods)
        {
            // Null goods and non-equipment goods are rejected before the config lookup.
            if (pGoods == null || !GoodsConst.IsEquip(pGoods.goodsId))
            {
                return false;
            }

            SysEquipVo sysEquipVo = BaseDataMgr.instance.GetDataById<SysEquipVo>(pGoods.goodsId);

            // Eligibility means goods_price equals one of the four constants below; any other
            // value returns false.
            return (sysEquipVo.goods_price == POTENTIAL
                || sysEquipVo.goods_price == POTENTIAL_2
                || sysEquipVo.goods_price == POTENTIAL_3
                || sysEquipVo.goods_price == POTENTIAL_4);
        }

        public const byte POTENTIAL = 22;

        public const byte POTENTIAL_2 = 26;

        public const byte POTENTIAL_3 = 30;

        public const byte POTENTIAL_4 = 34;
    }
}
