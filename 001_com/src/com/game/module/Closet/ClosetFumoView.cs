/*
 * A panel for enchanting one wardrobe item. It shows the item's enchant attributes, each with a
 * lock toggle, a grid of the enchant fragments in the bag, and a slider of fragments picked
 * against fragments needed. The number of locked attributes sets how many fragments are needed.
 * The diamond toggle switches the cost to a price-table amount and blocks fragment picking. Picks
 * live in costGoodsDic, which SelectItem, the per-row decrement button and ShowSlider keep in
 * step. The enchant button checks the picks and locks, then sends fashionId, the lock positions
 * and the picks; the wardrobe and goods update events rebuild the grid and re-apply earlier picks,
 * capped at the new bag counts.
 */
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.Public.Message;
using com.game.utils;
using Com.Game.Module.Role;
using PCustomDataType;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Com.Game.Module.Closet
{
    public class ClosetFumoView : BaseView<ClosetFumoView>
    {
        /// <summary>
        /// Wardrobe item being enchanted; OpenView(uint) sets it, ShowClosetInfo reads it and the
        /// enchant request sends it.
        /// </summary>
        private uint fashionId;
        private UILabel txtFightPoint;

        private UIScrollView scrollView;
        private UIGrid grid;
        private GameObject gridItemTemplate;

        /// <summary>
        /// The four attribute rows found as "fumo/1" to "fumo/4"; row index i corresponds to lock
        /// position i + 1 in GetLockPosList.
        /// </summary>
        private GameObject[] fumoAttrGo;

        private UILabel txtDesc;
        private UILabel txtSliderCount;
        private Button btnFumo;
        private UISlider slider;
        private UISprite icon;
        private UIToggle togDiam;
        private UILabel labelCost;

        /// <summary>
        /// Goods id to the count picked from that fragment; its values sum to GetCostCount. The
        /// update handler replaces it with a new instance rather than clearing it, so the old picks
        /// can be replayed.
        /// </summary>
        private Dictionary<uint, uint> costGoodsDic=new Dictionary<uint,uint>();
        /// <summary>
        /// Recomputed by every ShowGrid: true when at least one fragment type has a bag count above
        /// zero.
        /// </summary>
        private bool havDebris;
        /// <summary>
        /// When nonzero, SelectItem uses this count instead of computing one; setGridItem sets it
        /// while restoring cached picks and clickSelectItem zeroes it.
        /// </summary>
        private uint selectItemCount;

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }

        public override ViewType viewType
        {
            get
            {
                return ViewType.CityView;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return false;
            }
        }

        public override int panelID
        {
            get
            {
                return 135;
            }
        }

        protected override void Init()
        {
            scrollView = this.FindInChild<UIScrollView>("ScrollView");
            grid = this.FindInChild<UIGrid>("ScrollView/Grid");
            // The child named "1" is the prototype that setGridItem clones when the grid needs
            // more rows than it has.
            gridItemTemplate = grid.transform.Find("1").gameObject;

            txtFightPoint = this.FindInChild<UILabel>("fightPoint");
            labelCost = this.FindInChild<UILabel>("bottom/cost");
            labelCost.text = 10000u.ToString();
            icon = this.FindInChild<UISprite>("bottom/cost/item/icon");
            togDiam = this.FindInChild<UIToggle>("bottom/togDiam");
            togDiam.optionCanBeNone = true;
            togDiam.onStateChange = onTogDiam;
            txtDesc = this.FindInChild<UILabel>("bottom/desc");
            btnFumo = this.FindInChild<Button>("bottom/btn_fumo");
            slider = this.FindInChild<UISlider>("bottom/slider");
            txtSliderCount = this.FindInChild<UILabel>("bottom/slider/label");

            // The checks run in order: no fragments at all in fragment mode opens the get-goods
            // guide, picks below the requirement show a message, and all four locks are refused.
            // Only then is the request sent.
            btnFumo.onClick = delegate(GameObject e)
            {
                List<PKeyValue> useDebris=new List<PKeyValue>();
                // In diamond mode the fragment list stays empty, so no picks are sent.
                if (!togDiam.value)
                {
                    foreach (var kv in costGoodsDic)
                    {
                        useDebris.Add(new PKeyValue { key = kv.Key, val = kv.Value });
                    }
                }

                if (!havDebris&&!togDiam.value)
                {
                    Singleton<Assets.Scripts.com.game.module.Role.Goods.GoodsGuideToGetView>.Instance.OpenTheView(100086u);
                    return;
                }

                if (!togDiam.value)
                {
                    // A slider value below 1 means the picked count is still under
                    // GetFumoNeedItemCount.
                    if (useDebris.Count <= 0 || slider.value < 1)
                    {
                        MessageManager.Show(LanguageManager.GetWord("ClosetFumoView_100"), MessageManager.ShowType.NORMAL);
                        return;
                    }
                }

                List<byte> list = GetLockPosList();
                // Four locked positions means every attribute is locked, and the request is not
                // sent.
                if (list.Count >= 4)
                {
                    MessageManager.Show(LanguageManager.GetWord("ClosetFumoView_200"), MessageManager.ShowType.NORMAL);
                    return;
                }

                Singleton<ClosetControl>.Instance.request6(fashionId,list,useDebris);
            };
            fumoAttrGo = new GameObject[4];
            for (int i = 0; i < fumoAttrGo.Length; i++)
            {
                fumoAttrGo[i] = FindChild("fumo/" + (i + 1));
                GameObject go = fumoAttrGo[i];
                // Changing a lock changes the fragment requirement, so the old picks are dropped
                // and the slider and grid redrawn. In diamond mode the cost becomes need times the
                // first diam price, for example two locks give 3 times that price.
                NGUITools.FindInChild<UIToggle>(go, "lock").onStateChange = delegate(bool b)
                {
                    NGUITools.FindChild(go, "lock/lock").SetActive(b);
                    NGUITools.FindChild(go, "lock/unlock").SetActive(!b);
                    if (togDiam.value)
                    {
                        SysPriceVo priceVo = BaseDataMgr.instance.GetDataById<SysPriceVo>(4774u);
                        labelCost.text = (GetFumoNeedItemCount() * priceVo.diam[0]).ToString();
                    }
                    costGoodsDic.Clear();
                    ShowSlider();
                    ShowGrid();
                    // If this check turned on the fourth lock, the toggle that fired
                    // (UIToggle.current) is switched back off after the message.
                    if (b && GetLockPosList().Count >= 4)
                    {
                        MessageManager.Show(LanguageManager.GetWord("ClosetFumoView_300"), MessageManager.ShowType.NORMAL);
                        UIToggle.current.value = false;
                    }
                };
            }
        }

         
        /// <summary>
        /// Swaps the currency icon and the cost text. Turning diamonds on also drops all fragment
        /// picks, and ShowSlider then shows the bar as full because diamond mode counts as
        /// complete.
        /// </summary>
        private void onTogDiam(bool state)
        {
            SysPriceVo priceVo = BaseDataMgr.instance.GetDataById<SysPriceVo>(4774u);
            icon.spriteName = state ? "icon_ls_1" : "icon_yb_1";
            labelCost.text = state ? (GetFumoNeedItemCount() * priceVo.diam[0]).ToString() : 10000u.ToString();
            if (state)
            {
                costGoodsDic.Clear();
                ShowGrid();
            }
            ShowSlider();
        }

        protected override void HandleAfterOpenView()
        {
            // Each open starts with no picks and, through resetLock, all lock toggles off.
            costGoodsDic.Clear();
            ShowClosetInfo(true);
            ShowGrid();
            ShowSlider();
        }

        protected override void HandleBeforeCloseView()
        {

        }

        public override void RegisterUpdateHandler()
        {
            Singleton<ClosetMode>.Instance.dataUpdated += ModeUpdate;
            Singleton<GoodsMode>.Instance.dataUpdated += ModeUpdate;
        }
        public override void CancelUpdateHandler()
        {
            Singleton<ClosetMode>.Instance.dataUpdated -= ModeUpdate;
            Singleton<GoodsMode>.Instance.dataUpdated -= ModeUpdate;
        }

        void ModeUpdate(object sender, int code)
        {
            if (sender == Singleton<ClosetMode>.Instance)
            {
                if (code == Singleton<ClosetMode>.Instance.UPDATE_6)
                {//附魔更新
                    var x = costGoodsDic;
                    // The slider is zeroed before the grid replays the old picks, because
                    // SelectItem ignores selections while the slider is full. ShowGrid(false, x)
                    // keeps the scroll position.
                    slider.value = 0;
                    costGoodsDic = new Dictionary<uint,uint>();
                    ShowClosetInfo();
                    ShowGrid(false,x);
                    ShowSlider();
                }
            }
            else if (sender == Singleton<GoodsMode>.Instance && code == Singleton<GoodsMode>.Instance.UPDATE_GOODS)
            {//碎片更新
                if (IsOpened)
                {
                    // As on an enchant update, the picks are re-selected, capped to the new bag.
                    var x = costGoodsDic;
                    // Zeroed for the same reason, so SelectItem does not skip the replay while the
                    // slider reads full.
                    slider.value = 0;
                    costGoodsDic = new Dictionary<uint,uint>();
                    ShowGrid(true,x);
                    ShowSlider();
                }
            }
        }

        private void ShowClosetInfo(bool resetLock=false)
        {
            // This local copy shadows the field of the same name.
            uint fashionId = this.fashionId;
            PWardrobe data = Singleton<ClosetMode>.Instance.getMyWardrobe(fashionId);
            txtFightPoint.text = LanguageManager.GetWord("ClosetInfuseView_100") + Singleton<ClosetMode>.Instance.GetFightPoint(data);
            showFumoAttr(data, resetLock);
        }

        private void showFumoAttr(PWardrobe data, bool resetLock=false)
        {
            UILabel lbl;
            UIToggle toggle;
            for (int i = 0; i < fumoAttrGo.Length; i++)
            {
                if (fumoAttrGo[i] == null)
                    fumoAttrGo[i] = FindChild("fumo/" + (i + 1));
                lbl = NGUITools.FindInChild<UILabel>(fumoAttrGo[i], "txt");
                toggle = NGUITools.FindInChild<UIToggle>(fumoAttrGo[i], "lock");
                // Rows past the item's attribute count show placeholder text and hide their lock.
                // Locks are offered only once the item has at least four attributes.
                if (data != null && i < data.enchantAttr.Count)
                {
                    lbl.text = Singleton<ClosetMode>.Instance.GetFumoAttrDesc(data.enchantAttr[i]);
                    toggle.SetActive(data.enchantAttr.Count >= 4);
                }
                else
                {
                    lbl.text = string.Format("[ba926e]{0}[-]", LanguageManager.GetWord("ClosetFumoView_500"));
                    toggle.SetActive(false);
                }
                if (resetLock) toggle.value = false;
            }
        }

        /// <summary>
        /// Hides every row, then shows one row for each fragment type the player owns. The row
        /// index is the fragment's index in SysFumoDebrisList, so rows for unowned types stay
        /// hidden between the shown ones.
        /// </summary>
        private void ShowGrid(bool resetScrollView=true,Dictionary<uint,uint> cacheCostGoods=null)
        {
            if (grid == null)
                return;

            var sysList = Singleton<ClosetMode>.Instance.SysFumoDebrisList;
            int i = 0;
            for (i = 0; i < grid.transform.childCount; i++)
            {
                (grid.transform.GetChild(i)).gameObject.SetActive(false);
            }
            havDebris = false;
            for (i = 0; i < sysList.Count; i++)
            {
                int have = Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)sysList[i].id);
                if (have>0)
                {
                    setGridItem(i,sysList[i],cacheCostGoods);
                    havDebris = true;
                }
            }
            grid.Reposition();
            if (resetScrollView)
                scrollView.ResetPosition();
        }

        private void setGridItem(int index, SysItemVo sysData, Dictionary<uint, uint> cacheCostGoods = null)
        {
            GameObject go;
            // Reuses the existing row at this index, or clones the template once the index passes
            // the current child count.
            if (index < grid.transform.childCount)
            {
                go = grid.transform.GetChild(index).gameObject;
            }
            else
            {
                go = NGUITools.AddChild(grid.gameObject, gridItemTemplate);
            }
            go.SetActive(true);
            // SelectItem parses the goods id back out of this name, so the name must stay numeric.
            go.name = sysData.id.ToString();
            //set item
            UILabel labelName = NGUITools.FindInChild<UILabel>(go, "name");
            labelName.text = ColorUtils.GetEquipColor(sysData.type, sysData.name);
            ItemContainer ic = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(go, "item")).initContainer();
            ic.setTipsActive(false);
            ic.setGoods((uint)sysData.id,0,true);
            ic.updateGoodsSprite();
            ic.GetComponent<BoxCollider>().enabled = false;
            ic.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
            int ownCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)sysData.id);
            if (ownCount <= 0)
            {
                UISprite spr= NGUITools.FindInChild<UISprite>(go,"item/icon");
                spr.IsGray = true;
                go.GetComponent<Button>().onClick = null;
                ic.labelNumber.text = string.Empty;
            }
            else
            {
                go.GetComponent<Button>().onClick = clickSelectItem;
                ic.labelNumber.text = ownCount.ToString();
            }
            // The decrement button stays hidden until SelectItem shows it for a picked fragment.
            NGUITools.FindChild(go, "btn_d").SetActive(false);
            //cache
            if (ownCount>0&&cacheCostGoods != null && cacheCostGoods.ContainsKey((uint)sysData.id))
            {
                uint costCount = cacheCostGoods[(uint)sysData.id];
                selectItemCount = costCount>ownCount?(uint)ownCount:costCount;
                SelectItem(go);
            }
        }

        /// <summary>
        /// A fresh click must not reuse a count left over from a cached restore, so the override is
        /// cleared first.
        /// </summary>
        private void clickSelectItem(GameObject go)
        {
            selectItemCount = 0;
            SelectItem(go);
        }

        private void SelectItem(GameObject go)
        {
            if (togDiam.value)
            {
                MessageManager.Show(LanguageManager.GetWord("ClosetFumoView_800"), MessageManager.ShowType.NORMAL);
                return;
            }
            // A full slider, which diamond mode also gives, means nothing more may be picked.
            if (slider.value >= 1)
            {
                return;
            }
            ItemContainer ic = NGUITools.FindInChild<ItemContainer>(go, "item");
            uint goodsId = uint.Parse(go.name);
            uint ownCount = (uint)Singleton<GoodsMode>.Instance.getGoodsCountInBag(goodsId);//拥有碎片数量
            // Subtracts this fragment's own pick from the total, so a repeat click replaces that
            // pick instead of adding to it.
            uint costItemCount = GetCostCount() - (costGoodsDic.ContainsKey(goodsId) ? costGoodsDic[goodsId] : 0u);//其他碎片已选择数量
            uint fumoNeedCount = GetFumoNeedItemCount();//附魔需要碎片数量
            // Take everything the player owns, or only what is still missing when that is less.
            // For example, with 3 needed, 1 already chosen of other fragments and 5 owned, this
            // picks 2. This fragment's own earlier pick is replaced, not counted. A nonzero
            // selectItemCount from a cached restore overrides this.
            uint selectCnt = costItemCount + ownCount <= fumoNeedCount ? ownCount : (fumoNeedCount - costItemCount);
            if (selectItemCount > 0)
            {
                selectCnt = selectItemCount;
            }
            costItemCount += selectCnt;

            if (!costGoodsDic.ContainsKey(goodsId))
            {
                costGoodsDic.Add(goodsId, selectCnt);
            }
            else
            {
                costGoodsDic[goodsId] = selectCnt;
            }

            // The label reads picked over owned, such as "2/5".
            ic.labelNumber.text = string.Format("{0}/{1}",selectCnt,ownCount);
            ShowSlider();
            //btnClose
            Button btn_d = NGUITools.FindInChild<Button>(go, "btn_d");
            btn_d.SetActive(true);
            // Each tap removes one from this pick. At zero the entry is removed, the label goes
            // back to the owned count, the button hides and a click picks afresh.
            btn_d.onClick = delegate(GameObject g)
            {
                costGoodsDic[goodsId]--;
                if (costGoodsDic[goodsId] > 0)
                {
                    ic.labelNumber.text = string.Format("{0}/{1}", costGoodsDic[goodsId], ownCount);
                }
                else
                {
                    costGoodsDic.Remove(goodsId);
                    ic.labelNumber.text = ownCount.ToString();
                    btn_d.SetActive(false);
                    go.GetComponent<Button>().onClick = clickSelectItem;
                }
                ShowSlider();
            };
        }

        /// <summary>
        /// Shows picked against needed as a fraction, for example 2 of 3 gives 0.667 and "2/3". The
        /// need is never below 1, so the division is always defined.
        /// </summary>
        private void ShowSlider()
        {
            uint currentCount = GetCostCount();
            uint targetCount = GetFumoNeedItemCount();
            if (togDiam.value)
            {
                currentCount = targetCount;
            }
            slider.value = currentCount / (targetCount * 1f);
            txtSliderCount.text = string.Format("{0}/{1}",currentCount,targetCount);
        }

        /// <summary>
        /// Sums all picked counts in costGoodsDic.
        /// </summary>
        private uint GetCostCount()
        {
            uint count = 0;
            foreach (uint cnt in costGoodsDic.Values)
            {
                count += cnt;
            }
            return count;
        }

        /// <summary>
        /// Maps the number of locks to the fragments needed: 0 locks need 1, 1 needs 2, 2 need 3
        /// and 3 need 5. Four locks fall through to 1, though the UI refuses four locks.
        /// </summary>
        private uint GetFumoNeedItemCount()
        {
            switch (GetLockPosList().Count)
            {
                case 0:
                    return 1;
                case 1:
                    return 2;
                case 2:
                    return 3;
                case 3:
                    return 5;
            }
            return 1;
        }

        /// <summary>
        /// Returns the 1-based positions of checked lock toggles in row order, for example rows 0
        /// and 2 locked give [1, 3].
        /// </summary>
        private List<byte> GetLockPosList()
        {
            List<byte> list = new List<byte>();
            for (byte i = 0; i < fumoAttrGo.Length; i++)
            {
                if (NGUITools.FindInChild<UIToggle>(fumoAttrGo[i], "lock").value)
                    list.Add((byte)(i + 1));
            }
            return list;
        }

        /// <summary>
        /// Stores the item id before the base open, so ShowClosetInfo reads the right wardrobe
        /// entry.
        /// </summary>
        public void OpenView(uint fashionId)
        {
            this.fashionId = fashionId;
            OpenView();
        }
    }
}
