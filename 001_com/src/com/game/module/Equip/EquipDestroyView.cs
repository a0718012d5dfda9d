/*
 * Lists the bag equipment that has destroy rewards in a lazily filled scroll grid, lets the player
 * pick items by quality, star, job and grade filters, and sends the picked items with counts as
 * one destroy request. On open, prepareData filters and sorts the bag equipment and UpdateBag
 * builds or reuses cells for the first batch of rows. UpdateBag then calls UpdateSelect, which
 * auto-selects matching cells through SetICSelect. The selection lives in costGoodsDic, keyed by
 * cell index, and is cleared on every rebuild. OnDestoryClick reads it, may ask for confirmation,
 * and passes it to sendRequest. Data-update events from the equip and goods modes drop the
 * selection and rebuild the grid, and closing reopens the bag view when isOpenBag allows.
 */
using Assets.Scripts.com.game.module.Alchemy.Wing;
using System;
using System.Collections.Generic;
using System.Linq;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using Com.Game.Module.Trump;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.vo;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.module.test;
using Com.Game.Module.Tips;
using UnityEngine;

namespace Com.Game.Module.Equip
{
    public class EquipDestroyView : BaseView<EquipDestroyView>
    {
        private const int SelectMax = 10;//选中psd格子数量

        /// <summary>
        /// Rows added per lazy-load batch; with 7 cells per grid line, the first batch and each
        /// later batch hold 35 cells.
        /// </summary>
        private const int ColLoad = 5;//每次加载格子行数量

        private const int RowCount = 7;//每行格子数量

        private UILabel txtCount;//添加选中装备个数的txt
        public Button btnAutoChoice;//自动添加按钮
        public Button btnDestory; //销毁按钮
        public UIToggle tog_PinkEquip;
        public UIToggle tog_RedEquip;
        public UIToggle tog_BlueEquip;
        public UIToggle tog_PurpleEquip;
        public UIToggle tog_OrangeEquip;
        public UIToggle tog_TwoStarsEquip;
        public UIToggle tog_OneStarsEquip;
        public UIToggle tog_job;
        public override ViewLayer layerType { get { return ViewLayer.MiddleLayer; } }

        public override string url { get { return "UI/Equip/EquipDestoryView.assetbundle"; } }

        public override bool isDestroy { get { return true; } }

        private GameObject gridItemTemplate;
        private UIScrollView scrollView;
        private UIGrid grid;
        private GameObject gridGOTemplete;

        private List<ItemContainer> icList;

        /// <summary>
        /// Bag equipment whose config has a non-empty destroy list, sorted by quality; index i here
        /// is shown in icList[i].
        /// </summary>
        private List<PCustomDataType.PGoods> equipList = new List<PCustomDataType.PGoods>();

        /// <summary>
        /// Selection: key is the cell index parsed back from the cell's four-digit name, value is
        /// how many of that stack to destroy. Cleared on every UpdateBag, so any rebuild drops the
        /// selection before UpdateSelect re-applies the filters.
        /// </summary>
        private Dictionary<int, uint> costGoodsDic = new Dictionary<int, uint>();

        /// <summary>
        /// Set by OpenView; HandleBeforeCloseView reopens the bag view only when this is true.
        /// </summary>
        private bool isOpenBag = true;

        protected override void Init()
        {
            gradeName = FindInChild<UILabel>("window/liebiao/name");
            // Grade drop-down panel, hidden until btn_shensuo toggles it; the button swaps its
            // sprites to match the panel state.
            shensuolan = FindChild("window/liebiao/shensuolan");
            shensuolan.SetActive(false);
            btn_shensuo = FindInChild<Button>("window/liebiao/btn_shensuo");
            btn_shensuo.onClick = (o) =>
            {
                if(shensuolan.activeSelf== true)
                {
                    shensuolan.SetActive(false);
                    btn_shensuo.background.spriteName = "shensuo5";
                    btn_shensuo.highLight.spriteName = "shensuo6";
                }
                else
                {
                    shensuolan.SetActive(true);
                    btn_shensuo.background.spriteName = "shensuo3_";
                    btn_shensuo.highLight.spriteName = "shensuo4_";
                }
            };
            var shensuoGrid = FindChild("window/liebiao/shensuolan/skillScrollView/Grid");
            for (var j = 0; j < shensuoGrid.transform.childCount; j++)
            {
                var shensuoTog = shensuoGrid.transform.GetChild(j).transform.GetComponent<UIToggle>();
                // Children map to grades in reverse: child 0 is grade 20, child 1 is grade 19, and
                // so on. The value is copied per iteration so each handler keeps its own grade.
                var gradeindex = 20 - j;
                shensuoTog.onStateChange = (bool o) =>
                {
                    if(o)
                    {
                        grade = gradeindex;
                        // Label key is built from 1000 + grade, e.g. grade 18 reads
                        // "EquipDestroyView_1018"; the selection is re-applied and the panel
                        // collapses.
                        gradeName.text = LanguageManager.GetWord("EquipDestroyView_" + (1000 + grade));
                        UpdateSelect();

                        shensuolan.SetActive(false);
                        btn_shensuo.background.spriteName = "shensuo5";
                        btn_shensuo.highLight.spriteName = "shensuo6";
                    }
                };
            };

            this.FindInChild<Button>("window/btn_close").onClick = e =>
            {
                CloseView();
            };

            scrollView = this.FindInChild<UIScrollView>("window/part1/ScrollView");
            scrollView.onDragFinished = () =>
            {

                // Lazy loading: more rows are added only while some listed equipment still has no
                // cell.
                if (showCount < equipList.Count)
                {
                    // clipOffset.y goes negative as the list scrolls down. With 7 per line, 100
                    // cell height and showCount 35, the right side is 0, so loading starts once
                    // scrolled 50 down. At showCount 70 it is -500, needing clipOffset.y <= -550.
                    if (scrollView.panel.clipOffset.y + 50f <= -(showCount / grid.maxPerLine - ColLoad) * grid.cellHeight)
                    {
                        // Adds up to ColLoad rows and stops early once showCount covers equipList,
                        // so showCount stays a multiple of the line width.
                        for (var i = 0; showCount < equipList.Count && i < ColLoad; ++i)
                        {
                            showCount += grid.maxPerLine;
                        }
                        // Keeps the scroll position and the current equipList; only the new cells
                        // are filled.
                        UpdateBag(false, false);
                    }
                }

            };

            grid = FindInChild<UIGrid>("window/part1/ScrollView/grid");
            gridItemTemplate = FindChild("window/part1/ScrollView/grid/1");
            // The template carries an ItemContainer, so every clone made in UpdateBag already has
            // one to fetch.
            NGUITools.AddMissingComponent<ItemContainer>(gridItemTemplate).initContainer();
            gridItemTemplate.SetActive(false);

            btnDestory = FindInChild<Button>("window/bottom/btn_destory");
            tog_RedEquip = FindInChild<UIToggle>("window/bottom/tog_RedEquip");
            tog_PinkEquip = FindInChild<UIToggle>("window/bottom/tog_PinkEquip");
            tog_BlueEquip = FindInChild<UIToggle>("window/bottom/tog_BlueEquip");
            tog_PurpleEquip = FindInChild<UIToggle>("window/bottom/tog_PurpleEquip");
            tog_OrangeEquip = FindInChild<UIToggle>("window/bottom/tog_OrangeEquip");
            tog_TwoStarsEquip = FindInChild<UIToggle>("window/bottom/tog_TwoStarsEquip");
            tog_OneStarsEquip = FindInChild<UIToggle>("window/bottom/tog_OneStarsEquip");
            tog_job = FindInChild<UIToggle>("window/bottom/tog_job");
            // All filters are cleared before handlers are wired; the defaults below then turn on
            // blue and purple quality, one-star items and other-job items.
            tog_RedEquip.value = false;
            tog_PinkEquip.value = false;
            tog_BlueEquip.value = false;
            tog_PurpleEquip.value = false;
            tog_OrangeEquip.value = false;
            tog_TwoStarsEquip.value = false;
            tog_OneStarsEquip.value = false;
            tog_job.value = false;

            tog_RedEquip.onStateChange = onTogRedAutoChoice;
            tog_PinkEquip.onStateChange = onTogPinkAutoChoice;
            tog_BlueEquip.onStateChange = onTogBlueAutoChoice;
            tog_PurpleEquip.onStateChange = onTogPurpleAutoChoice;
            tog_OrangeEquip.onStateChange = onTogOrangeAutoChoice;
            tog_TwoStarsEquip.onStateChange = onTogTwoStarsChoice;
            tog_OneStarsEquip.onStateChange = onTogOneStarsChoice;
            tog_job.onStateChange = onTogJobChoice;
            tog_RedEquip.value = false;
            tog_PurpleEquip.value = true;
            tog_BlueEquip.value = true;
            tog_job.value = true;
            tog_OneStarsEquip.value = true;
            btnDestory.onClick = OnDestoryClick;

            icList = new List<ItemContainer>();

        }

        protected override void HandleAfterOpenView()
        {
            prepareData();

            // The first batch is ColLoad rows. With fewer items the count is rounded up to whole
            // rows: 12 items at 7 per line gives (12+6)/7*7 = 14, so 2 empty padding cells. With
            // no items it gives 0.
            showCount = grid.maxPerLine * ColLoad;
            if (showCount > equipList.Count)
            {
                showCount = (equipList.Count + grid.maxPerLine - 1) / grid.maxPerLine * grid.maxPerLine;
            }

            costGoodsDic.Clear();

            //详细视图Show出来
            UpdateBag(true, false);
            // The bag view stays closed while this view is open; HandleBeforeCloseView reopens it.
            GoodsView.Instance.CloseView();

        }
        protected override void HandleBeforeCloseView()
        {
            // Runs on every close; only the bag reopening depends on the flag, while the compose
            // tips refresh always runs.
            if (isOpenBag)
            {
                GoodsView.Instance.OpenView(GoodsMode.BagCategory.Item);
            }
            GoodsView.Instance.UpdateComposeTips();
        }

        /// <summary>
        /// Highest grade to auto-select; 0, the starting value, means no grade limit.
        /// </summary>
        private int grade;
        /// <summary>
        /// 刷新显示项的物体
        /// </summary>
        private void UpdateSelect()
        {
            // Quality codes taken from the toggles: pink 7, red 6, orange 5, purple 4, blue 3.
            colorList.Clear();
            if (tog_PinkEquip.value)
            {
                colorList.Add(7);
            }
            if (tog_RedEquip.value)
            {
                colorList.Add(6);
            }
            if (tog_OrangeEquip.value)
            {
                colorList.Add(5);
            }
            if (tog_PurpleEquip.value)
            {
                colorList.Add(4);
            }
            if (tog_BlueEquip.value)
            {
                colorList.Add(3);
            }
            for (int i = 0; i < icList.Count; i++)
            {
                if (icList[i].GoodsId > 0)
                {
                    // A non-empty cell is selected only when it passes every check: grade, quality
                    // in colorList, job, then star.
                    if (grade == 0 || icList[i].EquipVo.grade <= grade)
                    {
                        if (colorList.Contains(icList[i].EquipVo.color))
                        {
                            // Own-job items always pass; for items of another job the job toggle
                            // decides.
                            if (icList[i].EquipVo.job != MeVo.instance.job ? tog_job.value : true)
                            {
                                // Unstarred items pass on quality alone. One- and two-star items
                                // need their own toggle, and three or more stars are never
                                // auto-selected. onItemClick keeps an already selected cell's
                                // current count.
                                if (icList[i].EquipVo.star < 1 || (tog_OneStarsEquip.value == true && icList[i].EquipVo.star == 1) || (tog_TwoStarsEquip.value == true && icList[i].EquipVo.star == 2))
                                {
                                    onItemClick(icList[i].gameObject);
                                }
                                else
                                {
                                    SetICSelect(icList[i], false);
                                }
                                // Skips the fallback deselect below, since this cell was already
                                // decided.
                                continue;
                            }
                        }
                    }
                }
                // Padding cells (GoodsId 0) are never passed to SetICSelect, which looks up goods
                // by the cell's id.
                if (icList[i].GoodsId > 0)
                {
                    SetICSelect(icList[i], false);
                }
            }

        }

        public override void RegisterUpdateHandler()
        {
            // Paired with CancelUpdateHandler; both modes share one handler that filters by sender
            // and code.
            Equip1Mode.Instance.dataUpdated += GoodsUpdateHandle;
            GoodsMode.Instance.dataUpdated += GoodsUpdateHandle;
        }

        public override void CancelUpdateHandler()
        {
            Equip1Mode.Instance.dataUpdated -= GoodsUpdateHandle;
            GoodsMode.Instance.dataUpdated -= GoodsUpdateHandle;
        }

        private void GoodsUpdateHandle(System.Object sender, int code)
        {
            // A finished destroy or a bag equipment change both drop the selection and rebuild
            // from fresh bag data with a scroll reset.
            if(sender == Equip1Mode.Instance && code == Equip1Mode.Instance.UPDATE_EQUIP_DESTORY){
                costGoodsDic.Clear();
                UpdateBag();
            }
            else if(sender == GoodsMode.Instance && code == GoodsMode.Instance.UPDATE_EQUIP) {
                //部分装备被销毁删除
                costGoodsDic.Clear();
                UpdateBag();
            }
        }

        private void prepareData()
        {
            equipList.Clear();
            // The list is replaced by the mode's current bag equipment; items whose config has no
            // destroy entries are then dropped.
            equipList = GoodsMode.Instance.GetEquipListInBag();
            // Walks backward so RemoveAt does not shift unvisited items.
            for (int i = equipList.Count - 1; i >= 0; i--)
            {
                if (BaseDataMgr.instance.GetDataById<SysEquipVo>(equipList[i].goodsId).destroy.Length <= 0)
                {
                    equipList.RemoveAt(i);
                }
            }
            // Ascending quality, so the lowest-quality equipment fills the first cells.
            equipList.Sort((a, b) =>
            {
                var av = VoUtils.GetEquiptVo(a);
                var bv = VoUtils.GetEquiptVo(b);
                var ac = av.color;
                var bc = bv.color;
                return ac - bc;
            });
        }
        private int showCount;

        private List<int> colorList = new List<int>();
        private void UpdateBag(bool needReposition = true, bool reGetData = true) {
            if (reGetData) {
                prepareData();
            }
            costGoodsDic.Clear();
            var loadCount = showCount;
            // Cells are only ever added, never destroyed. Each is named by its icList position,
            // e.g. index 12 becomes "0012", which SetICSelect parses back to 12.
            while (icList.Count < loadCount) {
                var go = NGUITools.AddChild(grid.gameObject, gridItemTemplate);
                go.name = string.Format("{0:D4}", icList.Count);
                go.transform.localScale = gridItemTemplate.transform.localScale;
                var ic = go.GetComponent<ItemContainer>().initContainer();
                icList.Add(ic);
            }

            // Walks every existing cell, including ones past showCount, which are hidden.
            for (int i = 0, imax = icList.Count; i < imax; i++)
            {
                var ic = icList[i];
                ic.setTipsActive(false);
                var yes = NGUITools.FindInChild<Button>(ic.gameObject, "yes");
                // The tick overlay on each cell deselects it when clicked.
                yes.onClick = e => {
                    SetICSelect(ic, false);
                };
                yes.SetActive(false);
                NGUITools.FindChild(ic.gameObject, "btn_d").SetActive(false);
                if (i >= loadCount)
                {
                    ic.SetActive(false);
                }
                else if (i >= equipList.Count)
                {
                    ic.SetActive(true);
                    ItemManager.Instance.InitItem(ic, ItemManager.Instance.EMPTY_ICON);
                    ic.buttonType = Button.ButtonType.Soft;
                    ic.setItemCount(0, true, false);
                    ic.GoodsId = 0;
                    ic.onClick = null;
                    NGUITools.SetActive(ic.labelBroken, false);
                    ic.SetStar(0);
                    ic.spriteIcon.color = Color.white;
                }
                else
                {
                    var pg = equipList[i];
                    ic.SetActive(true);

                    // The stack count shows only for stacks larger than one.
                    if (pg.count > 1)
                    {
                        ic.FindInChild<UILabel>("num").text = "" + pg.count;
                    }
                    else
                    {
                        ic.FindInChild<UILabel>("num").text = "";
                    }


                    ic.setGoods(pg.goodsId, pg.id, true);
                    ic.setItemCount(pg.count, true, false);
                    // The element shown comes from the first equip entry of the goods.
                    ic.SetElement(pg.equip[0].elemType);
                    ic.updateGoodsSprite();
                    //装备默认可选中
                    ic.buttonType = Button.ButtonType.Star;
                    ic.onClick = onItemClick;
                    // Press-and-hold opens the tips view for the goods and release closes it; a
                    // plain click goes to onItemClick.
                    var repeatBtn = NGUITools.AddMissingComponent<SimpleRepeatButton>(ic.gameObject);
                    repeatBtn.SetData(pg);
                    repeatBtn.onRepeatPress = onItemRepeatePress;
                    repeatBtn.onRelease = onItemRelease;
                    // Equipment for another job gets a tinted icon.
                    if (GoodsConst.IsEquip(pg.goodsId) && ic.EquipVo.job > 0 && ic.EquipVo.job != MeVo.instance.job)
                    {
                        ic.spriteIcon.color = ColorConst.OtherJobEquipmentMask;
                    }
                    NGUITools.FindChild(ic.gameObject, "btn_d").SetActive(false);
                }

            }
            if (needReposition)
            {
                scrollView.ResetPosition();
            }
            grid.Reposition();
            // The selection was cleared above, so the filters are re-applied to the rebuilt cells.
            Choice();
        }

        private void Choice() {
            UpdateSelect();
        }

        private void onItemClick(GameObject go)
        {
            // An active tick means the cell is already selected; clicking again then runs the
            // decrement handler set by SetICSelect, not this method.
            var yes = NGUITools.FindChild(go, "yes");
            var isActive = yes.activeSelf;
            if (isActive)
            {
                return;
            }

            var ic = go.GetComponent<ItemContainer>();
            // Selects the whole stack; see SetICSelect for the per-click countdown.
            SetICSelect(ic, true);
        }

        private uint GetCostCount()
        {
            // Counts selected cells, not the total number of items across stacks.
            return (uint)costGoodsDic.Keys.Count;
        }

        private void onItemRelease(GameObject go, System.Object data)
        {
            WingEquipView.Instance.CloseView();
            EquiptTipsView.Instance.CloseView();
        }
        private void onItemRepeatePress(GameObject go, System.Object data)
        {
            if (data != null)
            {
                var gData = (PCustomDataType.PGoods)data;

                // Config types 7 and above (gems, talent items, crests) open the wing equip view;
                // others open the equipment tips without buttons.
                if (BaseDataMgr.instance.GetDataById<SysEquipVo>(gData.goodsId).type >= 7) //宝石,天赋道具,纹章             
                {
                    WingEquipView.Instance.OpenView(gData, false);
                }
                else
                {
                    EquiptTipsView.Instance.OpenViewByVo(gData, EquiptTipsState.NoBtns, PopupRule.A_AutoRule, go);
                }

            }

        }
        /// <summary>
        /// 自动
        /// </summary>
        /// <param name="go"></param>
        private void onBtnAutoChoice(GameObject go)
        {
            //先取消
            for (var i = costGoodsDic.Count - 1; i >= 0; i--)
            {
                uint count = GoodsMode.Instance.GetPGoodsById(icList[i].Id).count;
                SetICSelect(icList[costGoodsDic.ElementAt(i).Key], false);
            }
            for (var k = 0; k < SelectMax; k++)
            {
                if (icList[k].GoodsId > 0 && icList[k].EquipVo.color < 4)
                {
                    onItemClick(icList[k].gameObject);
                }
            }

        }

        private void onTogRedAutoChoice(bool state)
        {
            UpdateSelect();
        }
        private void onTogPinkAutoChoice(bool state)
        {
            UpdateSelect();
        }
        private void onTogBlueAutoChoice(bool state)
        {
            UpdateSelect();
        }
        private void onTogPurpleAutoChoice(bool state)
        {
            UpdateSelect();
        }
        private void onTogOrangeAutoChoice(bool state)
        {
            UpdateSelect();
        }
        private void onTogTwoStarsChoice(bool state)
        {
            UpdateSelect();
        }
        private void onTogOneStarsChoice(bool state)
        {
            UpdateSelect();
        }
        private void onTogJobChoice(bool state)
        {
            UpdateSelect();
        }
        /// <summary>
        /// 设置选中状态
        /// </summary>
        /// <param name="ic"></param>
        /// <param name="select"></param>
        private void SetICSelect(ItemContainer ic, bool select)
        {
            // Relies on the four-digit name given in UpdateBag to recover the cell index.
            int index = int.Parse(ic.gameObject.name);
            // Owned count is looked up by the goods instance id of the cell.
            uint ownCount = GoodsMode.Instance.GetPGoodsById(ic.Id).count;
            ic.FindChild("yes").SetActive(select);
            ic.FindChild("btn_d").SetActive(select);
            if (!select)
            {
                ic.labelNumber.text = ownCount > 1 ? ownCount.ToString() : string.Empty;
                ic.onClick = onItemClick;
                // Removing a key that is not present leaves the dictionary unchanged.
                costGoodsDic.Remove(index);
            }
            else
            {
                // Dictionary.Add throws on a duplicate key, so this must not run for a cell
                // already selected; onItemClick guards this with the tick check.
                costGoodsDic.Add(index, ownCount);
                ic.labelNumber.text = string.Format("{0}/{1}", ownCount, ownCount);

                // Each later click destroys one fewer. A stack of 3 shows 3/3, then 2/3, then 1/3,
                // and the next click hits 0 and deselects, restoring the label to "3".
                ic.onClick = g =>
                {
                    costGoodsDic[index]--;
                    if (costGoodsDic[index] > 0)
                    {
                        ic.labelNumber.text = string.Format("{0}/{1}", costGoodsDic[index], ownCount);
                    }
                    else
                    {
                        SetICSelect(ic, false);
                    }
                };
            }
        }

        private void updateSelectTxt()
        {
            txtCount.text = string.Format(LanguageManager.GetWord("EquipDestroyView_200"), GetCostCount(), SelectMax);
        }



        /// <summary>
        /// 销毁按钮
        /// </summary>
        /// <param name="go"></param>
        private void OnDestoryClick(GameObject go)
        {
            // The guide flag stays false until a request is actually sent in sendRequest.
            IsGuideClose = false;
            if (GetCostCount() <= 0)
            {
                // With nothing selected, a message is shown and no request is made.
                MessageManager.Show(LanguageManager.GetWord("EquipDestroyView_300"), MessageManager.ShowType.NORMAL);
                return;
            }

            //是否有金、红的装备类型要销毁？，有弹出提示语句进行确认

            var isAlert2 = false;
            var blackCoin = (uint)0;
            foreach (var seqId in costGoodsDic.Keys)
            {
                var sysEquipVo = BaseDataMgr.instance.GetDataById<SysEquipVo>(icList[seqId].GoodsId);
                // Any selected item of quality 5 or higher (orange, red, pink) requires
                // confirmation before sending.
                if (sysEquipVo.color >= 5)
                {
                    isAlert2 = true;
                    foreach (var item in sysEquipVo.destroy)
                    {
                        // Sums the second value of destroy entries whose first value matches this
                        // id, over the high-quality items only.
                        if (item[0] == 900022)
                        {
                            blackCoin += item[1];
                        }
                    }
                }
            }

            if (isAlert2)
            {
                // On cancel nothing is sent and the selection stays as it was.
                ConfirmMgr.Instance.ShowOkCancelAlert2(LanguageManager.GetWord("EquipDestroyView_500"), "Equip_Destory", () =>
                {
                    sendRequest(blackCoin);
                });
            }
            else
            {
                sendRequest(blackCoin);
            }

        }

        private void sendRequest(uint blackCoinAdd)
        {
            var lst = new List<PCustomDataType.PKeyValue>();
            foreach (var key in costGoodsDic.Keys)
            {
                // Each pair is the goods instance id and the count chosen for it, which is the
                // full stack unless it was clicked down.
                lst.Add(new PCustomDataType.PKeyValue() { key = icList[key].Id, val = costGoodsDic[key] });
            }

            IsGuideClose = true;
            // The server reply arrives as a data update, which clears the selection and rebuilds
            // through GoodsUpdateHandle.
            Equip1Control.Instance.EquipDestroy(lst);
        }

        public ItemContainer GetGuideItem()
        {
            // Returns null when nothing is destroyable; otherwise the first cell, which holds the
            // lowest-quality item.
            if (equipList.Count == 0)
            {
                return null;
            }
            return icList[0];
        }
        private GameObject shensuolan;
        private Button btn_shensuo;

        private UILabel gradeName;

        /// <summary>
        /// 新手引导的彈窗使用
        /// </summary>
        /// <param name="isOpenBag"></param>
        public void OpenView(bool isOpenBag = true) {
            // The flag is stored before opening so HandleBeforeCloseView later sees this call's
            // choice.
            this.isOpenBag = isOpenBag;
            base.OpenView();
        }
    }

}
