/*
 * Runs the panel where the player picks one piece of equipment and converts its element. Opening
 * it also opens the shared SimpleBagView, which reports picks through selectEquip. The chosen item
 * goes in the centre slot, and the two side slots show the same item in the other element types.
 * OnChange compares the cost from IdentifyMode with the number of cost items in the bag. It then
 * opens a guide to get more, asks about auto-buying, or sends the request through
 * ChangeElementControl. GoodsMode events refresh the cost label and, after an element change
 * event, the shown slots.
 */
using System;
using Proto;
using UnityEngine;
using com.game.module.test;
using com.game.module.ChangeName;
using Assets.Scripts.com.game.module.Identify;
using com.game.Public.Message;
using com.game.Public.Confirm; 
using Com.Game.Module.Role;
using com.game;
using com.game.Public.Rules;
using com.game.data;
using com.game.manager;
using com.game.consts;
using Assets.Scripts.com.game.module.Role.Goods;
using com.u3d.bases.debug;
using com.game.Public.Message;
using com.game.Public.Hud;
using Com.Game.Module.Lottery;
using com.game.Public;
using Assets.Scripts.com.game.module.Alchemy;
using com.game.module.Alchemy.SimpleBag;
using com.game.module.Mall;

namespace Assets.Scripts.com.game.module.ChangeElement
{
    class ChangeElementView : BaseView<ChangeElementView>
    {
        public override global::com.game.module.test.ViewLayer layerType
        {
            get { return global::com.game.module.test.ViewLayer.NoneLayer; }
        }
        private UILabel itemCount;
        private ItemContainer costItemIcon;
        public Button btn;
        public Button rm;
        private ItemContainer equip;
        private ItemContainer equipLeft;
        private ItemContainer equipRight;
        /// <summary>
        /// The equipment placed in the panel, or null when the panel is empty. OnChange, request,
        /// updateItemCount and the element-change refresh all depend on it. selectEquip sets it and
        /// clear resets it.
        /// </summary>
        public PCustomDataType.PGoods curEquip = null;
        /// <summary>
        /// Id of the equipment to select when the panel opens, where 0 means none. In that case
        /// selectOpenId falls back to the first bag item and writes its id here, and Clear resets
        /// it to 0.
        /// </summary>
        private UInt32 openId = 0;
        private PCustomDataType.PGoods tsCurEquip = null;
        private UIToggle autoBuy;
        private static UIToggle.OnStateChange ckg = null;
        /// <summary>
        /// Goods id of the item that conversion costs, used for bag counts, for the guide to get
        /// more and for the auto-buy prompt.
        /// </summary>
        private UInt32 costGoodsId = 100054;
        /// <summary>
        /// The same id is passed to RulesView in Init, so the rules window that opens matches this
        /// panel.
        /// </summary>
        public override int panelID
        {
            get
            {
                return 337;
            }
        }

        public ChangeElementView()
        {
        }

        /// <summary>
        /// The id is stored before opening so it is in place when selectOpenId reads it after the
        /// view opens.
        /// </summary>
        public void OpenView(UInt32 id = 0)
        {
            this.openId = id;
            base.OpenView();
        }

        protected override void Init()
        {
            // The toggle starts from IdentifyMode.AutoBuyItem and writes every change back. This
            // matters because OnChange reads the mode's value, not the toggle.
            autoBuy = FindInChild<UIToggle>("left/autoBuy");
            autoBuy.value = Singleton<IdentifyMode>.Instance.AutoBuyItem;
            autoBuy.onStateChange = (bool b) =>
            {
                Singleton<IdentifyMode>.Instance.AutoBuyItem = b;
            };

            itemCount = this.FindInChild<UILabel>("left/item/num");
            rm = this.FindInChild<Button>("left/rm");
            rm.onClick = onRemove;
            // The remove button stays hidden until an item is selected.
            rm.SetActive(false);
            btn = this.FindInChild<Button>("left/btn");
            btn.onClick = OnChange;

            equip = NGUITools.AddMissingComponent<ItemContainer>(this.FindChild("left/equip")).initContainer();
            costItemIcon = NGUITools.AddMissingComponent<ItemContainer>(this.FindChild("left/item")).initContainer();
            equipLeft = NGUITools.AddMissingComponent<ItemContainer>(this.FindChild("left/equipLeft")).initContainer();
            equipRight = NGUITools.AddMissingComponent<ItemContainer>(this.FindChild("left/equipRight")).initContainer();

            // The cost icon is set once here, and its count label is filled separately by
            // updateItemCount.
            costItemIcon.setGoods(100054, 0);
            costItemIcon.updateGoodsSprite();
            FindInChild<Button>("btn_rules").onClick = (GameObject e) =>
            {
                RulesView.instance.ShowWindow(panelID);
            };
        }

        /// <summary>
        /// Picks one of three paths from the cost and the bag count. Without auto-buy and short of
        /// items (say cost 3 with 1 held), it opens the guide to get more and sends nothing. With
        /// auto-buy on, a shortage and AutoBuyTips set, it sends only from the prompt's confirm
        /// callback. Every other case sends at once, including auto-buy with tips off. It returns
        /// early when nothing is selected.
        /// </summary>
        private void OnChange(GameObject go)
        {
            if (curEquip == null)
            {
                return;
            }

            int hasCost = Singleton<GoodsMode>.Instance.getGoodsCountInBag(costGoodsId);
            var cost = Singleton<IdentifyMode>.Instance.GetItemCost(curEquip);
            //未勾选自动购买且数量不足，打开获取途径
            if(!Singleton<IdentifyMode>.Instance.AutoBuyItem && cost > hasCost)
            {
                Singleton<GoodsGuideToGetView>.Instance.OpenTheView(costGoodsId);
            }
            else if(Singleton<IdentifyMode>.Instance.AutoBuyItem && cost > hasCost && Singleton<IdentifyMode>.Instance.AutoBuyTips)
            {
                Singleton<MallMode>.Instance.ShowAutoBuyView(costGoodsId, "Identify_Item",true,()=> {
                    request();
                });
            }
            else
            {
                request();
            }
        }

        /// <summary>
        /// Sends the bag's current position, the selected item's id and the auto-buy toggle to
        /// ChangeElementControl. curEquip must be non-null here.
        /// </summary>
        void request()
        {
            Singleton<ChangeElementControl>.Instance.ChangeElemen(Singleton<SimpleBagView>.Instance.CurPos, this.curEquip.id, this.autoBuy);
        }

        /// <summary>
        /// Must stay paired with CancelUpdateHandler, so that every handler added to GoodsMode here
        /// is removed again.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<GoodsMode>.Instance.dataUpdated += DataUpdated;
            Singleton<GoodsMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<GoodsMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<GoodsMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
        }

        /// <summary>
        /// Reacts only to the element-change code, where param is a PGoods. The slots and count
        /// refresh only when that item is the one shown, so changes to other items are ignored.
        /// </summary>
        public void DataUpdatedWithParam(object sender, int code, object param)
        {
            if (code == Singleton<GoodsMode>.Instance.UPDATE_ELEMENT_CHANGE)
            {
                //刷新被转换的元素
                PCustomDataType.PGoods pGoods = (PCustomDataType.PGoods)param;
                if (this.curEquip != null && this.curEquip.id == pGoods.id)
                {
                    equip.setGoods(pGoods.goodsId, pGoods.id);
                    equip.SetElement(pGoods.equip[0].elemType);
                    equip.updateGoodsSprite();
                    UpdateTargetEquip(pGoods);
                    updateItemCount();
                }
            }
        }

        /// <summary>
        /// Refreshes the cost count only for plain goods updates sent by GoodsMode itself.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            if (sender == Singleton<GoodsMode>.Instance && code == Singleton<GoodsMode>.Instance.UPDATE_GOODS)
            {
                updateItemCount();
            }
        }
        /// <summary>
        /// Shows the bag count of the cost item against a fixed required count of 1. The text is
        /// white when at least one is held and red otherwise, so 0 held gives a red "0/1". With
        /// nothing selected it shows a white "0/0".
        /// </summary>
        void updateItemCount()
        {
            if (curEquip != null)
            {
                uint count = 1;
                int ownhad = Singleton<GoodsMode>.Instance.getGoodsCountInBag(costGoodsId);
                itemCount.text = ownhad + "/" + count;
                if (ownhad >= count)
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
                this.itemCount.color = ColorConst.WHITE_COLOR;
            }

        }

        /// <summary>
        /// After clearing, the bag list is reloaded so the removed item is listed there again.
        /// </summary>
        void onRemove(GameObject go)
        {
            //还回背包
            this.clear();
            Singleton<SimpleBagView>.Instance.ReLoad(false);
        }

        /// <summary>
        /// Opens the bag list inside this panel's UIPanel in the worn-equipment state, with
        /// selectEquip, showRule and selectOpenId as callbacks. clear then resets the slots before
        /// the preselection runs, so no earlier selection stays on screen.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            SimpleBagState state = SimpleBagState.BAG_BODY;

            Singleton<SimpleBagView>.Instance.OpenView(gameObject.GetComponent<UIPanel>(), state, selectEquip, showRule, false, selectOpenId);
            clear();

            //打开直接选中装备
            this.selectOpenId();
        }

        /// <summary>
        /// Searches the worn list, then the bag equipment, then the dragon jade list for openId,
        /// and selects the first match. An id found in none of them leaves the panel empty. With
        /// openId 0 it selects the first bag equipment and stores its id in openId, or does nothing
        /// if that list is empty.
        /// </summary>
        private void selectOpenId()
        {
            if (this.openId != 0)
            {
                //身上列表
                var eqlist = Singleton<SimpleBagView>.Instance.EquipList;
                if (eqlist != null && eqlist.Count > 0)
                {
                    foreach (var eq in eqlist)
                    {
                        if (eq.id == this.openId)
                        {
                            selectEquip(eq);
                            return;
                        }
                    }
                }

                //背包装备栏
                var bag = Singleton<SimpleBagView>.Instance.BagEquipList;
                if (bag != null && bag.Count > 0)
                {
                    foreach (var eq in bag)
                    {
                        if (eq.id == this.openId)
                        {
                            selectEquip(eq);
                            return;
                        }
                    }
                }

                //龙纹玉佩栏
                var dr = Singleton<SimpleBagView>.Instance.DragonEquipList;
                if (dr != null && dr.Count > 0)
                {
                    foreach (var eq in dr)
                    {
                        if (eq.id == this.openId)
                        {
                            selectEquip(eq);
                            return;
                        }
                    }
                }
            }
            else//如果没有打开id 打开第一个背包装备
            {
                var bag = Singleton<SimpleBagView>.Instance.BagEquipList;
                if (bag != null && bag.Count > 0)
                {
                    this.openId = bag[0].id;
                    foreach (var eq in bag)
                    {
                        if (eq.id == this.openId)
                        {
                            selectEquip(eq);
                            break;
                        }
                    }
                }
                return;
            }
        }

        /// <summary>
        /// Closes the bag list as this panel closes, since HandleAfterOpenView opened it.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            Singleton<SimpleBagView>.Instance.CloseView();
        }
        /// <summary>
        /// The bag list is reloaded first and the new pick is removed from it afterwards, using the
        /// same reload that clear and onRemove use to give items back. pGoods.equip needs at least
        /// one entry, because its first element type is read here and in UpdateTargetEquip.
        /// </summary>
        private void selectEquip(PCustomDataType.PGoods pGoods)
        {
            Singleton<SimpleBagView>.Instance.ReLoad(false);

            curEquip = pGoods;
            rm.SetActive(true);
            equip.setGoods(pGoods.goodsId, pGoods.id);
            equip.SetElement(pGoods.equip[0].elemType);
            equip.updateGoodsSprite();
            updateItemCount();
            
            UpdateTargetEquip(pGoods);

            Singleton<SimpleBagView>.Instance.RemoveItem(pGoods);
        }

        /// <summary>
        /// Shows the same item in the two element types it does not have. Type 1 shows 2 and 3,
        /// type 2 shows 1 and 3, and any other type, such as 3, shows 1 and 2.
        /// </summary>
        private void UpdateTargetEquip(PCustomDataType.PGoods pGoods)
        {
            if (pGoods.equip[0].elemType == 1)
            {
                equipLeft.setGoods(pGoods.goodsId, pGoods.id);
                equipLeft.SetElement(2);
                equipLeft.updateGoodsSprite();

                equipRight.setGoods(pGoods.goodsId, pGoods.id);
                equipRight.SetElement(3);
                equipRight.updateGoodsSprite();
            }
            else if (pGoods.equip[0].elemType == 2)
            {
                equipLeft.setGoods(pGoods.goodsId, pGoods.id);
                equipLeft.SetElement(1);
                equipLeft.updateGoodsSprite();

                equipRight.setGoods(pGoods.goodsId, pGoods.id);
                equipRight.SetElement(3);
                equipRight.updateGoodsSprite();
            }
            else
            {
                equipLeft.setGoods(pGoods.goodsId, pGoods.id);
                equipLeft.SetElement(1);
                equipLeft.updateGoodsSprite();

                equipRight.setGoods(pGoods.goodsId, pGoods.id);
                equipRight.SetElement(2);
                equipRight.updateGoodsSprite();
            }
        }

        /// <summary>
        /// Empties all three slots and drops the selection. With curEquip null, updateItemCount
        /// shows "0/0", and the bag list is then reloaded.
        /// </summary>
        private void clear()
        {
            equip.Clear();
            equipRight.Clear();
            equipLeft.Clear();
            curEquip = null;
            rm.SetActive(false);
            updateItemCount();
            Singleton<SimpleBagView>.Instance.ReLoad(false);
        }
        /// <summary>
        /// Resets only openId, so the next open without an id falls back to the first bag item. The
        /// slots themselves are reset by clear.
        /// </summary>
        public override void Clear()
        {
            openId = 0;
        }
        /// <summary>
        /// Accepts only equipment the player's job can wear whose SysEquipVo has type 1 and color
        /// above 4. For example, color 5 passes and color 4 fails.
        /// </summary>
        bool showRule(PCustomDataType.PGoods goods)
        {
            if (!GoodsConst.IsEquip(goods.goodsId) || !VoUtils.IsJobCanEquip(goods))
            {
                return false;
            }

            SysEquipVo vo = BaseDataMgr.instance.GetDataById<SysEquipVo>(goods.goodsId);
            //装备类型是装备
            if (vo.type == 1 && vo.color > 4)
            {
                return true;
            }
            return false;
        }
    }
}
