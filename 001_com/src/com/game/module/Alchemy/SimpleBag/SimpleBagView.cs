/*
 * Shows a tabbed grid of goods inside a caller-supplied NGUI panel and hands the goods the player
 * picks back to the caller. OpenView stores the panel, the tab set, the filter, arrow and sort
 * rules and the selection callback. Init then builds the tabs for the chosen SimpleBagState, and
 * ReLoad fills five cached lists through the filter from the role, bag, constellation and dragon
 * spirit models. Each tab's toggle handler records curType and passes its list to UpdateEquipList,
 * which grows the grid in rows of three, fills each slot and wires its click either to an equip
 * tips popup or straight to the callback. AddItem, RemoveItem and UpdateCurItem edit the cached
 * lists and redraw only the visible tab, while PurpleEquipCountDic keeps a per-goodsId tally
 * beside them.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.module.Constellation;
using Com.Game.Module.Equip;
using Com.Game.Module.Role;
using Com.Game.Utils;
using UnityEngine;
using Com.Game.Module.Tips;
using PCustomDataType;
using XLua;

namespace com.game.module.Alchemy.SimpleBag
{
    public class SimpleBagView : BaseView<SimpleBagView>
    {
        public override string url
        {
            get { return "UI/Alchemy/SimpleBag.assetbundle"; }
        }

        public override ViewLayer layerType { get { return ViewLayer.NoneLayer; } }
        public override bool isDestroy { get { return true; } }
        #region Alchemy模块绑定的数据
        /// <summary>
        /// Per-tab lists, rebuilt together by ReLoad. The setters let other code replace a list.
        /// UpdateEquipList sorts whichever list it is given in place, so a cached list keeps the
        /// display order afterwards.
        /// </summary>
        List<PGoods> equipList;
        List<PGoods> bagEquipList;
        List<PGoods> constellationEquipList;
        /// <summary>
        /// Gems socketed in body equip positions. The Body tab shows this list instead of equipList
        /// when curState is BAG_BODY_GEM. Unlike the other lists it has no public property.
        /// </summary>
        List<PGoods> equipGemList;
        List<PGoods> dragonEquipList;

        public List<PGoods> EquipList
        {
            get { return equipList; }
            set { equipList = value; }
        }

        public List<PGoods> BagEquipList
        {
            get { return bagEquipList; }
            set { bagEquipList = value; }
        }

        public List<PGoods> ConstellationEquipList
        {
            get { return constellationEquipList; }
            set { constellationEquipList = value; }
        }

        public List<PGoods> DragonEquipList
        {
            get { return dragonEquipList; }
            set { dragonEquipList = value; }
        }
        #endregion
        /// <summary>
        /// Count of entries per goodsId. GetItemListFromBody, GetItemListFromBag and
        /// GetItemListFromDragon add to it, and ReloadSimple rebuilds it with MyShowRule instead of
        /// showRule. It is cleared before each full rebuild, because every call to those builders
        /// adds to the counts again.
        /// </summary>
        public Dictionary<uint, int> PurpleEquipCountDic = new Dictionary<uint, int>();

        private UIGrid grid;
        private UIScrollView scrollView;
        public UIToggle onbody;
        public UIToggle onbag;
        public UIToggle ConstellationBtn;
        public UIToggle ondragon;
        /// <summary>
        /// Holds all four tab toggles so HideTab can deactivate them together before Init shows the
        /// ones the current state needs.
        /// </summary>
        List<UIToggle> toggleArr = new List<UIToggle>();
        private UIPanel parent;

        /// <summary>
        /// CSharpCallLua lets XLua wrap a Lua function as this delegate, so Lua callers can supply
        /// the selection callback and the filter rules.
        /// </summary>
        [CSharpCallLua]
        public delegate void SelectItemDelegate(PGoods pGoods);
        [CSharpCallLua]
        public delegate bool ShowRule(PGoods goods);
        private SelectItemDelegate selectItemCallback;
        private ShowRule showRule;//背包内容过滤器
        private ShowRule showArrowRule;//箭头过滤器
        private ShowRule showMaskRule;
        public delegate void HandleAfterOpen();
        private HandleAfterOpen handleAfterOpen;

        /// <summary>
        /// Optional comparison. When it is set, UpdateEquipList sorts the given list in place with
        /// it before drawing. The order that GetItemListFromBag applies is then replaced.
        /// </summary>
        private Comparison<PGoods> sort;

        public enum ShowType : byte
        {
            Body = 0,       //装备
            Bag = 1,        //背包
            Constellation = 2,//星座
            Dragon = 3,     //龙魂
        }
        private ShowType openType;
        /// <summary>
        /// When true, a click opens EquiptTipsView and the callback runs from its function button.
        /// When false, a click closes any tips and calls the callback directly.
        /// </summary>
        private bool clickShowTips;

        public string BtnName;

        /// <summary>
        /// Slot last highlighted in BAG_BODY_GEM state. Its highlight is removed when another slot
        /// is clicked or when UpdateEquipList redraws the grid.
        /// </summary>
        private ItemContainer oldItem;

        private PGoods curEquip;

        public bool IsShowBody()
        {
            return curType == ShowType.Body;
        }
        /// <summary>
        /// 打开背包界面统一接口
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="curState"></param>
        /// <param name="selectItemCallback"></param>
        /// <param name="showRule">过滤规则</param>
        /// <param name="clickShowTips">是否点击出Tips</param>
        /// <param name="handleAfterOpen"> 在调该接口后会调的接口</param> 
        /// <param name="showArrowRule"> 过滤哪些装备会有向上的箭头 </param>
        /// <param name="showMaskRule"> 设置哪些items的遮罩 </param>
        /// <param name="sort"></param>
        /// <param name="openType"></param>
        public void OpenView(UIPanel parent, SimpleBagState curState, SelectItemDelegate selectItemCallback, ShowRule showRule, bool clickShowTips = true, HandleAfterOpen handleAfterOpen = null, ShowRule showArrowRule = null, ShowRule showMaskRule = null, Comparison<PGoods> sort = null, ShowType openType = ShowType.Bag)
        {
            this.parent = parent;
            this.curState = curState;
            this.selectItemCallback = selectItemCallback;
            this.showRule = showRule;
            this.clickShowTips = clickShowTips;
            this.handleAfterOpen = handleAfterOpen;
            this.showArrowRule = showArrowRule;
            this.showMaskRule = showMaskRule;
            this.sort = sort;
            this.openType = openType;
            // The parameterless OpenView comes from BaseView. The fields above are set first
            // because Init reads parent and curState, and UpdateEquipList reads the rules and the
            // callback.
            OpenView();
        }

        /// <summary>
        /// A value of -1 selects nothing, because goodsId is unsigned and the int/uint comparison
        /// is done as long. A value of 0 clicks slot 0 once and then resets to -1. Any other value
        /// stays set, so each matching slot is clicked on every redraw.
        /// </summary>
        int defaultSelectGoodsId = -1;
        public void SetDefaultSelect(int goodsId = -1)
        {
            defaultSelectGoodsId = goodsId;
        }

        protected override void HandleAfterOpenView()
        {
            // The tab is forced only when a handleAfterOpen callback was passed. An openType of
            // Constellation or Dragon falls through to the bag tab.
            if (handleAfterOpen != null)
            {
                handleAfterOpen();
                if (openType == ShowType.Body)
                {
                    onbody.value = true;
                }
                else
                {
                    onbag.value = true;
                }
            }
        }


        protected override void Init()
        {
            BtnName = LanguageManager.GetWord("SimpleBagView_100");
            transform.parent = parent.transform;
            transform.localPosition = Vector3.zero;
            transform.localScale = Vector3.one;

            ViewManager.UnRegister(this);

            grid = FindInChild<UIGrid>("equipList");
            // Moves the view onto the parent's layer so the same camera renders it. The grid
            // panel's depth is one above the parent's so it draws on top.
            NGUITools.SetLayer(gameObject, parent.gameObject.layer);

            grid.gameObject.GetComponent<UIPanel>().depth = parent.depth + 1;
            scrollView = grid.gameObject.GetComponent<UIScrollView>();

            onbody = FindInChild<UIToggle>("onbody");
            onbag = FindInChild<UIToggle>("onbag");
            ondragon = FindInChild<UIToggle>("ondragon");
            ConstellationBtn = FindInChild<UIToggle>("onConstellation");

            // Setting a toggle's value elsewhere fires these handlers. That is how SwitchToggle,
            // HandleAfterOpenView and ReLoad's callers change the visible list.
            onbody.onStateChange = OnBody;
            onbag.onStateChange = OnBag;
            ConstellationBtn.onStateChange = onConstellationChange;
            ondragon.onStateChange = OnDragon;

            toggleArr.Add(onbody);
            toggleArr.Add(onbag);
            toggleArr.Add(ConstellationBtn);
            toggleArr.Add(ondragon);

            // All tabs start hidden, and each state re-enables only its own tabs. For example,
            // BAG_STAR_BODY shows bag, body and constellation and opens on body. BAG_BODY_DRAGON
            // shows three tabs but sets no toggle value.
            HideTab();
            switch (curState)
            {
                case SimpleBagState.BAG:
                    onbag.SetActive(true);
                    onbag.value = true;
                    break;
                case SimpleBagState.BAG_BODY:
                case SimpleBagState.BAG_BODY_GEM:
                    onbag.SetActive(true);
                    onbody.SetActive(true);
                    onbag.value = true;
                    break;
                case SimpleBagState.BAG_STAR_BODY:
                    onbag.SetActive(true);
                    onbody.SetActive(true);
                    ConstellationBtn.SetActive(true);
                    onbody.value = true;
                    break;
                case SimpleBagState.BAG_BODY_DRAGON:
                    onbag.SetActive(true);
                    onbody.SetActive(true);
                    ondragon.SetActive(true);
                    break;
            }
            grid.Reposition();

            // isLoadData true fills the lists and returns before drawing anything.
            ReLoad(true);

        }

        public override void RegisterUpdateHandler()
        {
            // Paired with CancelUpdateHandler so the equip model stops calling DataUpdated once
            // the view is torn down.
            Singleton<Equip1Mode>.Instance.dataUpdated += DataUpdated;
        }
        public override void CancelUpdateHandler()
        {
            Singleton<Equip1Mode>.Instance.dataUpdated -= DataUpdated;
        }

        /// <summary>
        /// Acts only on a successful equip update while IdentifyView is open. It reloads, switches
        /// to the body tab and re-selects the equip that IdentifyView is showing, matched by
        /// goodsId.
        /// </summary>
        public void DataUpdated(object sender, int code)
        {
            if (code == Singleton<Equip1Mode>.Instance.UPDATE_EQUIP_SUCC)
            {
                if (Singleton<global::Assets.Scripts.com.game.module.Identify.IdentifyView>.Instance.IsOpened)
                {
                    Singleton<SimpleBagView>.Instance.ReLoad();
                    onbody.value = true;
                    // Only the first entry with a matching goodsId is passed to the callback.
                    // Nothing is selected if the callback is null or no entry matches.
                    for (int i = 0; i < equipList.Count; i++)
                    {
                        if (equipList[i].goodsId == Singleton<global::Assets.Scripts.com.game.module.Identify.IdentifyView>.Instance.curEquip.goodsId)
                        {
                            if (selectItemCallback != null)
                            {
                                selectItemCallback(equipList[i]);
                                SetCurPos();
                            }
                            break;
                        }
                    }
                }


            }
        }

        void HideTab()
        {
            foreach (var i in toggleArr)
            {
                if (i != null)
                {
                    i.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Resizes the "bg" and "select" sprites of a toggle that is active in the hierarchy.
        /// Inactive toggles are left as they are, and a missing sprite is skipped.
        /// </summary>
        private void SetToggleWidht(UIToggle btn, int width)
        {
            if (btn.gameObject.activeInHierarchy == false) return;
            UISprite sprite = NGUITools.FindInChild<UISprite>(btn.gameObject, "bg");
            if (sprite != null)
            {
                sprite.width = width;
            }
            sprite = NGUITools.FindInChild<UISprite>(btn.gameObject, "select");
            if (sprite != null)
            {
                sprite.width = width;
            }
        }

        /// <summary>
        /// NGUI also reports the toggle turning off. Only the on state redraws, so each tab switch
        /// draws once. Each tab handler resets the scroll view to its start.
        /// </summary>
        void OnBody(bool state)
        {
            if (state)
            {
                curType = ShowType.Body;
                if (curState == SimpleBagState.BAG_BODY_GEM)
                {
                    UpdateEquipList(equipGemList);
                }
                else
                {
                    UpdateEquipList(equipList);
                }
                scrollView.ResetPosition();
            }
        }

        void OnBag(bool state)
        {
            if (state)
            {
                curType = ShowType.Bag;
                UpdateEquipList(bagEquipList);

                scrollView.ResetPosition();
            }
        }
        void OnDragon(bool state)
        {
            if (state)
            {
                curType = ShowType.Dragon;
                UpdateEquipList(dragonEquipList);
                scrollView.ResetPosition();
            }
        }
        void onConstellationChange(bool state)
        {
            if (state)
            {
                curType = ShowType.Constellation;
                UpdateEquipList(constellationEquipList);
                scrollView.ResetPosition();
            }
        }


        /// <summary>
        /// Slots are reused. Existing grid children are overwritten, extra children are added when
        /// the list outgrows the grid, and leftover slots are emptied. The grid never shrinks.
        /// </summary>
        private void UpdateEquipList(List<PGoods> eList)
        {
            if (!gameObject) return;
            if (oldItem != null)
            {
                oldItem.SetHighLightState(false);
            }

            if (sort != null)
            {
                eList.Sort(sort);
            }

            CurList = eList;

            // Growth is rounded up to whole rows of three. With 4 slots and 11 goods the shortfall
            // is 7, and ((7+2)/3)*3 = 9 new slots, giving 13. With a shortfall of 6 it adds
            // exactly 6.
            int childNum = eList.Count - grid.transform.childCount;
            if (childNum > 0)
            {
                childNum = ((childNum + 2) / 3) * 3;//只增加指定行数
                int num = grid.transform.childCount;

                // The first child is the template, so the grid must already hold at least one slot
                // when it needs to grow.
                GameObject originalGo = grid.transform.GetChild(0).gameObject;
                for (int i = 0; i < childNum; i++)
                {
                    GameObject go = NGUITools.AddChild(grid.gameObject, originalGo);
                    go.transform.localScale = originalGo.transform.localScale;
                    // New slots are named by their index, continuing from the existing count. The
                    // fill loop below finds each slot by that name, and a slot without a matching
                    // name is skipped.
                    go.name = (i + num).ToString();
                }
            }

            for (int i = 0; i < grid.transform.childCount; i++)
            {
                var child = NGUITools.FindChild(grid.gameObject, i + string.Empty);
                if (child == null) continue;
                // Adds an ItemContainer to a slot the first time it is used. Clearing it
                // afterwards removes data left from the previous list.
                ItemContainer item = NGUITools.AddMissingComponent<ItemContainer>(child).initContainer();
                item.Clear();
                TweenPosition arrow = NGUITools.FindInChild<TweenPosition>(child, "arrow");
                if (i < eList.Count)
                {
                    PGoods good = eList[i];
                    uint goodsId = good.goodsId;
                    uint id = good.id;
                    item.setTipsActive(false);
                    item.setGoods(goodsId, id, true);
                    item.SetBind(good.bind);
                    // Reads equip[0] only when the PGoods has a non-empty equip array; the gem
                    // entries built from bare ids in GetGemListFromBody set no equip.
                    if (good.equip != null && good.equip.Any())
                    {
                        item.SetElement(good.equip[0].elemType);
                    }
                    item.updateGoodsSprite(true);
                    item.setGemEffect(goodsId);
                    if (showArrowRule != null && showArrowRule(good))
                    {
                        arrow.gameObject.SetActive(true);
                    }
                    else
                    {
                        arrow.gameObject.SetActive(false);
                    }
                    if (clickShowTips)
                    {
                        // The closure captures this iteration's good and item, so each slot
                        // reports its own goods even after later slots are filled.
                        item.onClick = delegate (GameObject o)
                        {
                            if (curState == SimpleBagState.BAG_BODY_GEM)
                            {
                                if (oldItem != null)
                                {
                                    oldItem.SetHighLightState(false);
                                }
                                ItemContainer itemDragEffect = o.GetComponent<ItemContainer>();
                                itemDragEffect.SetHighLightState(true);
                                oldItem = itemDragEffect;
                            }
                            EquiptTipsState state = EquiptTipsState.NoBtns;
                            // BtnName is set from LanguageManager in Init. If it is emptied, the
                            // tips open with no buttons and no selection can be made from them.
                            if (!string.IsNullOrEmpty(BtnName))
                            {
                                state = EquiptTipsState.FuncBtns;
                                // The function button closes the tips and then records CurPos
                                // before passing the goods to the caller, so the caller sees the
                                // updated CurPos.
                                Singleton<EquiptTipsView>.Instance.AddFuncBtns(BtnName, delegate (GameObject ojj)
                                {
                                    Singleton<EquiptTipsView>.Instance.CloseView();
                                    if (selectItemCallback != null)
                                    {
                                        SetCurPos();
                                        selectItemCallback(good);
                                    }
                                });
                            }
                            Singleton<EquiptTipsView>.Instance.OpenViewByVo(item.GoodsInfo,
                            state, PopupRule.A_AutoRule,
                            o, 0, false, null);
                        };
                    }
                    else
                    {
                        item.onClick = delegate (GameObject o)
                        {
                            if (curState == SimpleBagState.BAG_BODY_GEM)
                            {
                                if (oldItem != null)
                                {
                                    oldItem.SetHighLightState(false);
                                }
                                ItemContainer itemDragEffect = o.GetComponent<ItemContainer>();
                                itemDragEffect.SetHighLightState(true);
                                oldItem = itemDragEffect;
                            }
                            Singleton<EquiptTipsView>.Instance.CloseView();
                            if (selectItemCallback != null)
                            {
                                SetCurPos();
                                selectItemCallback(good);
                            }
                        };
                    }
                    // The default selection works by invoking the slot's own click handler, so it
                    // follows the same tips-or-callback path as a real click.
                    if (defaultSelectGoodsId == good.goodsId)
                    {
                        item.onClick(item.gameObject);
                    }
                    else if (defaultSelectGoodsId == 0)
                    {
                        item.onClick(item.gameObject);
                        defaultSelectGoodsId = -1;
                    }
                }
                else
                {
                    // Slots past the end of the list lose their click handler and arrow, so a
                    // stale handler cannot report goods from an earlier list.
                    item.Clear();
                    item.onClick = null;
                    arrow.gameObject.SetActive(false);
                }
            }
            grid.Reposition();
        }

        /// <summary>
        /// The source is found by rebuilding each filtered list from its model and checking it in
        /// order: body, bag, constellation, body gems, then dragon. Only the first match receives
        /// the goods, and only the visible tab is redrawn.
        /// </summary>
        public void AddItem(PGoods goods)
        {
            if (GetItemListFromBody().Contains(goods))
            {
                equipList.Add(goods);
                if (onbody.value)
                {
                    UpdateEquipList(equipList);
                }
            }
            else if (GetItemListFromBag().Contains(goods))
            {
                bagEquipList.Add(goods);
                if (onbag.value)
                {
                    UpdateEquipList(bagEquipList);
                }
            }
            else if (GetItemListFromConstellation().Contains(goods))
            {
                constellationEquipList.Add(goods);
                if (ConstellationBtn.value)
                {
                    UpdateEquipList(constellationEquipList);
                }
            }
            else if (GetGemListFromBody().Contains(goods))
            {
                equipGemList.Add(goods);
                if (onbody.value)
                {
                    UpdateEquipList(equipGemList);
                }
            }
            else if (GetItemListFromDragon().Contains(goods))
            {
                dragonEquipList.Add(goods);
                if (ondragon.value)
                {
                    UpdateEquipList(dragonEquipList);
                }
            }
            // The Contains checks above call the builders that add to PurpleEquipCountDic. The
            // tally is therefore cleared and rebuilt from the body, bag and dragon sources, which
            // are the only ones that count.
            PurpleEquipCountDic.Clear();
            GetItemListFromBody();
            GetItemListFromBag();
            GetItemListFromDragon();
        }

        /// <summary>
        /// Searches only the cached bag list and returns the first entry with that goodsId. It
        /// returns null when nothing matches or the bag list has not been loaded.
        /// </summary>
        public PGoods GetItem(uint id)
        {
            if (bagEquipList != null)
            {
                List<PGoods> goods = bagEquipList.Where(i => i.goodsId == id).ToList();
                if (goods.Count > 0)
                {
                    return goods[0];
                }
                return null;
            }
            return null;
        }

        /// <summary>
        /// Removes the goods from the first cached list that contains it. With isReborn, removing
        /// from body clears the constellation list, and removing from constellation clears the body
        /// list. A redraw happens only if the affected tab is showing.
        /// </summary>
        public void RemoveItem(PGoods goods, bool isReborn = false)
        {
            if (equipList.Contains(goods))
            {
                equipList.Remove(goods);
                if (isReborn)
                {
                    //重生的话，isReborn为true，此时需要清空星座列表
                    constellationEquipList.Clear();
                }
                if (onbody.value)
                {
                    UpdateEquipList(equipList);
                }
            }
            else if (bagEquipList.Contains(goods))
            {
                bagEquipList.Remove(goods);
                if (onbag.value)
                {
                    UpdateEquipList(bagEquipList);
                }
            }
            else if (constellationEquipList.Contains(goods))
            {
                constellationEquipList.Remove(goods);
                if (isReborn)
                {
                    //重生的话，isReborn为true，此时需要清空装备列表
                    equipList.Clear();
                }
                if (ConstellationBtn.value)
                {
                    UpdateEquipList(constellationEquipList);
                }
            }
            else if (equipGemList.Contains(goods))
            {
                equipGemList.Remove(goods);
                if (onbody.value)
                {
                    UpdateEquipList(equipGemList);
                }
            }
            else if (dragonEquipList.Contains(goods))
            {
                dragonEquipList.Remove(goods);
                if (ondragon.value)
                {
                    UpdateEquipList(dragonEquipList);
                }
            }
        }

        /// <summary>
        /// Same removal as RemoveItem, but the body and constellation lists always clear each
        /// other. The tab named by curType is then redrawn even if it was not the list that
        /// changed.
        /// </summary>
        public void UpdateCurItem(PGoods goods)
        {
            if (equipList.Contains(goods))
            {
                equipList.Remove(goods);
                constellationEquipList.Clear();
            }
            else if (bagEquipList.Contains(goods))
            {
                bagEquipList.Remove(goods);
            }
            else if (constellationEquipList.Contains(goods))
            {
                constellationEquipList.Remove(goods);
                equipList.Clear();
            }
            else if (equipGemList.Contains(goods))
            {
                equipGemList.Remove(goods);
            }
            else if (dragonEquipList.Contains(goods))
            {
                dragonEquipList.Remove(goods);
            }

            if (curType == ShowType.Body)
            {
                // The body tab goes through GetListByType so that BAG_BODY_GEM redraws the gem
                // list instead of equipList.
                UpdateEquipList(GetListByType(curType));
            }
            else if (curType == ShowType.Bag)
            {
                UpdateEquipList(bagEquipList);
            }
            else if (curType == ShowType.Constellation)
            {
                UpdateEquipList(constellationEquipList);
            }
            else if (curType == ShowType.Dragon)
            {
                UpdateEquipList(dragonEquipList);
            }
        }

        /// <summary>
        /// All five lists and PurpleEquipCountDic are rebuilt from the models on each call, so any
        /// edits made by AddItem or RemoveItem are discarded.
        /// </summary>
        public void ReLoad(bool isLoadData = false)
        {
            if (!gameObject) return;
            PurpleEquipCountDic.Clear();
            equipList = GetItemListFromBody();
            bagEquipList = GetItemListFromBag();
            constellationEquipList = GetItemListFromConstellation();
            equipGemList = GetGemListFromBody();
            dragonEquipList = GetItemListFromDragon();

            if (isLoadData)
            {
                return;
            }
            // The visible tab is found by checking toggles in a fixed order: bag, body, dragon,
            // then constellation. The first one that is on is drawn.
            if (onbag.value)
            {
                UpdateEquipList(bagEquipList);
            }
            else if (onbody.value)
            {
                if (curState == SimpleBagState.BAG_BODY_GEM)
                {
                    UpdateEquipList(equipGemList);
                }
                else
                {
                    UpdateEquipList(equipList);
                }
            }
            else if (ondragon.value)
            {
                UpdateEquipList(dragonEquipList);
            }
            else if (ConstellationBtn.value)
            {
                UpdateEquipList(constellationEquipList);
            }
        }

        #region 虚拟装备

        /// <summary>
        /// 一键合成将两步合一步
        /// </summary>
        bool MyShowRule(PGoods goods)
        {
            // Only equips are considered, and only those whose SysEquipVo has a non-zero target.
            if (!global::com.game.consts.GoodsConst.IsEquip(goods.goodsId)) return false;
            SysEquipVo temp = BaseDataMgr.instance.GetDataById<SysEquipVo>(goods.goodsId);
            return temp.target != 0;
        }

        /// <summary>
        /// Recounts PurpleEquipCountDic over the role's equips, the dragon spirit equips and the
        /// bag's EquipDic using MyShowRule. The caller's showRule is not used.
        /// </summary>
        public void ReloadSimple()
        {
            PurpleEquipCountDic.Clear();
            foreach (PGoods goods in Singleton<RoleMode>.Instance.equipList)
            {
                if (!MyShowRule(goods)) continue;
                if (PurpleEquipCountDic.Keys.Contains(goods.goodsId))
                {
                    PurpleEquipCountDic[goods.goodsId]++;
                }
                else
                {
                    PurpleEquipCountDic.Add(goods.goodsId, 1);
                }
            }
            foreach (PGoods goods in Singleton<DragonSpiritMode>.Instance.DragonSpiritEquipList)
            {
                if (!MyShowRule(goods)) continue;
                if (PurpleEquipCountDic.Keys.Contains(goods.goodsId))
                {
                    PurpleEquipCountDic[goods.goodsId]++;
                }
                else
                {
                    PurpleEquipCountDic.Add(goods.goodsId, 1);
                }
            }

            foreach (PGoods goods in Singleton<GoodsMode>.Instance.EquipDic.Values)
            {
                if (!MyShowRule(goods)) continue;
                if (PurpleEquipCountDic.Keys.Contains(goods.goodsId))
                {
                    PurpleEquipCountDic[goods.goodsId]++;
                }
                else
                {
                    PurpleEquipCountDic.Add(goods.goodsId, 1);
                }
            }
        }

        private Dictionary<uint, int> ComposeDic = new Dictionary<uint, int>();

        /// <summary>
        /// Tallies matching equips from the same three sources into ComposeDic. It returns true as
        /// soon as any goodsId has at least three copies and the bag holds enough of the first
        /// spend entry.
        /// </summary>
        public bool ReComposeDic()
        {
            ComposeDic.Clear();
            foreach (PGoods goods in Singleton<RoleMode>.Instance.equipList)
            {
                if (!MyShowRule(goods)) continue;
                if (ComposeDic.Keys.Contains(goods.goodsId))
                {
                    ComposeDic[goods.goodsId]++;
                }
                else
                {
                    ComposeDic.Add(goods.goodsId, 1);
                }
            }
            foreach (PGoods goods in Singleton<DragonSpiritMode>.Instance.DragonSpiritEquipList)
            {
                if (!MyShowRule(goods)) continue;
                if (ComposeDic.Keys.Contains(goods.goodsId))
                {
                    ComposeDic[goods.goodsId]++;
                }
                else
                {
                    ComposeDic.Add(goods.goodsId, 1);
                }
            }

            foreach (PGoods goods in Singleton<GoodsMode>.Instance.EquipDic.Values)
            {
                if (!MyShowRule(goods)) continue;
                if (ComposeDic.Keys.Contains(goods.goodsId))
                {
                    ComposeDic[goods.goodsId]++;
                }
                else
                {
                    ComposeDic.Add(goods.goodsId, 1);
                }
            }
            bool isCanCompose = false;
            foreach (var item in ComposeDic)
            {
                if (item.Value >= 3)
                {
                    SysEquipVo sysVo = BaseDataMgr.instance.GetDataById<SysEquipVo>(item.Key);
                    int[][] arr = sysVo.spend;
                    // The first spend row is read as {goods id, amount}. For example, with 3
                    // copies and a first row of {A, 5}, a bag holding 4 of A fails this check and
                    // the loop moves on to the next key.
                    if (arr[0][1] <= Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)arr[0][0]))
                    {
                        isCanCompose = true;
                        break;
                    }
                }
            }
            return isCanCompose;
        }

        #endregion

        #region 此页面关心的数据
        /// <summary>
        /// Every list builder calls showRule without a null check, so OpenView must be given a
        /// filter before ReLoad runs.
        /// </summary>
        List<PGoods> GetItemListFromBody()
        {
            List<PGoods> equips = new List<PGoods>();
            foreach (PGoods goods in Singleton<RoleMode>.Instance.equipList)
            {
                if (showRule(goods))
                {
                    equips.Add(goods);
                    if (PurpleEquipCountDic.Keys.Contains(goods.goodsId))
                    {
                        PurpleEquipCountDic[goods.goodsId]++;
                    }
                    else
                    {
                        PurpleEquipCountDic.Add(goods.goodsId, 1);
                    }
                }
            }
            return equips;
        }
        List<PGoods> GetItemListFromDragon()
        {
            List<PGoods> equips = new List<PGoods>();
            foreach (PGoods goods in Singleton<DragonSpiritMode>.Instance.DragonSpiritEquipList)
            {
                if (showRule(goods))
                {
                    equips.Add(goods);

                    if (PurpleEquipCountDic.Keys.Contains(goods.goodsId))
                    {
                        PurpleEquipCountDic[goods.goodsId]++;
                    }
                    else
                    {
                        PurpleEquipCountDic.Add(goods.goodsId, 1);
                    }
                }
            }
            return equips;
        }

        /// <summary>
        /// Creates a new PGoods for each gem id in every body equip position, carrying only goodsId
        /// and a count of 1. These entries have no uid, bind or equip data and are not counted in
        /// PurpleEquipCountDic.
        /// </summary>
        List<PGoods> GetGemListFromBody()
        {
            List<PGoods> gems = new List<PGoods>();
            foreach (PEquipPos item in Singleton<RoleMode>.Instance.equipPos)
            {
                foreach (uint gemId in item.gemList)
                {
                    PGoods goods = new PGoods();
                    goods.goodsId = gemId;
                    goods.count = 1;
                    if (showRule(goods))
                    {
                        gems.Add(goods);
                    }
                }
            }
            return gems;
        }

        /// <summary>
        /// Constellation equips are filtered but not counted in PurpleEquipCountDic.
        /// </summary>
        List<PGoods> GetItemListFromConstellation()
        {
            List<PGoods> equips = new List<PGoods>();
            foreach (PGoods goods in Singleton<ConstellationMode>.Instance.equipList)
            {
                if (showRule(goods))
                {
                    equips.Add(goods);
                }
            }
            return equips;
        }

        public override void Clear()
        {
            // CurList is dropped before the base teardown so it does not keep the last shown list.
            CurList = null;
            base.Clear();
        }

        /// <summary>
        /// Setting a toggle fires its state handler, which redraws that tab.
        /// </summary>
        public void SwitchToggle(ShowType st)
        {
            switch (st)
            {
                case ShowType.Body:
                    onbody.value = true;
                    break;
                case ShowType.Bag:
                    onbag.value = true;
                    break;
                case ShowType.Constellation:
                    ConstellationBtn.value = true;
                    break;
                case ShowType.Dragon:
                    ondragon.value = true;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Stays on the current tab if it already contains the goodsId. Otherwise it opens the
        /// first tab whose list does, checking bag, body, constellation, then dragon. The gem list
        /// is searched only when it is the current tab.
        /// </summary>
        public void SwitchToggle(uint goodsId)
        {
            List<PGoods> lt = GetListByType(curType);
            if (lt.Find(i => { return i.goodsId == goodsId; }) != null)
            {
                return;
            }
            else if (bagEquipList.Find(i => { return (i.goodsId == goodsId); }) != null)
            {
                onbag.value = true;
            }
            else if (equipList.Find(i => { return (i.goodsId == goodsId); }) != null)
            {
                onbody.value = true;
            }
            else if (constellationEquipList.Find(i => { return (i.goodsId == goodsId); }) != null)
            {
                ConstellationBtn.value = true;
            }
            else if (dragonEquipList.Find(i => { return (i.goodsId == goodsId); }) != null)
            {
                ondragon.value = true;
            }

        }

        List<PGoods> GetItemListFromBag()
        {
            List<PGoods> equips = new List<PGoods>();
            foreach (PGoods goods in Singleton<GoodsMode>.Instance.AllDic.Values)
            {
                if (showRule(goods))
                {
                    equips.Add(goods);
                    if (PurpleEquipCountDic.Keys.Contains(goods.goodsId))
                    {
                        PurpleEquipCountDic[goods.goodsId]++;
                    }
                    else
                    {
                        PurpleEquipCountDic.Add(goods.goodsId, 1);
                    }
                }
            }
            // Bag entries are ordered by GoodsMode.CompareEquip. A sort passed to OpenView
            // replaces this order when the list is drawn.
            equips.Sort(new Comparison<PGoods>(Singleton<GoodsMode>.Instance.CompareEquip));
            return equips;
        }

        /// <summary>
        /// Narrows the bag, body, constellation and dragon lists in place to entries with the given
        /// goodsId. It does not redraw the grid, and the gem list is left as it is.
        /// </summary>
        public void ChangeFromGoodsId(uint goodsId)
        {
            List<PGoods>[] arr = GetAllList();
            foreach (var lst in arr)
            {
                // The loop walks backward, so removing an entry does not shift the ones still to
                // be checked.
                for (int i = lst.Count - 1; i >= 0; i--)
                {
                    PGoods item = lst[i];
                    if (item.goodsId != goodsId)
                    {
                        lst.Remove(item);
                    }
                }
            }
            scrollView.ResetPosition();
        }

        List<PGoods>[] GetAllList()
        {
            return new List<PGoods>[]
             {
                 bagEquipList,
                 equipList,
                 constellationEquipList,
                 dragonEquipList
             };
        }
        /// <summary>
        /// Body resolves to the gem list or equipList depending on curState, matching what OnBody
        /// draws.
        /// </summary>
        List<PGoods> GetListByType(ShowType type)
        {
            switch (type)
            {
                case ShowType.Bag:
                    {
                        return bagEquipList;
                    }
                case ShowType.Body:
                    {
                        if (curState == SimpleBagState.BAG_BODY_GEM)
                        {
                            return equipGemList;
                        }
                        else
                        {
                            return equipList;
                        }
                    }

                case ShowType.Constellation:
                    {
                        return constellationEquipList;
                    }
                case ShowType.Dragon:
                    {
                        return dragonEquipList;
                    }

                default:
                    {
                        return null;
                    }
            }
        }

        /// <summary>
        /// 拿到第一个Item ，给图鉴中的Update方法使用
        /// </summary>
        /// <returns></returns>
        public ItemContainer GetFirstOneItem()
        {
            // Returns the first slot's container only when the grid holds more than one child and
            // that slot holds goods (GoodsId not zero). A grid with a single slot returns null.
            if (grid.transform.childCount > 1)
            {

                GameObject onlyNode = grid.transform.GetChild(0).gameObject;
                ItemContainer itemContainer = onlyNode.GetComponent<ItemContainer>();
                if (itemContainer.GoodsId != 0)
                {
                    return itemContainer;
                }
            }
            return null;
        }
        /// <summary>
        /// Defaults to Body (0) until a tab handler runs. IsShowBody, UpdateCurItem, SwitchToggle
        /// and SetCurPos read it.
        /// </summary>
        ShowType curType;

        /// <summary>
        /// 当前表的数据列表。
        ///注意！！此列表在只在主要的刷新列表方法UpdateEquipList()内赋值！！
        /// </summary>
        List<PGoods> curList;
        public List<PGoods> CurList
        {
            get { return curList; }
            private set { curList = value; }
        }

        private SimpleBagState curState;
        /// <summary>
        /// Records the code for the tab the selection came from. The constellation tab leaves the
        /// previous value, and CurPos starts at the bag code.
        /// </summary>
        void SetCurPos()
        {
            switch (curType)
            {
                case ShowType.Body:
                    CurPos = 2;//2,  装备
                    break;
                case ShowType.Bag:
                    CurPos = 6;//6,  背包
                    break;
                case ShowType.Constellation:
                    break;
                case ShowType.Dragon:
                    CurPos = 16;//16,  龙魂
                    break;
            }
        }

        public byte CurPos = 6;
        #endregion


    }
}
