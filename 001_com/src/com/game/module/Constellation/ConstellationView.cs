/*
 * Runs the constellation equipment screen: a paged grid of base slots and buyable extra slots, a
 * list of summed attributes, and a side bag for picking items. Init finds the widgets, builds the
 * extra-slot wrappers and fills the base slots through ResetList. After opening, the bag is shown
 * with this view's filter, arrow and sort callbacks, and the extra slots are filled. Server
 * updates arrive through DataUpdate: code 1 refreshes the bag, base slots and attributes, and code
 * 2 refreshes the extra slots. curSelectItem is the slot that bag picks are equipped into;
 * OnClickItem changes it, and both refresh methods can move it to an empty slot.
 */
using Assets.Scripts.com.game.consts;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.Alchemy.SimpleBag;
using com.game.module.Constellation;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.Public.core;
using com.game.Public.Rules;
using com.game.utils;
using com.game.vo;
using Proto;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace com.game.module.Constellation
{
    /// <summary>
    /// Positions sent to the server are 1-based: base slot i is position i + 1, the page-0 extra
    /// slot named n is n + 1, and the page-1 slot named n is n + 25.
    /// </summary>
    class ConstellationView : BaseView<ConstellationView>
    {

        /// <summary>
        /// Base slots, built once in ResetList from the page-0 children named 0 to childCount - 13;
        /// index i matches equipped position i + 1.
        /// </summary>
        private ItemContainer[] itemList;

        /// <summary>
        /// Slot that BagSelectCallBack equips into; after each refresh it is highlighted again
        /// without opening tips.
        /// </summary>
        private ItemContainer curSelectItem;

        private List<UILabel> attrs;

        /// <summary>
        /// The first 12 entries come from page 0 and the rest from page 1, so entry i matches
        /// equipped position i + 13 in updateExtraList.
        /// </summary>
        private List<ExtraGrid> extraGrids;

        /// <summary>
        /// Number of extra slots on page 0 (children named 12 to 23), and also the number of page-0
        /// children that ResetList leaves out of the base slots.
        /// </summary>
        private const byte EXTRA_GRID_NUM = 12;

        private UICenterOnChild centerOnChild;

        /// <summary>
        /// Set from the name of the centered page object, so page objects must be named "0", "1"
        /// and so on.
        /// </summary>
        private byte pageCur;

        private GameObject pageSelect;

        /// <summary>
        /// Last highlighted slot, kept so that its highlight can be cleared when another slot is
        /// picked.
        /// </summary>
        private ItemContainer oldItem;

        #region 基类方法
        public override string url
        {
            get
            {
                return "UI/Constellation/ConstellationView.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// 142 is also the base of the level-limit ids in ResetList, where base slot i uses 143 +
        /// i.
        /// </summary>
        public override int panelID
        {
            get
            {
                return 142;
            }
        }

        public override bool IsShowMoney
        {
            get
            {
                return true;
            }
        }

        protected override void Init()
        {
            (FindInChild<Button>("btn_close")).onClick = delegate (UnityEngine.GameObject o)
            {
                this.CloseView();
            };

            FindInChild<UIWidgetContainer>("rule").onClick = delegate(GameObject e) {
                RulesView.instance.ShowWindow(panelID);
            };

            //属性列表
            GameObject attrTrans = FindChild("scrollView/attrs");
            attrs = new List<UILabel>();
            // Label children must be named by their index; all start hidden and ResetPropertys
            // shows only those it fills.
            for (int i = 0; i < attrTrans.transform.childCount; i++)
            {
                attrs.Add(attrTrans.transform.Find(i.ToString()).GetComponent<UILabel>());
                NGUITools.SetActive(attrs[i], false);
            }

            //额外星座
            extraGrids = new List<ExtraGrid>();
            // For i = 0 this wraps child "12" of page 0 and names it with constellation 12; i = 11
            // wraps child "23".
            for (byte i = 0; i < EXTRA_GRID_NUM; i++)
            {
                ExtraGrid grid = new ExtraGrid();
                int index = EXTRA_GRID_NUM + i;
                grid.Init(FindChild("svGrid/grid/0/" + index));
                grid.LabelName.text = ConstellationMode.Instance.GetConstellationName(index);
                extraGrids.Add(grid);
            }

            // Page-1 extra slots are named from 0 upward and take constellation names from index
            // 24 on.
            Transform extraGrid = FindInChild<Transform>("svGrid/grid/1");
            for (int i = 0; i < extraGrid.childCount; i++)
            {
                ExtraGrid grid = new ExtraGrid();
                grid.Init(extraGrid.Find(i.ToString()).gameObject);
                grid.LabelName.text = ConstellationMode.Instance.GetConstellationName(EXTRA_GRID_NUM * 2 + i);
                extraGrids.Add(grid);
            }
            
            centerOnChild = FindInChild<UICenterOnChild>("svGrid/grid");
            centerOnChild.onCenterFinish = new UICenterOnChild.OnCenterFinish(onCenterFinish);
            // This must run after extraGrids is built, because ResetList calls OnClickItem, which
            // searches extraGrids.
            ResetList();
            setPage(0);
        }

        private void setPage(byte page)
        {
            if (pageSelect != null)
            {
                NGUITools.FindChild(pageSelect, "highlight").SetActive(false);
            }
            // Highlights the indicator named by pageCur and clears the one highlighted before.
            pageSelect = FindChild("page/" + pageCur);
            NGUITools.FindChild(pageSelect, "highlight").SetActive(true);
        }

        private void onCenterFinish()
        {
            // byte.Parse throws if the centered child's name is not a number from 0 to 255.
            pageCur = byte.Parse(centerOnChild.centeredObject.name);
            setPage(pageCur);
        }
             

        protected override void HandleAfterOpenView()
        {
            // The bag is attached to this view's panel; ShowRule, ShowArrowRule and Comparison
            // decide which items it marks, which get a side arrow, and their order.
            Singleton<SimpleBagView>.Instance.OpenView(gameObject.GetComponent<UIPanel>(), SimpleBagState.BAG, BagSelectCallBack, ShowRule, showArrowRule:ShowArrowRule, sort:Comparison);
            ConstellationMode.Instance.IsShowView = true;
            updateExtraList();
        }

        private static ClickCallback cvl;
        private void updateExtraList()
        {
            // diam holds one price per extra slot offered; its length sets how many extra slots
            // are available, and the rest show as coming soon.
            SysPriceVo vo = BaseDataMgr.instance.GetDataById<SysPriceVo>(4776);
            for (int i = 0; i < extraGrids.Count; i++)
            {
                ExtraGrid grid = extraGrids[i];

                if (vo.diam.Length <= i)//未开放
                {
                    grid.Available = false;
                    continue;
                }
                // ExtraCount is how many extra slots are already bought; with ExtraCount 2, slots
                // 0 and 1 are open and slot 2 onward show a price.
                bool locked = i >= ConstellationMode.Instance.ExtraCount;
                grid.Available = true;
                grid.LabelPrice.text = vo.diam[i].ToString();
                grid.IsLock = locked;
                grid.Item.onClick = delegate(GameObject o) {
                    OnClickItem(o, true);
                };

                PCustomDataType.PGoods goods = ConstellationMode.Instance.equipList.Find(pg =>
                {
                    // For i = 0 this looks for position 13, matching BagSelectCallBack's 24 * 0 +
                    // 12 + 1 for the page-0 slot named "12".
                    return pg.pos == (i + 13);//此处传入的应该是每个grid的position position  +1
                });

                if (null != goods)
                {
                    grid.Item.setGoods(goods.goodsId, goods.id, true);
                    NGUITools.SetActive(grid.LabelName, false);
                }
                else
                {
                    grid.Item.setGoods(ItemManager.Instance.EMPTY_ICON, 0);
                    NGUITools.SetActive(grid.LabelName, true);
                }

                grid.Item.updateGoodsSprite(true);
                // If the selected slot already holds an item, the selection moves to the first
                // available, unlocked, empty extra slot; after that move the selection is empty,
                // so later slots do not take it.
                if (null != curSelectItem && curSelectItem.GoodsId != ItemManager.Instance.EMPTY_ICON
                    && grid.Item.GoodsId == ItemManager.Instance.EMPTY_ICON
                    && !grid.IsLock)
                {
                    curSelectItem = grid.Item;
                }
            }
            if (null != curSelectItem)
            {
                // Passing false refreshes the highlight and bag button text without opening tips.
                OnClickItem(curSelectItem.gameObject, false);
            }
        }

        protected override void HandleBeforeCloseView()
        {
            Singleton<SimpleBagView>.Instance.CloseView();
        }

        public override void RegisterUpdateHandler()
        {
            ConstellationMode.Instance.dataUpdated += DataUpdate;
        }

        public override void CancelUpdateHandler()
        {
            ConstellationMode.Instance.dataUpdated -= DataUpdate;
        }

        private void DataUpdate(object sender, int code)
        {
             // Code 1 reloads the bag before ResetList so both show the same items; any other code
             // than 1 or 2 is ignored.
             if (code == 1)
            {
                Singleton<SimpleBagView>.Instance.ReLoad(false);
                ResetList();
            }
            else if (code == 2)
            {
                updateExtraList();
            }
        }

        #endregion

        private void ResetList()
        {
            if (null == itemList)
            {
                GameObject goGrid = FindChild("svGrid/grid/0");
                // Page 0 holds the base slots followed by the 12 extra slots, so the extras are
                // left out of this count.
                itemList = new ItemContainer[goGrid.transform.childCount - EXTRA_GRID_NUM];
                for (int i = 0; i < itemList.Length; i++)
                {
                    itemList[i] = NGUITools.AddMissingComponent<ItemContainer>(goGrid.transform.Find(i.ToString()).gameObject).initContainer();
                    ItemContainer item = itemList[i];
                    // The level-limit row for base slot i has id 143 + i; with no row the level
                    // label shows only the suffix word.
                    SysGuideLimitVo vo = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>((uint)(142 + (i + 1)));
                    UILabel labOpen = NGUITools.FindInChild<UILabel>(item.gameObject, "open");
                    UILabel labName = NGUITools.FindInChild<UILabel>(item.gameObject, "name");
                    labName.text = ConstellationMode.Instance.GetConstellationName(i);
                    labOpen.text = (vo != null ? vo.lvl.ToString() : string.Empty) + LanguageManager.GetWord("ConstellationView_100");

                    // lIsOpen is true when there is no row or the player's level is below the
                    // required one; then the level label shows, the icon moves up 8 units and the
                    // name is hidden, otherwise the tips marker is hidden.
                    bool lIsOpen = vo == null || MeVo.instance.Level < vo.lvl;
                    NGUITools.SetActive(labOpen, lIsOpen);
                    if (lIsOpen)
                    {
                        item.spriteIcon.transform.localPosition = new Vector3(0, 8, 0);
                        NGUITools.SetActive(labName, false);
                    }
                    else
                    {
                        item.setTipsActive(false);
                    }

                }
                // Default selection for the first build, kept when no empty opened slot is found.
                curSelectItem = itemList[0];
            }

            bool select = false;
            for (int i = 0; i < itemList.Length; i++)
            {
                ItemContainer item = itemList[i];
                // Click handlers are set again on each refresh; OnClickItem reads the slot from
                // the clicked object, not from i.
                item.onClick = delegate(GameObject o) {
                    OnClickItem(o, true);
                };

                PCustomDataType.PGoods goods = ConstellationMode.Instance.equipList.Find(pg =>
                    {
                        // The predicate runs inside Find during this pass, so it reads the current
                        // i.
                        return pg.pos == (i + 1);
                    });

                if (null != goods)
                {
                    item.setGoods(goods.goodsId, goods.id, true);
                    NGUITools.FindChild(item.gameObject, "name").SetActive(false);
                }
                else if (OpenLevelLimitManager.CheckOpenState(142 + i + 1, false))
                {
                    if (!select)
                    {
                        curSelectItem = itemList[i];
                        select = true;
                    }
                    item.setGoods(ItemManager.Instance.EMPTY_ICON, 0);
                    NGUITools.FindChild(item.gameObject, "name").SetActive(true);
                }

                item.updateGoodsSprite(true);
            }

            // curSelectItem is never null here, because the first build sets it to itemList[0].
            OnClickItem(curSelectItem.gameObject, false);
            ResetPropertys();
        }

        private void ResetPropertys()
        {
            // item1 holds flat values and item2 holds percentage values for each property; the two
            // loops below fill the labels in that order, sharing one index.
            Dictionary<PropertyConst, Tuple<int, uint>> propertys = ConstellationMode.Instance.GetPropertys();

            int index = 0;
            foreach (PropertyConst property in System.Enum.GetValues(typeof(PropertyConst)))
            {
                if (!propertys.ContainsKey(property))
                {
                    continue;
                }
                string name = null;
                string value = null;

                int attrValue = propertys[property].item1;
                // Zero values are skipped, so they use no label.
                if (attrValue == 0)
                {
                    continue;
                }
                switch (property)
                {
                    case PropertyConst.att_p_min:
                    case PropertyConst.att_m_min:
                        name = PlayerConst.getPropertyNameById(property, true);
                        // The max attack is shown with the min as "min-max", e.g. 120 and 150 give
                        // "120-150". This relies on each max coming right after its min in
                        // PropertyConst.
                        if (propertys.ContainsKey(property + 1))
                        {
                            value = attrValue + "-" + propertys[property + 1].item1;
                        }
                        else
                        {
                            value = attrValue.ToString();
                        }

                        break;
                    // Max attack values are skipped here because the min case above already shows
                    // them.
                    case PropertyConst.att_p_max:
                    case PropertyConst.att_m_max:
                        continue;
                    case PropertyConst.cd_reduce_1:
                    case PropertyConst.cd_reduce_2:
                    case PropertyConst.cd_reduce_3:
                    case PropertyConst.cd_reduce_4:
                        // cd_reduce_1 to cd_reduce_4 map to skill numbers 1 to 4 of the player's
                        // job, and the skill name fills the property name's format string.
                        name = string.Format(PlayerConst.getPropertyNameById(property, false), Singleton<SkillMode>.Instance.GetSkillName(MeVo.instance.job, (byte)(property - PropertyConst.cd_reduce_1 + 1)));
                        // The value is read as milliseconds: 1500 gives "1.5" followed by the unit
                        // word.
                        float skillCD = attrValue / 1000f;
                        value = skillCD.ToString("0.0") + LanguageManager.GetWord("ConstellationView_200");
                        break;
                    case PropertyConst.hit:
                    case PropertyConst.dodge:
                    case PropertyConst.crit:
                    case PropertyConst.flex:
                    case PropertyConst.hurt_re_p:
                    case PropertyConst.hurt_re_m:
                    case PropertyConst.def_ignore:
                    case PropertyConst.fatal:
                    case PropertyConst.defFatal:
                        name = PlayerConst.getPropertyNameById(property);
                        // Integer division drops the fraction: 1234 shows as "12%".
                        value = attrValue / 100 + "%";
                        break;
                    default:
                        name = PlayerConst.getPropertyNameById(property);
                        value = attrValue.ToString();
                        break;
                }

                // When more entries exist than labels, a copy of the first label is added under
                // the same parent and kept for later refreshes.
                if (index < attrs.Count)
                {
                    attrs[index].text = setAttrTextColor(name, value);
                    NGUITools.SetActive(attrs[index], true);
                }
                else
                {
                    UILabel label = NGUITools.AddChild(attrs[0].transform.parent.gameObject, attrs[0].gameObject).GetComponent<UILabel>();
                    attrs.Add(label);
                    label.text = (setAttrTextColor(name, value));
                }
                index++;

            }

            foreach (PropertyConst property in System.Enum.GetValues(typeof(PropertyConst)))
            {
                if (!propertys.ContainsKey(property))
                {
                    continue;
                }
                string name = null;
                string value = null;

                // The second pass shows only the percentage part, again divided by 100 with
                // integer division.
                uint attrValue = propertys[property].item2;
                if (attrValue == 0)
                {
                    continue;
                }
                name = PlayerConst.getPropertyNameById(property, false);
                value = attrValue / 100 + "%";

                if (index < attrs.Count)
                {
                    attrs[index].text = setAttrTextColor(name, value);
                    NGUITools.SetActive(attrs[index], true);
                }
                else
                {
                    UILabel label = NGUITools.AddChild(attrs[0].transform.parent.gameObject, attrs[0].gameObject).GetComponent<UILabel>();
                    attrs.Add(label);
                    label.text = (setAttrTextColor(name, value));
                }
                index++;
            }

            // Labels left over from an earlier, longer list are hidden.
            for (; index < attrs.Count; index++)
            {
                NGUITools.SetActive(attrs[index], false);
            }
        }

        public string setAttrTextColor(string attrName, string attrValue)
        {
            // Joins the name, a full-width colon and the value through ColorUtils, with empty
            // strings for the last two arguments.
            return ColorUtils.SetTextColor(attrName + "：", attrValue, string.Empty, string.Empty);
        }

        private void OnClickItem(GameObject go, bool showTipe)
        {
            ItemContainer item = go.GetComponent<ItemContainer>();
            if (null != item)
            {
                // Extra slots are matched by their root object, so a click on a base slot finds no
                // ExtraGrid and skips the checks below.
                ExtraGrid eg = extraGrids.Find(o => { return o.Go == go; });
                if (null != eg)
                {
                    if (!eg.Available)
                    {
                        return;
                    }

                    // Clicking any locked slot offers the next purchase, priced at
                    // diam[ExtraCount], or 0 when ExtraCount is past the table; the slot is not
                    // selected.
                    if (eg.IsLock)
                    {
                        SysPriceVo vo = BaseDataMgr.instance.GetDataById<SysPriceVo>(4776);
                        byte count = ConstellationMode.Instance.ExtraCount;
                        uint cost = vo.diam.Length > count ? vo.diam[count] : 0;
                        ConfirmMgr.Instance.ShowCommonAlert(string.Format(LanguageManager.GetWord("ConstellationView_600"), cost), "OK_CANCEL", () =>
                        {
                            // Sent only when the player confirms; the slot list itself is
                            // refreshed later through DataUpdate.
                            MemoryStream mStream = Module_5.write_5_16(9, 1);
                            AppNet.gameNet.send(mStream);
                        });
                        return;
                    }
                }

                // Slots showing the lock icon cannot be selected.
                if (item.GoodsId != ItemManager.Instance.LOCK_ICON)
                {
                    if (null != oldItem)
                    {
                        oldItem.SetHighLightState(false);
                    }
                    item.SetHighLightState(true);
                    oldItem = item;
                    curSelectItem = item;

                    // The bag button reads word 300 for an empty slot and word 400 for a filled
                    // one, and tips open only on a user click.
                    if (item.GoodsId == ItemManager.Instance.EMPTY_ICON)
                    {
                        Singleton<SimpleBagView>.Instance.BtnName = LanguageManager.GetWord("ConstellationView_300");
                    }
                    else
                    {
                        Singleton<SimpleBagView>.Instance.BtnName = LanguageManager.GetWord("ConstellationView_400");
                        if (showTipe)
                        {
                            OnItemTips(item);
                        }
                    }
                }
            }
        }

        //BAG界面显示装备的规则  （高亮星座装备）
        public bool ShowRule(PCustomDataType.PGoods good)
        {
            if (!GoodsConst.IsEquip(good.goodsId))
            {
                return false;
            }
            SysEquipVo equip = BaseDataMgr.instance.GetDataById<SysEquipVo>(good.goodsId);
            // Items with goods_price below 16 are not marked.
            if (equip.goods_price < 16)
            {//非神圣品质的
                return false;
            }
            // Items that can be identified but are not yet identified are not marked.
            if ((IdentifyPGoods.CanIdentify(good) && !IdentifyPGoods.IsIdentify(good)))// 未鉴定的
            {
                return false;
            }
            if (equip.job != MeVo.instance.job || equip.type != 1)
            {//非当前职业 或者非首饰
                return false;
            }

            return true;
        }

        //BAG中弹出 侧边栏
        private bool ShowArrowRule(PCustomDataType.PGoods good)
        {
            // An arrow is shown only while fewer items are equipped than slots are open and the
            // bag holds at least one constellation item, and never for an item id already
            // equipped.
            if (ConstellationMode.Instance.equipList.Count < ConstellationMode.Instance.getConstellationOpenCount() && ConstellationMode.Instance.GetConstellationCountInBag() > 0)
            {
                foreach (PCustomDataType.PGoods t in ConstellationMode.Instance.equipList)
                {
                    if (good.goodsId == t.goodsId)
                    {
                        return false;// 装备中和bag中重复的装备不提示
                    }
                }
                return true;
            }
            return false;
        }

        //Bag 排序规则
        private int Comparison(PCustomDataType.PGoods x, PCustomDataType.PGoods y)
        {
            // y is compared with x, so items with the higher fight point come first.
            return GoodsConst.CalcEquipFightPoint(y, null).CompareTo(GoodsConst.CalcEquipFightPoint(x, null));
        }

        /// <summary>
        /// 放入BAG选择装备返回
        /// </summary>
        private void BagSelectCallBack(PCustomDataType.PGoods pGoods)
        {
            // Does nothing when no slot is selected; SetGoods gets 1 here and 2 for the take-off
            // in OnItemTips, with the position built the same way.
            if (null != curSelectItem)
            {
                // The target position is the slot's page * 24 + slot name + 1. For example, slot "5" on page
                // 0 gives 6, and slot "3" on page 1 gives 28. This relies on slot object names
                // being their index within the page.
                ConstellationControl.Instance.SetGoods(1, pGoods.id, (byte)(24 * byte.Parse(curSelectItem.transform.parent.name) + byte.Parse(curSelectItem.name) + 1));
            }
        }

        private void OnItemTips(ItemContainer item)
        {
            // Slots with no item info open no tips.
            if (item.GoodsInfo == null)
            { 
                return;
            }
            // The take-off button is added before OpenViewByVo opens the tips in the FuncBtns
            // state; clicking it closes the tips before sending the request.
            Singleton<EquiptTipsView>.Instance.AddFuncBtns(LanguageManager.GetWord("ConstellationView_500"), ojj =>
            {
                Singleton<EquiptTipsView>.Instance.CloseView();
                // The take-off uses the slot's page * 24 + slot name + 1. For an extra slot named
                // "14" on page 0 this gives 15.
                ConstellationControl.Instance.SetGoods(2, item.GoodsInfo.id, (byte)(24 * byte.Parse(item.transform.parent.name) + byte.Parse(item.name) + 1));
            });
            Singleton<EquiptTipsView>.Instance.OpenViewByVo(item.GoodsInfo, EquiptTipsState.FuncBtns
                , Com.Game.Module.Tips.PopupRule.A_AutoRule, item.gameObject);
        }
    }

    /// <summary>
    /// Wraps one extra-slot object with its lock, currency, price and name widgets; Init must run
    /// before IsLock or Available is set, because both setters use these widgets.
    /// </summary>
    class ExtraGrid
    {
        public GameObject Go;

        public UISprite SpLock;

        public UISprite SpCurrency;

        public UILabel LabelPrice;

        public UILabel LabelName;

        public ItemContainer Item;

        private bool isLock = false;
        /// <summary>
        /// Locking shows the lock, currency and price together, and unlocking hides all three.
        /// </summary>
        public bool IsLock{
            get
            {
                return isLock;
            }            
            set
            {
                isLock = value;
                NGUITools.SetActive(SpLock, isLock);
                NGUITools.SetActive(SpCurrency, isLock);
                NGUITools.SetActive(LabelPrice, isLock);
            }
        }

        private bool available;
        /// <summary>
        /// Setting false shows the word 700 name, clears the price and hides the currency; setting
        /// true only stores the flag.
        /// </summary>
        public bool Available {
            get
            {
                return available;
            }
            set
            {
                available = value;
                if (!available)
                {
                    LabelName.text = LanguageManager.GetWord("ConstellationView_700");//即将开启
                    LabelPrice.text = string.Empty;
                    NGUITools.SetActive(SpCurrency, false);
                }
            }
        }

        /// <summary>
        /// Adds an ItemContainer if the object has none and hides its tips marker.
        /// </summary>
        internal void Init(GameObject go)
        {
            Go = go;
            SpLock = NGUITools.FindInChild<UISprite>(go, "lock");
            SpCurrency = NGUITools.FindInChild<UISprite>(go, "currency");
            LabelName = NGUITools.FindInChild<UILabel>(go, "name");
            LabelPrice = NGUITools.FindInChild<UILabel>(go, "price");
            Item = NGUITools.AddMissingComponent<ItemContainer>(Go).initContainer();
            Item.setTipsActive(false);
        }
    }
}
