/*
 * Shows a pop-up for one bag item at a time and lets the player use it, combine it or be sent
 * elsewhere, working through a queue of further items. OpenView or OpenListView picks the current
 * item, loads its SysItemVo and runs CheckIsMerge. ShowBetterEquip then works out how many can be
 * used, fills the icon and name, and restarts a ten-second timer that Update uses to close the
 * view. OnGoodsClick sends the matching request for the item's kind. OnCloseClick either closes
 * the view or moves on to the next queued item. A GoodsMode UPDATE_GOODS event redraws the current
 * item.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.com.game.consts;
using Assets.Scripts.com.game.module.Role.Goods;
using Assets.Scripts.com.game.module.WaBao;
using com.game;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.Bag;
using com.game.module.Chat;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using Com.Game.Module.Role;
using Com.Game.Module.Tips;
using Com.Game.Module.Waiting;
using Com.Game.Utils;
using PCustomDataType;
using UnityEngine;
using Com.Game.Module.Trump;
using com.game.module.RoleReborn;

namespace Assets.Scripts.com.game.module.Tips
{
    public class GoodsMindUseView : BaseView<GoodsMindUseView>
    {
        /// <summary>
        /// Icon slot for the current item; Init fills it once, and ShowBetterEquip points it at
        /// each new item.
        /// </summary>
        private ItemContainer ic;
        private Button btnUse;
        private UILabel txtGoodsName;
        /// <summary>
        /// The item on show. The PGoods record can be swapped for the bag's own record before a
        /// multi-use.
        /// </summary>
        private PGoods cureentGoods;

        /// <summary>
        /// Items waiting to be shown after the current one. OnCloseClick pops them from the front
        /// one at a time, and closing the view clears the list.
        /// </summary>
        public List<PGoods> pgoods = new List<PGoods>();
        /// <summary>
        /// How many to use or combine. ShowBetterEquip sets it equal to curCanUseMaxCount; the
        /// combine request sends it as the count.
        /// </summary>
        public int currentUseCount = 1;
        private int curCanUseMaxCount = 1;
        UIToggle checkBox;
        /// <summary>
        /// Time.time after which Update closes the view. Each ShowBetterEquip call moves it ten
        /// seconds ahead.
        /// </summary>
        float closeTime = 0;
        /// <summary>
        /// Nonzero only when CheckIsMerge found a combine target; OnGoodsClick then sends a combine
        /// request instead of a use.
        /// </summary>
        private uint combimeGoodId = 0;
        private uint combimeOneCost = 0;
        /// <summary>
        /// True when the bag holds enough of the item for at least one combine; type-20 items
        /// without it are sent to the source view.
        /// </summary>
        private bool CanMerge = false;

        /// <summary>
        /// The checkbox state as it was when the view last closed.
        /// </summary>
        public static bool defultCkbValue = false;
        private SysItemVo sysItemVo;
        private uint count;
        public override string url
        {
            get
            {
                return "UI/Tips/GoodsMindUseView.assetbundle";
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.TopUILabyer;
            }
        }

        public override bool IsCloseCantrol
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Wires the close and use buttons, then draws the item chosen before OpenView was called,
        /// so sysItemVo and cureentGoods must already be set.
        /// </summary>
        protected override void Init()
        {
            FindInChild<Button>("anchor/btn_close").onClick = OnCloseClick;

            ic = NGUITools.AddMissingComponent<ItemContainer>(FindChild("anchor/item"))
            .initContainer();
            btnUse = FindInChild<Button>("anchor/btn_use");

            txtGoodsName = FindInChild<UILabel>("anchor/name");

            checkBox = NGUITools.FindInChild<UIToggle>(gameObject, "anchor/notTips/ckb_danxuan_gou");

            btnUse.onClick = OnGoodsClick;
            ShowBetterEquip();
        }

        /// <summary>
        /// Serves both the close button and the end of every use path. With an empty queue it
        /// closes the view. Otherwise it resets the counts and combine state, loads the next item,
        /// runs CheckIsMerge on it and redraws, so the view stays open on the new item.
        /// </summary>
        private void OnCloseClick(GameObject o)
        {
            if (pgoods.Count == 0)
            {
                CloseView();
            }
            else
            {
                cureentGoods = pgoods[0];
                currentUseCount = 1;
                curCanUseMaxCount = 1;
                combimeGoodId = 0;
                combimeOneCost = 0;

                sysItemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(cureentGoods.goodsId);
                CheckIsMerge(cureentGoods);
                pgoods.RemoveAt(0);
                ShowBetterEquip();
            }
        }


        /// <summary>
        /// Saves the checkbox state to the static field and drops any queued items before the view
        /// closes.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            defultCkbValue = checkBox.value;
            pgoods.Clear();
        }

        /// <summary>
        /// Auto-close: once ten seconds pass with no redraw, the view closes, queue or not.
        /// </summary>
        public override void Update()
        {
            if (Time.time > closeTime)
            {
                CloseView();
            }
        }

        /// <summary>
        /// Entry for a single item. The current item and its data must be set before OpenView so
        /// that Init can draw them.
        /// </summary>
        public void OpenView(PGoods pgoods)
        {
            cureentGoods = pgoods;
            sysItemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(cureentGoods.goodsId);
            CheckIsMerge(cureentGoods);
            OpenView();
        }

        /// <summary>
        /// Entry for a queue the caller has already filled: pgoods must hold at least one item, or
        /// pgoods[0] throws. The first item is taken off the list and becomes current.
        /// </summary>
        public void OpenListView()
        {
            cureentGoods = pgoods[0];
            pgoods.RemoveAt(0);
            sysItemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(cureentGoods.goodsId);
            CheckIsMerge(cureentGoods);
            OpenView();
        }

        /// <summary>
        /// Works out the usable count for the current item and redraws it. Because it runs after
        /// CheckIsMerge, the counts it sets replace the ones CheckIsMerge worked out.
        /// </summary>
        private void ShowBetterEquip()
        {
            // Type 1 items other than subtype 9: the bag count is re-read first, then capped by
            // max_use and by each cost in need_goods.
            if (sysItemVo.type == 1 && sysItemVo.subtype != 9)
            {
                if (cureentGoods != null)
                    cureentGoods.count = (ushort)Singleton<GoodsMode>.Instance.getGoodsCountInBag(cureentGoods.goodsId);
                curCanUseMaxCount = Math.Min((int)sysItemVo.max_use, (int)cureentGoods.count);
                currentUseCount = curCanUseMaxCount;
                if (sysItemVo.need_goods.Length > 2)
                {
                    int[] need_goods = StringUtils.GetStringToInt(sysItemVo.need_goods);
                    // A first entry of 900001 is capped by diamonds, using integer division. For
                    // example, 230 diamonds at 50 each allows 4, so with max_use 10 and 6 in the
                    // bag the cap becomes min(6, 4) = 4.
                    if (need_goods[0] == 900001)
                    {
                        int count = (int)MeVo.instance.diamond / need_goods[1];
                        curCanUseMaxCount = Math.Min(curCanUseMaxCount, count);
                    }
                    else
                    {
                        // need_goods is read as pairs of (goods id, amount per use). Each pair
                        // caps the count at bag count / amount; for example, 10 in the bag at 3
                        // each allows 3.
                        for (int i = 0; i < need_goods.Length; i = i + 2)
                        {
                            int count = (int)(Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)need_goods[i]) / need_goods[i + 1]);
                            curCanUseMaxCount = Math.Min(curCanUseMaxCount, count);
                            currentUseCount = curCanUseMaxCount;
                        }
                    }
                }
                // The use button is disabled when any cap reaches zero.
                btnUse.isEnabled = curCanUseMaxCount > 0;
            }
            else if (sysItemVo.type == 6 && sysItemVo.subtype == 19)
            {
                curCanUseMaxCount = Math.Min((int)sysItemVo.max_use, (int)cureentGoods.count);
                currentUseCount = curCanUseMaxCount;
                btnUse.isEnabled = true;
            }
            else
            {
                // A max_use of 0 means no cap. For example, 7 in the bag gives 7, while a max_use
                // of 5 gives 5.
                curCanUseMaxCount = sysItemVo.max_use == 0 ? (int)cureentGoods.count : Math.Min((int)sysItemVo.max_use, (int)cureentGoods.count);
                currentUseCount = curCanUseMaxCount;
                btnUse.isEnabled = true;
            }

            closeTime = Time.time + 10;
            SysItemVo itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(cureentGoods.goodsId);
            ic.setGoods(cureentGoods.goodsId, cureentGoods.id);
            // Equipment also shows the element of its first equip entry.
            if (GoodsConst.IsEquip(cureentGoods.goodsId))
            {
                ic.SetElement(cureentGoods.equip[0].elemType);
            }
            ic.updateGoodsSprite();
            this.count = ic.itemCount();
            txtGoodsName.text = ColorUtils.GetEquipColor(itemVo.color, itemVo.name);
        }

        /// <summary>
        /// Checks run in order, and each blocking case shows a message or another view and then
        /// advances the queue. The id-specific dig branches that set first-request flags are
        /// reached only when the auto-dig check above them returned false. After the checks, trump
        /// exp items open their own view, combinable items send a combine request, and usable items
        /// are used.
        /// </summary>
        private void OnGoodsClick(GameObject go)
        {
            Singleton<GoodsView>.Instance.currentGoods = cureentGoods;
            // If the item has already left the bag, the whole view closes rather than moving to
            // the next item.
            if (Singleton<GoodsMode>.Instance.getGoodsCountInBag(cureentGoods.goodsId) <= 0)
            {
                MessageManager.Show(LanguageManager.GetWord("GoodsMindUseView_300"));
                CloseView();
                return;
            }
            // A type-20 item with too few pieces to combine opens its source view instead.
            if (sysItemVo.type == 20 && !CanMerge)
            {
                Singleton<GoodsSourceView>.Instance.OpenView((uint)sysItemVo.id);
                OnCloseClick(null);
                return;
            }
            else if (sysItemVo.lvl > MeVo.instance.Level)
            {
                MessageManager.ShowError(string.Format(LanguageManager.GetWord("GoodsDetailView_500"), Singleton<RoleRebornMode>.Instance.GetRebornAndLv(sysItemVo.lvl)));
                OnCloseClick(null);
                return;
            }
            else if (sysItemVo.id == 610000 && MeVo.instance.guildId == 0)
            {
                MessageManager.ShowError(LanguageManager.GetWord("GoodsDetailView_600"));
                OnCloseClick(null);
                return;
            }
            else if (sysItemVo.id == 901001)
            {
                Singleton<GoodsControl>.Instance.UseDrawGift(cureentGoods.id);
                OnCloseClick(null);
                return;
            }
            else if (sysItemVo.id == 100021 && Singleton<DiggerModle>.Instance.listDiggerPosCountsId(100021))
            {
                Singleton<DiggerModle>.Instance.AutoWabao(100021);
                OnCloseClick(null);
                return;
            }
            else if (sysItemVo.id == 100022 && Singleton<DiggerModle>.Instance.listDiggerPosCountsId(100022))
            {
                Singleton<DiggerModle>.Instance.AutoWabao(100022);
                OnCloseClick(null);
                return;
            }
            else if (sysItemVo.type == 1 && sysItemVo.subtype == 9)//选择性礼包
            {
                Singleton<SelectGiftView>.Instance.RequestGiftContent(
                    (uint)sysItemVo.id, cureentGoods.id, sysItemVo.name);
                OnCloseClick(null);
                return;
            }
            else if (sysItemVo.id == 100021)
            {
                Singleton<DiggerModle>.Instance.isFirstRequest_low = true;
            }
            else if (sysItemVo.id == 100022)
            {
                Singleton<DiggerModle>.Instance.isFirstRequest_high = true;
            }
            if (GoodsConst.isTrumpExpItem(cureentGoods.goodsId))
            {
                Singleton<TrumpExpView>.Instance.Show(cureentGoods.goodsId, TrumpExpViewOpenType.BY_GOODSID);
            }
            else {
                // A combine sends currentUseCount and the bind flag, records which goods were
                // merged, and shows the waiting view.
                if (combimeGoodId > 0)
                {
                    Singleton<GoodsControl>.Instance.combineGoods(combimeGoodId, (uint)currentUseCount, cureentGoods.bind == 1);
                    Singleton<GoodsMode>.Instance.mergeGoodsId = cureentGoods.goodsId;
                    Singleton<WaitingView>.Instance.DelayOpenView(btnUse);
                    OnCloseClick(null);
                    return;
                }

                if (sysItemVo.can_use)
                {
                    if (sysItemVo.direction == 0)
                    {
                        // With more than one in the bag, the whole bag stack is used at once
                        // through the bag's own record. Queue entries with the same record id are
                        // removed so that it is not offered again. The i-- rechecks the index the
                        // removal shifted.
                        int selfCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag(cureentGoods.goodsId);
                        if (selfCount > 1)
                        {
                            cureentGoods = Singleton<GoodsMode>.Instance.GetPGoodsByGoodsId(cureentGoods.goodsId);

                            for (int i = 0; i < this.pgoods.Count; i++)
                            {
                                if (pgoods[i].id == cureentGoods.id)
                                {
                                    pgoods.Remove(pgoods[i]);
                                    i--;
                                }
                            }
                            Singleton<GoodsControl>.Instance.UseGoodsMany(cureentGoods.id, (ushort)selfCount);
                        }
                        else if (currentUseCount == 1)
                        {
                            // Item 100136 works only on maps whose is_blood is nonzero. It is used
                            // only when it is off cooldown and CurHp is below Hp. This path closes
                            // the view rather than advancing the queue.
                            if (cureentGoods.goodsId == 100136)
                            {
                                if (BaseDataMgr.instance.GetMapVo(MeVo.instance.mapId).is_blood == 0)
                                {
                                    MessageManager.Show(LanguageManager.GetWord("GoodsMindUseView_100"));
                                    OnCloseClick(null);
                                    return;
                                }

                                if (!Singleton<SkillMode>.Instance.IsUseEatCDByGoodsID(cureentGoods.goodsId))
                                {
                                    // Uses only when CurHp is below Hp (not at full health), and
                                    // records the cooldown only on a real use.
                                    if (MeVo.instance.CurHp < MeVo.instance.Hp)
                                    {
                                        Singleton<GoodsControl>.Instance.UseGoods(cureentGoods.id);
                                        Singleton<WaitingView>.Instance.DelayOpenView(btnUse);

                                        Singleton<SkillMode>.Instance.SetUseEatCDByGoodsID(cureentGoods.goodsId);
                                    }
                                }
                                CloseView();
                                return;
                            }
                            else if (GoodsConst.IsAutoEatGoodsId(cureentGoods.goodsId))
                            {
                                if (BaseDataMgr.instance.GetMapVo(MeVo.instance.mapId).is_blood == 0)
                                {
                                    MessageManager.Show(LanguageManager.GetWord("GoodsMindUseView_200"));
                                    OnCloseClick(null);
                                    return;
                                }

                                if (!Singleton<SkillMode>.Instance.IsUseEatCDByGoodsID(cureentGoods.goodsId))
                                {
                                    Singleton<SkillMode>.Instance.UseRecoverItem(cureentGoods.goodsId);
                                }
                                CloseView();
                                return;
                            }
                            else if (sysItemVo.need_goods.Length >= 2)//消耗提示
                            {
                                int[] need_goods = StringUtils.GetStringToInt(sysItemVo.need_goods);
                                if (need_goods != null && need_goods.Length >= 2
                                    && need_goods[0] == 900001
                                    && MeVo.instance.diamond >= (uint)need_goods[1])
                                {
                                    ConfirmMgr.Instance.ShowCommonAlert(string.Format(LanguageManager.GetWord("GoodsMindUseView_400"), need_goods[1], sysItemVo.name), "OK_CANCEL", () => {
                                        Singleton<GoodsControl>.Instance.UseGoods(cureentGoods.id);
                                        OnCloseClick(null);
                                    });
                                    return;
                                }
                            }
                            Singleton<GoodsControl>.Instance.UseGoods(cureentGoods.id);
                        }
                    }
                    else
                    {
                        // A nonzero direction is a UI guide id: every view is closed, then that
                        // guide opens.
                        ViewManager.CloseAllView();//先关闭所有界面
                        Assets.Scripts.com.game.consts.UIGuideConst.openByUIGuideID(sysItemVo.direction);
                    }
                }
                else
                {
                    MessageManager.Show(LanguageManager.GetWord("GoodsDetailView_700"));
                }
            }

            // Every path that reaches here advances to the next queued item or closes.
            OnCloseClick(null);
        }

        /// <summary>
        /// Sets combimeGoodId, combimeOneCost, the use counts and CanMerge for items with cost 1,
        /// and returns true. Any other cost leaves the counts as they were and returns false with
        /// no combine target.
        /// </summary>
        private bool CheckIsMerge(PGoods goods)
        {
            uint goodsId = goods.goodsId;
            combimeGoodId = 0;
            CanMerge = false;
            if (sysItemVo.cost != 1)
            {
                return false;
            }
            else
            {
                // Only bag pieces with the same bind flag count toward a combine.
                int haveCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag(goodsId, goods.bind);
                int needhaveCount = 0;
                string equipColorName = string.Empty;
                // Type 20 subtype 1: the item's own formula gives [result equip id, pieces needed,
                // cost per combine], and the combine request uses the item's own id.
                if (sysItemVo.type == 20 && sysItemVo.subtype == 1)//武将碎片的处理
                {
                    int[] soulInfo = StringUtils.GetArrayStringToInt(sysItemVo.formula);
                    combimeGoodId = (uint)sysItemVo.id;
                    needhaveCount = soulInfo[1];
                    SysEquipVo sysEquip = BaseDataMgr.instance.getEquipVo((uint)soulInfo[0]);
                    equipColorName = ColorUtils.GetEquipColor(sysEquip.color, sysEquip.name);
                    combimeOneCost = (uint)soulInfo[2];
                }
                else
                {
                    // Other items look up their combine target in the composite relations map. An
                    // item not in the map is not combinable.
                    Dictionary<uint, uint> dir = BaseDataMgr.instance.getCompositeRelations();
                    combimeGoodId = dir.ContainsKey(goodsId) ? dir[goodsId] : 0;

                    if (combimeGoodId == 0) return false;

                    SysItemVo itemVo = BaseDataMgr.instance.getGoodsVo(combimeGoodId);
                    int [] values = StringUtils.GetArrayStringToInt(itemVo.formula);
                    needhaveCount = values[1];
                    equipColorName = ColorUtils.GetEquipColor(itemVo.color, itemVo.name);
                    // Type 20 subtype 3 combines at no cost; the rest take their cost from formula
                    // index 2.
                    if (sysItemVo.type == 20 && sysItemVo.subtype == 3)//装备碎片无消耗
                    {
                        combimeOneCost = 0;
                    }
                    else
                    {
                        combimeOneCost = (uint)values[2];
                    }
                }
                currentUseCount = 1;
                // Integer division gives the number of whole combines. For example, 25 pieces at
                // 10 each allows 2 and sets CanMerge; 9 pieces gives 0.
                curCanUseMaxCount = haveCount / needhaveCount;
                CanMerge = curCanUseMaxCount > 0;
                return true;
            }
        }

        /// <summary>
        /// Subscribes to bag changes while the view is registered; CancelUpdateHandler removes the
        /// same handler.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<GoodsMode>.Instance.dataUpdated += Handler;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<GoodsMode>.Instance.dataUpdated -= Handler;
        }

        /// <summary>
        /// Only UPDATE_GOODS redraws, which also restarts the ten-second close timer.
        /// </summary>
        private void Handler(object sender, int code)
        {
            if (code == Singleton<GoodsMode>.Instance.UPDATE_GOODS)
            {
                ShowBetterEquip();
            }
        }
    }
}
