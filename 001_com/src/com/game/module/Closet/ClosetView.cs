/*
 * Drives the closet window: a left grid lists wardrobe entries of the current category for the
 * player's job, with owned entries first, and a row of function toggles switches the right side
 * between the change, strengthen, fumo and infuse sub-views. Category toggles go through
 * OnClosetTypeChange, which clears the selection and rebuilds the grid via ShowGrid and
 * setGridItem. Each cell's click runs SelectEquip, which stores curData and passes the id to
 * SetCurSelectId, which forwards it to the sub-view named by subViewType. ClosetMode, GoodsMode
 * and RoleMode updates rebuild the grid or refresh the indicator markers, and closetTogType and
 * subViewType must be set before OpenView to choose what appears.
 */
using System.Collections.Generic;
using UnityEngine;
using com.game.module.test;
using com.game.data;
using com.game.manager;
using com.game.vo;
using com.game.utils;
using com.game.Public.Rules;
using com.game.Public.Message;
using com.game.Public.UICommon;
using com.game.module.Closet;
using Com.Game.Module.Role;
using Com.Game.Module.Manager;

namespace Com.Game.Module.Closet
{
    public class ClosetView : BaseView<ClosetView>
    {
        /// <summary>
        /// Current right-hand sub-view. OpenView sets it before opening, OnSubViewChange sets it
        /// when a function toggle turns on, and SetCurSelectId forces it back to huanhua when the
        /// selected entry is not owned.
        /// </summary>
        private ClosetSubViewType subViewType;
        /// <summary>
        /// Category whose entries fill the grid. It is public and defaults to fashion, so a caller
        /// can pick the category before opening; HandleAfterOpenView then turns on the matching
        /// left toggle.
        /// </summary>
        public ClosetDataType closetTogType = ClosetDataType.fashion;
        private ClosetChangeView changePanel;
        private ClosetStrenView strenPanel;
        private ClosetFumoView fumoPanel;
        private ClosetInfuseView guanzhuPanel;
        private UIToggle togHuanhua;
        private UIToggle togQianghua;
        private UIToggle togFuMo;
        private UIToggle togGuanZhu;
        private UIToggle togWing;
        private UIToggle togFashion;
        private UIToggle togGodWeapon;
        private UIToggle topPhotoFrame;
        private UIToggle topBubbles;
        private GameObject gridItemTemplate;
        private UIScrollView scrollView;
        private UIGrid grid;
        private UILabel lab_body;
        private GameObject tipsHuanhua;
        private GameObject tipsQianghua;
        private GameObject tipsFuMo;
        private GameObject tipsGuanZhu;
        private UILabel txtpos;
        private GameObject togwinghhhd;
        private GameObject togfashionhhhd;
        /// <summary>
        /// Twelve star slots under the strengthen panel, with index 0 for star 1. Init fills both
        /// arrays and hides every light, and SetStar swaps dark and light per slot.
        /// </summary>
        private GameObject[] darks = new GameObject[12];
        private GameObject[] lights = new GameObject[12];
        private Button btn_rules;
        /// <summary>
        /// Last function toggle that was accepted. When a locked toggle is clicked, OnSubViewChange
        /// turns this one back on so the click is undone.
        /// </summary>
        private UIToggle curTog;
        /// <summary>
        /// Time.time of the last accepted grid click, used to reject clicks that come less than 0.5
        /// seconds apart.
        /// </summary>
        private float _btnClickLastTime;
        /// <summary>
        /// Owned record behind the selected cell, or null when the selected entry is not owned.
        /// UpdateQianghua reads it.
        /// </summary>
        private PCustomDataType.PWardrobe curData;
        /// <summary>
        /// Button of the highlighted cell. OnClosetTypeChange clears it so the next rebuild can
        /// pick a default.
        /// </summary>
        private Button curSelectBtn;

        public override bool isDestroy
        {
            get { return false; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        public override ViewType viewType
        {
            get { return ViewType.CityView; }
        }

        public override bool IsShowMoney
        {
            get { return true; }
        }

        /// <summary>
        /// Id that the rules button passes to RulesView, chosen from category and sub-view. For
        /// fashion or wing, huanhua gives 133, qianghua 134, fumo 135 and any other sub-view 218.
        /// Photoframe gives 382 and every other category 383.
        /// </summary>
        public override int panelID
        {
            get
            {
                if (closetTogType == ClosetDataType.fashion || closetTogType == ClosetDataType.wing)
                {
                    if (subViewType == ClosetSubViewType.huanhua)
                    {
                        return 133;
                    }
                    if (subViewType == ClosetSubViewType.qianghua)
                    {
                        return 134;
                    }
                    if (subViewType == ClosetSubViewType.fumo)
                    {
                        return 135;
                    }
                    return 218;
                }
                if (closetTogType == ClosetDataType.photoframe)
                {
                    return 382;
                }
                return 383;
            }
        }

        /// <summary>
        /// Id of the selected wardrobe entry, parsed from the cell's name; 0 means nothing is
        /// selected, which Checked uses to decide on a default.
        /// </summary>
        public uint curSelectId { get; private set; }

        /// <summary>
        /// Stores the requested sub-view before the base open, so HandleAfterOpenView can turn on
        /// its toggle.
        /// </summary>
        public void OpenView(ClosetSubViewType type = ClosetSubViewType.huanhua)
        {
            subViewType = type;
            base.OpenView();
        }

        /// <summary>
        /// Runs Destroy after the base clear, so the change panel's model and both built panels are
        /// released along with the view.
        /// </summary>
        public override void Clear()
        {
            base.Clear();
            Destroy();
        }

        /// <summary>
        /// Binds every widget by hierarchy path, so these strings must match the prefab's layout.
        /// </summary>
        protected override void Init()
        {
            txtpos = FindInChild<UILabel>("1/panel/qianghua/part2/item/pos");
            btn_rules = FindInChild<Button>("1/panel/btn_rules");
            // panelID is read when the button is clicked, so the rules shown follow the category
            // and sub-view at that moment.
            btn_rules.onClick = delegate(GameObject e)
            {
                RulesView.instance.ShowWindow(panelID, (ClosedCallback)null);
            };
            // The shared suit, property and max-star singletons receive their objects here and
            // start hidden.
            Singleton<ClosetSuitView>.Instance.gameObject = FindChild("suitTips");
            Singleton<ClosetSuitView>.Instance.gameObject.SetActive(false);
            Singleton<ClosetPropertyTips>.Instance.gameObject = FindChild("propertyTips");
            Singleton<ClosetPropertyTips>.Instance.gameObject.SetActive(false);
            Singleton<ClosetMaxStarView>.Instance.gameObject = FindChild("maxstar");
            Singleton<ClosetMaxStarView>.Instance.gameObject.SetActive(false);
            FindChild("1").SetActive(true);
            // The change and strengthen panels are built once and hidden; the function toggles
            // decide which one shows.
            changePanel = new ClosetChangeView();
            changePanel.buildView(FindChild("1/panel/huanhua"));
            changePanel.Hide();
            strenPanel = new ClosetStrenView();
            strenPanel.buildView(FindChild("1/panel/qianghua"));
            strenPanel.Hide();
            Singleton<ClosetFumoView>.Instance.gameObject = FindChild("1/panel/fumo");
            Singleton<ClosetInfuseView>.Instance.gameObject = FindChild("1/panel/infuse");
            scrollView = FindInChild<UIScrollView>("1/panel/left/body/ScrollView");
            grid = FindInChild<UIGrid>("1/panel/left/body/ScrollView/Grid");
            lab_body = FindInChild<UILabel>("1/panel/left/body/lab");
            // The grid child named 1 is the template that setGridItem clones when the grid needs
            // more cells than it has.
            gridItemTemplate = grid.transform.Find("1").gameObject;
            togHuanhua = FindInChild<UIToggle>("1/panel/function/huanhua");
            togQianghua = FindInChild<UIToggle>("1/panel/function/qianghua");
            togFuMo = FindInChild<UIToggle>("1/panel/function/fumo");
            togGuanZhu = FindInChild<UIToggle>("1/panel/function/guanzhu");
            // Huanhua is the fallback that a rejected fumo or guanzhu click returns to until
            // another toggle is accepted.
            curTog = togHuanhua;
            // All four function toggles share one handler. The handler checks each toggle's value
            // rather than which toggle raised the event.
            togHuanhua.onStateChange = togQianghua.onStateChange = togFuMo.onStateChange = togGuanZhu.onStateChange = OnSubViewChange;
            tipsHuanhua = NGUITools.FindChild(togHuanhua.gameObject, "tips");
            tipsQianghua = NGUITools.FindChild(togQianghua.gameObject, "tips");
            tipsFuMo = NGUITools.FindChild(togFuMo.gameObject, "tips");
            tipsGuanZhu = NGUITools.FindChild(togGuanZhu.gameObject, "tips");
            tipsHuanhua.SetActive(false);
            tipsQianghua.SetActive(false);
            tipsFuMo.SetActive(false);
            tipsGuanZhu.SetActive(false);
            togWing = FindInChild<UIToggle>("1/panel/left/function/2");
            togwinghhhd = FindChild("1/panel/left/function/2/hhhd");
            togFashion = FindInChild<UIToggle>("1/panel/left/function/3");
            togfashionhhhd = FindChild("1/panel/left/function/3/hhhd");
            topPhotoFrame = FindInChild<UIToggle>("1/panel/left/function/4");
            topBubbles = FindInChild<UIToggle>("1/panel/left/function/5");
            // Fashion starts on, so one category is active when the toggle group first runs.
            togFashion.startsActive = true;
            // Category toggles share OnClosetTypeChange, which tells them apart through
            // UIToggle.current.
            topPhotoFrame.onStateChange = topBubbles.onStateChange = togFashion.onStateChange = togWing.onStateChange = OnClosetTypeChange;
            // The star child names run from 1 to 12, so the loop is one-based and stores at i - 1.
            for (int i = 1; i <= 12; i++)
            {
                darks[i - 1] = NGUITools.FindChild(gameObject, "1/panel/qianghua/part2/stars/" + i + "/dark");
                lights[i - 1] = NGUITools.FindChild(gameObject, "1/panel/qianghua/part2/stars/" + i + "/light");
                lights[i - 1].SetActive(false);
            }
        }

        /// <summary>
        /// Releases the change panel's model before clearing that panel, then the strengthen panel
        /// and max-star view, and only then the base view.
        /// </summary>
        public override void Destroy()
        {
            changePanel.destoryModel();
            changePanel.Clear();
            strenPanel.Clear();
            Singleton<ClosetMaxStarView>.Instance.Clear();
            base.Destroy();
        }

        /// <summary>
        /// Turns on the toggles that match the stored category and sub-view. It then calls
        /// OnSubViewChange directly, so the panel for whichever function toggle is on is shown, and
        /// refreshes the markers.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            if (closetTogType == ClosetDataType.fashion)
            {
                togFashion.value = true;
            }
            else if (closetTogType == ClosetDataType.wing)
            {
                togWing.value = true;
            }
            else if (closetTogType == ClosetDataType.god)
            {
                togGodWeapon.value = true;
            }
            else if (closetTogType == ClosetDataType.photoframe)
            {
                topPhotoFrame.value = true;
            }
            else if (closetTogType == ClosetDataType.bubbles)
            {
                topBubbles.value = true;
            }

            // Sub-view toggles are set after the category toggle. OnClosetTypeChange turns huanhua
            // on, so setting the sub-view first could be overwritten.
            if (subViewType == ClosetSubViewType.huanhua)
            {
                togHuanhua.value = true;
            }
            else if (subViewType == ClosetSubViewType.qianghua)
            {
                togQianghua.value = true;
            }
            else if (subViewType == ClosetSubViewType.fumo)
            {
                togFuMo.value = true;
            }
            else if (subViewType == ClosetSubViewType.guanzhu)
            {
                togGuanZhu.value = true;
            }
            OnSubViewChange(true);
            UpdateHd();
        }

        /// <summary>
        /// Closes the singleton sub-views and hides the two built panels, so none of them stays up
        /// while the view is closed.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            Singleton<ClosetFumoView>.Instance.CloseView();
            Singleton<ClosetInfuseView>.Instance.CloseView();
            changePanel.Hide();
            strenPanel.Hide();
        }

        /// <summary>
        /// Each subscription here needs its matching removal in CancelUpdateHandler, or ModeUpdate
        /// would keep running for a closed view or run more than once per event.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<ClosetMode>.Instance.dataUpdated += ModeUpdate;
            Singleton<GoodsMode>.Instance.dataUpdated += ModeUpdate;
            Singleton<RoleMode>.Instance.dataUpdated += ModeUpdate;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<ClosetMode>.Instance.dataUpdated -= ModeUpdate;
            Singleton<GoodsMode>.Instance.dataUpdated -= ModeUpdate;
            Singleton<RoleMode>.Instance.dataUpdated -= ModeUpdate;
        }

        /// <summary>
        /// Closet data codes rebuild the grid in place, passing false for both flags so the layout
        /// and scroll position stay, and then refresh the markers. Goods and fortune codes only
        /// refresh the markers, because they change whether costs can be met, not which entries are
        /// listed.
        /// </summary>
        private void ModeUpdate(object sender, int code)
        {
            if (sender == (object)Singleton<ClosetMode>.Instance)
            {
                if (code == Singleton<ClosetMode>.Instance.UPDATE_1 || code == Singleton<ClosetMode>.Instance.UPDATE_2)
                {
                    ShowGrid(false, false);
                    UpdateHd();
                }
            }
            else if (sender == (object)Singleton<GoodsMode>.Instance)
            {
                if (code == Singleton<GoodsMode>.Instance.UPDATE_GOODS)
                {
                    UpdateHd();
                }
            }
            else if (sender == (object)Singleton<RoleMode>.Instance && code == Singleton<RoleMode>.Instance.UPDATE_FORTUNE)
            {
                UpdateHd();
            }
        }

        /// <summary>
        /// Refreshes the wing and fashion category markers and the strengthen-toggle marker from
        /// current gold, bag counts and expiry.
        /// </summary>
        private void UpdateHd()
        {
            togwinghhhd.SetActive(UpdateHHHd(ClosetDataType.wing));
            togfashionhhhd.SetActive(UpdateHHHd(ClosetDataType.fashion));
            tipsQianghua.SetActive(UpdateQianghua());
        }

        /// <summary>
        /// True when the selected owned entry can be strengthened now. The cost row keyed by
        /// strenLvl gives, by entry type (1, 2, else 3), an item id at goods[0] and a count at
        /// goods[1]. Gold must reach gold_re, the bag must hold at least that count, and the entry
        /// must not be out of date. For example, goods {id, 5} with 7 in the bag and enough gold
        /// gives true. No selection or an empty goods list gives false.
        /// </summary>
        private bool UpdateQianghua()
        {
            if (curData == null)
            {
                return false;
            }
            SysWardrobeStr strVo = BaseDataMgr.instance.GetDataById<SysWardrobeStr>((uint)curData.strenLvl);
            uint[] goods = curData.type == 1 ? strVo.goods_re1 : curData.type == 2 ? strVo.goods_re2 : strVo.goods_re3;
            if (goods.Length == 0)
            {
                return false;
            }
            uint count = (uint)Singleton<GoodsMode>.Instance.getGoodsCountInBag(goods[0], -1);
            return MeVo.instance.gold >= strVo.gold_re && goods[1] <= count && !Singleton<ClosetMode>.Instance.IsOutDate(curData);
        }

        /// <summary>
        /// Applies the strengthen test from UpdateQianghua to the owned entries of one category and
        /// returns true at the first entry that passes. Null entries are skipped, and a category
        /// missing from closetInfo gives an empty list and so false.
        /// </summary>
        private bool UpdateHHHd(ClosetDataType type)
        {
            List<PCustomDataType.PWardrobe> list = Singleton<ClosetMode>.Instance.closetInfo.ContainsKey(type) ? Singleton<ClosetMode>.Instance.closetInfo[type] : new List<PCustomDataType.PWardrobe>();
            foreach (PCustomDataType.PWardrobe item in list)
            {
                if (item == null)
                {
                    continue;
                }
                SysWardrobeStr strVo = BaseDataMgr.instance.GetDataById<SysWardrobeStr>((uint)item.strenLvl);
                uint[] goods = item.type == 1 ? strVo.goods_re1 : item.type == 2 ? strVo.goods_re2 : strVo.goods_re3;
                if (goods.Length == 0)
                {
                    return false;
                }
                uint count = (uint)Singleton<GoodsMode>.Instance.getGoodsCountInBag(goods[0], -1);
                if (MeVo.instance.gold >= strVo.gold_re && goods[1] <= count && !Singleton<ClosetMode>.Instance.IsOutDate(item))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The toggle being left also fires with false; that event is ignored, so each switch is
        /// handled once, for the toggle that turned on. Toggles are checked in the order qianghua,
        /// huanhua, fumo, guanzhu.
        /// </summary>
        private void OnSubViewChange(bool state)
        {
            if (!state)
            {
                return;
            }
            if (togQianghua.value)
            {
                curTog = togQianghua;
                subViewType = ClosetSubViewType.qianghua;
                Singleton<ClosetFumoView>.Instance.CloseView();
                Singleton<ClosetInfuseView>.Instance.CloseView();
                changePanel.Hide();
                strenPanel.Show();
                // Reselecting the current cell pushes the existing selection into the panel that
                // was just shown.
                if (curSelectBtn != null)
                {
                    SelectEquip(curSelectBtn.gameObject, curData);
                }
            }
            else if (togHuanhua.value)
            {
                curTog = togHuanhua;
                subViewType = ClosetSubViewType.huanhua;
                changePanel.Show();
                strenPanel.Hide();
                Singleton<ClosetFumoView>.Instance.CloseView();
                Singleton<ClosetInfuseView>.Instance.CloseView();
                if (curSelectBtn != null)
                {
                    SelectEquip(curSelectBtn.gameObject, curData);
                }
            }
            else if (togFuMo.value)
            {
                // Fumo and guanzhu are gated by CheckOpenState with 135 and 218. When the check
                // fails, curTog is turned back on, so the previous sub-view stays and subViewType
                // is not changed.
                if (OpenLevelLimitManager.CheckOpenState(135, true))
                {
                    curTog = togFuMo;
                    subViewType = ClosetSubViewType.fumo;
                    changePanel.Hide();
                    strenPanel.Hide();
                    // The fumo and infuse singletons are opened with the current id and closed,
                    // while the two built panels are only shown or hidden.
                    Singleton<ClosetFumoView>.Instance.OpenView(curSelectId);
                    Singleton<ClosetInfuseView>.Instance.CloseView();
                }
                else
                {
                    curTog.value = true;
                }
            }
            else if (togGuanZhu.value)
            {
                if (OpenLevelLimitManager.CheckOpenState(218, true))
                {
                    curTog = togGuanZhu;
                    subViewType = ClosetSubViewType.guanzhu;
                    changePanel.Hide();
                    strenPanel.Hide();
                    Singleton<ClosetInfuseView>.Instance.OpenView(curSelectId);
                    Singleton<ClosetFumoView>.Instance.CloseView();
                }
                else
                {
                    curTog.value = true;
                }
            }
        }

        /// <summary>
        /// Off events are ignored. UIToggle.current identifies the category toggle that turned on,
        /// and the rules button shows only for wing, god and fashion.
        /// </summary>
        private void OnClosetTypeChange(bool state)
        {
            if (!state)
            {
                return;
            }
            if (UIToggle.current == togWing)
            {
                lab_body.text = LanguageManager.GetWord("ClosetView_4000");
                closetTogType = ClosetDataType.wing;
                btn_rules.SetActive(true);
            }
            else if (UIToggle.current == togGodWeapon)
            {
                lab_body.text = LanguageManager.GetWord("ClosetView_4100");
                closetTogType = ClosetDataType.god;
                btn_rules.SetActive(true);
            }
            else if (UIToggle.current == togFashion)
            {
                lab_body.text = LanguageManager.GetWord("ClosetView_4200");
                closetTogType = ClosetDataType.fashion;
                btn_rules.SetActive(true);
            }
            else if (UIToggle.current == topPhotoFrame)
            {
                lab_body.text = LanguageManager.GetWord("ClosetView_4300");
                closetTogType = ClosetDataType.photoframe;
                btn_rules.SetActive(false);
            }
            else if (UIToggle.current == topBubbles)
            {
                lab_body.text = LanguageManager.GetWord("ClosetView_4400");
                closetTogType = ClosetDataType.bubbles;
                btn_rules.SetActive(false);
            }
            // Clearing the selection lets Checked pick a default cell while ShowGrid rebuilds.
            // Huanhua is turned on first, so that default selection goes to the change panel.
            curSelectId = 0u;
            curSelectBtn = null;
            togHuanhua.value = true;
            ShowGrid(true, true);
            // The function row shows for every category except photoframe and bubbles.
            UpdateSelectFuntion(closetTogType != ClosetDataType.photoframe && closetTogType != ClosetDataType.bubbles);
        }

        /// <summary>
        /// True makes the function row active and false hides it, whatever the parameter name
        /// suggests.
        /// </summary>
        private void UpdateSelectFuntion(bool Hide)
        {
            FindChild("1/panel/function").SetActive(Hide);
        }

        /// <summary>
        /// Orders by the configured color, ascending, with ties broken by id, ascending. The id
        /// difference is taken unsigned and cast to int: ids 12 and 10 give 2, while ids 10 and 12
        /// wrap around and cast back to -2.
        /// </summary>
        private int sort(PCustomDataType.PWardrobe a, PCustomDataType.PWardrobe b)
        {
            int colorA = BaseDataMgr.instance.GetDataById<SysWardrobeVo>(a.id).color;
            int colorB = BaseDataMgr.instance.GetDataById<SysWardrobeVo>(b.id).color;
            if (colorA == colorB)
            {
                return (int)(a.id - b.id);
            }
            return colorA - colorB;
        }

        /// <summary>
        /// Same ordering as the record overload, read directly from config rows that are already
        /// loaded.
        /// </summary>
        private int sort(SysWardrobeVo a, SysWardrobeVo b)
        {
            int colorA = a.color;
            int colorB = b.color;
            if (colorA == colorB)
            {
                return (int)(a.id - b.id);
            }
            return colorA - colorB;
        }

        /// <summary>
        /// Rebuilds the grid from pooled cells. All cells are hidden, owned entries are placed
        /// first, then unowned config entries. For example, 3 owned and 5 others fill cells 0 to 7;
        /// further cells stay hidden and missing cells are cloned from the template.
        /// </summary>
        private void ShowGrid(bool resetScrollView = true, bool GirdReposition = true)
        {
            ClosetDataType type = closetTogType;
            List<PCustomDataType.PWardrobe> owned = Singleton<ClosetMode>.Instance.closetInfo.ContainsKey(type) ? Singleton<ClosetMode>.Instance.closetInfo[type] : new List<PCustomDataType.PWardrobe>();
            int index = 0;
            for (; index < grid.transform.childCount; index++)
            {
                grid.transform.GetChild(index).gameObject.SetActive(false);
            }
            // Sorts the list stored in ClosetMode in place, not a copy.
            owned.Sort(sort);
            // index is left at the owned count by the loop below, so the unowned entries continue
            // right after the owned ones.
            index = 0;
            for (; index < owned.Count; index++)
            {
                setGridItem(index, owned[index].id, owned[index]);
            }
            List<SysWardrobeVo> others = new List<SysWardrobeVo>();
            foreach (SysWardrobeVo vo in BaseDataMgr.instance.GetDicByType<SysWardrobeVo>().Values)
            {
                // Keeps only entries for the player's job and this category that are not already
                // owned and not display-closed.
                if (vo.job != MeVo.instance.job || vo.type != (uint)type || owned.Find(y => y.id == vo.id) != null || GameConfig.IsDisplayClose(vo.id, DisplayCloseType.Fashion))
                {
                    continue;
                }
                others.Add(vo);
            }
            others.Sort(sort);
            for (int i = 0; i < others.Count; i++)
            {
                setGridItem(index++, others[i].id, null);
            }
            // ModeUpdate passes false for both flags, keeping the current layout and scroll
            // position; category changes pass true.
            if (GirdReposition)
            {
                grid.Reposition();
            }
            if (resetScrollView)
            {
                scrollView.ResetPosition();
            }
        }

        /// <summary>
        /// Fills one cell, reusing an existing child or cloning the template. The cell is renamed
        /// to the id because SelectEquip and SetCurSelectId read the id back from the name.
        /// </summary>
        private void setGridItem(int index, uint id, PCustomDataType.PWardrobe data)
        {
            GameObject item;
            if (index < grid.transform.childCount)
            {
                item = grid.transform.GetChild(index).gameObject;
            }
            else
            {
                item = NGUITools.AddChild(grid.gameObject, gridItemTemplate);
            }
            item.SetActive(true);
            item.name = id.ToString();
            SysWardrobeVo vo = BaseDataMgr.instance.GetDataById<SysWardrobeVo>(id);
            UILabel status = NGUITools.FindInChild<UILabel>(item, "status");
            GameObject hhhd = NGUITools.FindChild(item, "hhhd");
            Singleton<ItemManager>.Instance.InitItemToObj(NGUITools.FindChild(item, "item"), id, 4, null);
            NGUITools.FindChild(item, "item/equiped").SetActive(data != null && data.isEquip);
            UILabel name = NGUITools.FindInChild<UILabel>(item, "nametips/name");
            name.text = vo.name;
            // The colors table is indexed by color - 1, so config color values start at 1.
            name.color = ColorUtils.colors[vo.color - 1];
            UISprite frame = NGUITools.FindInChild<UISprite>(item, "item/pzk");
            frame.spriteName = UIUtils.getItemFrameNameByColor(vo.color);
            UISprite effectBg = NGUITools.FindInChild<UISprite>(item, "item/effect_background");
            // The effect background uses the frame sprite name with 1 appended.
            effectBg.spriteName = UIUtils.getItemFrameNameByColor(vo.color) + 1;
            UISprite icon = NGUITools.FindInChild<UISprite>(item, "item/icon");
            icon.IsGray = false;
            hhhd.SetActive(false);
            // The per-cell marker uses the same strengthen test as UpdateQianghua, and stays off
            // when the goods list is empty.
            if (data != null)
            {
                SysWardrobeStr strVo = BaseDataMgr.instance.GetDataById<SysWardrobeStr>((uint)data.strenLvl);
                uint[] goods = data.type == 1 ? strVo.goods_re1 : data.type == 2 ? strVo.goods_re2 : strVo.goods_re3;
                if (goods.Length == 0)
                {
                    hhhd.SetActive(false);
                }
                else
                {
                    uint count = (uint)Singleton<GoodsMode>.Instance.getGoodsCountInBag(goods[0], -1);
                    hhhd.SetActive(MeVo.instance.gold >= strVo.gold_re && goods[1] <= count && !Singleton<ClosetMode>.Instance.IsOutDate(data));
                }
            }
            // Unowned cells are grayed and labeled by CanActive, and owned out-of-date cells are
            // grayed too. An expire of 0 shows a fixed word; any other expire shows the remaining
            // time, so an expire of 1000 with a server timestamp of 400 formats 600.
            if (data == null)
            {
                icon.IsGray = true;
                if (Singleton<ClosetMode>.Instance.CanActive(id))
                {
                    status.text = string.Format("[09C600]{0}[-]", LanguageManager.GetWord("ClosetView_3300"));
                }
                else
                {
                    status.text = string.Format("[9d7354]{0}[-]", LanguageManager.GetWord("ClosetView_3400"));
                }
            }
            else if (Singleton<ClosetMode>.Instance.IsOutDate(data))
            {
                icon.IsGray = true;
                status.text = string.Format("[FF0001]{0}[-]", LanguageManager.GetWord("ClosetView_3500"));
            }
            else if (data.expire == 0u)
            {
                status.text = string.Format("[FF00E4]{0}[-]", LanguageManager.GetWord("ClosetView_3600"));
            }
            else
            {
                status.text = string.Format("[2DB57A]{0}[-]", TimeUtil.GetTimeDdHhmm((int)((long)data.expire - com.game.module.SystemData.ServerTime.Instance.Timestamp)));
            }
            // Binds the click handler last, after the cell's content is set.
            Checked(item, id, data);
        }

        /// <summary>
        /// Wires the click handler and decides the highlight. The cell matching curSelectId is
        /// highlighted and recorded. With nothing selected, a cell auto-selects when its id matches
        /// the role model's weapon, wing or fashion id, or when a category rule applies. Because
        /// ShowGrid fills cells in order, the first auto-selected cell sets curSelectId and later
        /// cells only compare against it.
        /// </summary>
        private void Checked(GameObject go, uint id, PCustomDataType.PWardrobe data)
        {
            Button btn = go.GetComponent<Button>();
            btn.onClick = delegate(GameObject go1)
            {
                // A click within 0.5 seconds of the last accepted one shows a message and is
                // dropped. If the last click was at 10.0, a click at 10.3 is dropped and one at
                // 10.6 is accepted.
                if (Time.time - _btnClickLastTime < 0.5f)
                {
                    MessageManager.Show(LanguageManager.GetWord("ClosetView_3601"), MessageManager.ShowType.NORMAL);
                    return;
                }
                _btnClickLastTime = Time.time;
                SelectEquip(go1, data);
            };
            if (curSelectId == id)
            {
                NGUITools.SetActive(btn.highLight, true);
                curSelectBtn = btn;
                curData = data;
                tipsQianghua.SetActive(UpdateQianghua());
            }
            else if (curSelectId == 0u && changePanel.RoleModel != null && (id == changePanel.RoleModel.GetVo().WeaponId || id == changePanel.RoleModel.GetVo().WingId || id == changePanel.RoleModel.GetVo().fashionId))
            {
                SelectEquip(go, data);
            }
            else if (curSelectId == 0u && closetTogType == ClosetDataType.fashion && changePanel.RoleModel != null && changePanel.RoleModel.GetVo().fashionId == 0u)
            {
                SelectEquip(go, data);
            }
            else if (curSelectId == 0u && closetTogType == ClosetDataType.wing && changePanel.RoleModel != null && (changePanel.RoleModel.GetVo().WingId == 0u || Singleton<ClosetMode>.Instance.getMyWardrobe(curSelectId) == null))
            {
                SelectEquip(go, data);
            }
            else if (curSelectId == 0u && (closetTogType == ClosetDataType.photoframe || closetTogType == ClosetDataType.bubbles))
            {
                SelectEquip(go, data);
            }
            else
            {
                NGUITools.SetActive(btn.highLight, false);
            }
        }

        /// <summary>
        /// Moves the highlight from the previous cell to this one and stores its data. Owned data
        /// keeps the current sub-view; null data forces huanhua and hides the other function
        /// toggles.
        /// </summary>
        private void SelectEquip(GameObject go, PCustomDataType.PWardrobe data)
        {
            if (curSelectBtn != null)
            {
                NGUITools.SetActive(curSelectBtn.highLight, false);
            }
            curSelectBtn = go.GetComponent<Button>();
            NGUITools.SetActive(curSelectBtn.highLight, true);
            curData = data;
            // The id comes from the cell name that setGridItem set, and an inactive cell yields 0.
            SetCurSelectId(go.activeSelf ? uint.Parse(go.name) : 0u, false, data != null);
            tipsQianghua.SetActive(UpdateQianghua());
        }

        /// <summary>
        /// For an unowned selection, switches to huanhua and hides the other three function
        /// toggles; for an owned one, shows them again.
        /// </summary>
        private void UpdateFumtionPanel(bool nohide)
        {
            if (!nohide)
            {
                togHuanhua.value = true;
            }
            togQianghua.SetActive(nohide);
            togFuMo.SetActive(nohide);
            togGuanZhu.SetActive(nohide);
        }

        /// <summary>
        /// Public entry for changing the selection from outside. With resetSelectBtn, it highlights
        /// the active cell whose name equals the id; if no cell matches, the previous button loses
        /// its highlight but stays recorded.
        /// </summary>
        public void SetCurSelectId(uint id, bool resetSelectBtn = false, bool nohide = false)
        {
            if (resetSelectBtn)
            {
                if (curSelectBtn != null)
                {
                    NGUITools.SetActive(curSelectBtn.highLight, false);
                }
                for (int i = 0; i < grid.transform.childCount; i++)
                {
                    GameObject child = grid.transform.GetChild(i).gameObject;
                    if (child.activeSelf && child.name == id.ToString())
                    {
                        curSelectBtn = child.GetComponent<Button>();
                        NGUITools.SetActive(curSelectBtn.highLight, true);
                    }
                }
            }
            curSelectId = id;
            // An unowned selection forces huanhua before the id is forwarded, so only the change
            // panel receives it.
            subViewType = nohide ? subViewType : ClosetSubViewType.huanhua;
            if (subViewType == ClosetSubViewType.huanhua)
            {
                changePanel.OnWardrobeSelect(curSelectId);
            }
            else if (subViewType == ClosetSubViewType.qianghua)
            {
                strenPanel.OnWardrobeSelect(curSelectId, false);
            }
            else if (subViewType == ClosetSubViewType.fumo)
            {
                Singleton<ClosetFumoView>.Instance.OpenView(curSelectId);
            }
            else if (subViewType == ClosetSubViewType.guanzhu)
            {
                Singleton<ClosetInfuseView>.Instance.OpenView(curSelectId);
            }
            // Runs after forwarding, so the function toggles match whether the selection is owned.
            UpdateFumtionPanel(nohide);
        }

        /// <summary>
        /// Lights the first star slots up to star and darkens the rest. Star 5 lights slots 1 to 5
        /// and darkens 6 to 12; star 0 darkens all, and any value of 12 or more lights all.
        /// </summary>
        public void SetStar(GameObject parent, byte star)
        {
            for (int i = 1; i <= 12; i++)
            {
                if (i <= star)
                {
                    darks[i - 1].SetActive(false);
                    lights[i - 1].SetActive(true);
                }
                else
                {
                    darks[i - 1].SetActive(true);
                    lights[i - 1].SetActive(false);
                }
            }
        }
    }
}
