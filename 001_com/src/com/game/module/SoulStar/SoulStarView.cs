/*
 * A soul-star window with a left menu of five toggles, each of which shows one of five sub-panels.
 * The right side is a paged list of twelve goods slots filled from the SoulStarMode singleton, and
 * a board of nine tiles shows soul buttons that are pooled by level. winType is set when a toggle
 * turns on, and it decides what slot clicks, presses, board drags and model events do. Init builds
 * the panels, clones the slots and draws the first page. After the view opens, HandleAfterOpenView
 * switches a toggle on, which reaches OnSubViewChange and picks the active panel. Model events
 * arrive through DataUpdatedWithParam while the handler is registered.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using com.game.module.test;
using com.game.manager;
using com.game.data;
using com.game.Public.Message;
using Assets.Scripts.com.game.module.SoulStar;
using Assets.Scripts.com.game.module.Tips;

namespace com.game.module.SoulStar
{
    /// <summary>
    /// Window with a left toggle menu, a paged twelve-slot goods list on the right, and a tile
    /// board that shows the soul buttons of an equip position or of the selected goods.
    /// </summary>
    public class SoulStarView : BaseView<SoulStarView>
    {
        /// <summary>
        /// 一级菜单
        /// </summary>
        UIToggle ckb_1;
        UIToggle ckb_2;
        UIToggle ckb_3;
        UIToggle ckb_4;
        UIToggle ckb_5;

        /// <summary>
        /// 红点
        /// </summary>
        GameObject ckb_1_hhhd;
        /// <summary>
        /// The tips children of toggles 2 to 5 are switched on or off by UpdateTips; ckb_1_hhhd is
        /// only looked up in Init.
        /// </summary>
        GameObject ckb_2_hhhd;
        GameObject ckb_3_hhhd;
        GameObject ckb_4_hhhd;
        GameObject ckb_5_hhhd;
       /// <summary>
       /// 5个页
       /// </summary>
        UIPanel panel1;
        UIPanel panel2;
        UIPanel panel3;
        UIPanel panel4;
        UIPanel panel5;


        /// <summary>
        /// 当前菜单
        /// </summary>
        SimpleView subView;
        /// <summary>
        /// 五部分界面
        /// </summary>
        Assets.Scripts.com.game.module.SoulStar.SoulStarEmb view1; 
        Assets.Scripts.com.game.module.SoulStar.SoulStarRefine view2; 
        Assets.Scripts.com.game.module.SoulStar.SoulStarStren view3;
        Assets.Scripts.com.game.module.SoulStar.SoulStarFumo view4;
        Assets.Scripts.com.game.module.SoulStar.SoulStarCarve view5;

        /// <summary>
        /// 当前页码
        /// </summary>
        int curPage = 1;
        /// <summary>
        /// Shows curPage and the page count as "cur/max", written by updateList.
        /// </summary>
        UILabel pageLabel;
        /// <summary>
        /// Set to a localized hint for the active sub-panel in OnSubViewChange.
        /// </summary>
        UILabel useTips;
        List<ItemContainer> items = new List<ItemContainer>();

        /// <summary>
        /// Asset bundle path of the window layout, returned to the base view.
        /// </summary>
        public override string url
        {
            get
            {
                return "UI/SoulStar/SoulStarView.assetbundle";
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

        /// <summary>
        /// onClickPageButton tells the two buttons apart by comparing the clicked object with
        /// pageLeft's gameObject; any other object counts as the right button.
        /// </summary>
        Button pageLeft;
        Button pageRight;

        /// <summary>
        /// Hidden templates, one per soul level 1 to 5, that addSoul clones under soul when the
        /// pool holds no button of that level.
        /// </summary>
        GameObject soul1;
        GameObject soul2;
        GameObject soul3;
        GameObject soul4;
        GameObject soul5;

        /// <summary>
        /// Parent of every cloned soul button; hidden together with the tile board on the carve
        /// panel.
        /// </summary>
        GameObject soul;

        /// <summary>
        /// Hidden soul buttons kept for reuse: clearSouls moves every shown button here and
        /// getSoulByLevel takes one back out.
        /// </summary>
        List<Soul_Button> soulPool = new List<Soul_Button>();
        /// <summary>
        /// Soul buttons on the board right now; flagTile reads their grids to find the tiles they
        /// occupy.
        /// </summary>
        List<Soul_Button> curSouls = new List<Soul_Button>();
 
		/// <summary>
		/// Fixed at the refine window type whichever sub-panel is showing.
		/// </summary>
		public override int panelID {
			get {
				return (int)WindowType.soulStarRefine;
			}
		}

		public override bool IsShowMoney {
			get {
				return true;
			}
		}

		/// <summary>
		/// Active sub-panel, set in OnSubViewChange; handlers branch on it between the equip panel
		/// (soulStar), strengthen, and the refine, fumo and carve group.
		/// </summary>
		public WindowType winType;

        /// <summary>
        /// Goods shown in the refine, fumo or carve panel, also the one last clicked;
        /// updateRefineGoods recomputes it from curSelectItem.
        /// </summary>
        PCustomDataType.PGoods curSelectedGoods;
        /// <summary>
        /// Equip position whose souls are on the board, set by changeEquip and used for put-on,
        /// move requests and the strengthen limits.
        /// </summary>
        PCustomDataType.PEquipPos equipPos;
        /// <summary>
        /// Goods picked as strengthen materials, kept unique by id through addMaterial; updateList
        /// shows a slot's selectIcon when its goods is in here.
        /// </summary>
        List<PCustomDataType.PGoods> strenMaterials = new List<PCustomDataType.PGoods>();

        /// <summary>
        /// Slot whose highLight is on; it is switched off before another slot takes its place.
        /// </summary>
        public ItemContainer curSelectItem;

        /// <summary>
        /// Result of the strengthen panel's last updateMaterials call; while true onItemClick
        /// refuses more materials. changeEquip resets it.
        /// </summary>
        bool isStrenFull = false;

        /// <summary>
        /// Takes the first pooled button of the given level out of soulPool, or returns null when
        /// none matches, so a button is only reused for the template of its own level.
        /// </summary>
        Soul_Button getSoulByLevel(int level)
        {
            Soul_Button soul = null;
            for (int i = 0; i < soulPool.Count; i++)
            {
                soul = soulPool[i];
                if (soul.getLevel() == level)
                {
                    soulPool.RemoveAt(i);
                    return soul;
                }
            }
            return null;
        }

        /// <summary>
        /// Clears the model's equip data, the material list and all five panels, and stops both
        /// drag coroutines. It then calls resetSort with flags that say whether the strengthen,
        /// fumo or carve panel was active.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            base.HandleBeforeCloseView();
            //关闭之前将你存储的数据清空
            Singleton<SoulStarMode>.Instance.clearEquipInfos();
            strenMaterials.Clear();
            view3.destroy();
            view1.Clear();
            view2.Clear();
            view3.Clear();
            view4.Clear();
            view5.Clear();
            stopTask();
            stopCheckTask();
            Singleton<SoulStarMode>.Instance.isOpenRefineView = false;
            Singleton<SoulStarMode>.Instance.resetSort(winType == WindowType.soulStarStren, winType == WindowType.soulStarFumo, winType == WindowType.soulStarCarve);
        }

        /// <summary>
        /// Closes the soul star tips window along with this one.
        /// </summary>
        public override void CloseView()
        {
            Singleton<Assets.Scripts.com.game.module.Tips.SoulStarTipsView>.Instance.CloseView();
            base.CloseView();
        }

        //筛选星魂选项
        GameObject goScreeningTips;
        /// <summary>
        /// Row template that updateSubTypes clones when the filter grid has fewer children than
        /// there are sub-type names.
        /// </summary>
        GameObject goScreeningItem;
        UIGrid gridScreening;
        /// <summary>
        /// Board background holding the nine tile sprites; hidden on the carve panel and shown
        /// again on any other.
        /// </summary>
        GameObject tileGo;
        /// <summary>
        /// Wires the filter popup, toggles, five panels, page buttons and soul templates, collects
        /// the tile sprites, clones the list slots to twelve, sets the filter to 0 and draws the
        /// first page. No toggle is turned on here; HandleAfterOpenView does that once the view is
        /// open.
        /// </summary>
        protected override void Init()
        {
            tileGo = FindChild("bg/tile");
            goScreeningTips = FindChild("rightList/screeningTips");
            gridScreening = FindInChild<UIGrid>("rightList/screeningTips/items");
            goScreeningItem = FindChild("rightList/screeningTips/items/0");
            goScreeningTips.SetActive(false);
            // Clicking the mask behind the filter popup closes it without changing the filter.
            FindInChild<UIWidgetContainer>("rightList/screeningTips/mask").onClick = delegate (GameObject o) {
                goScreeningTips.SetActive(false);
            };
            this.FindInChild<Button>("rightList/btn_filterstar").onClick = FilterStarOnClick;

            this.FindInChild<Button>("btn_close").onClick = (GameObject e) => { CloseView(); };  //关闭按钮
           
            ckb_1 = this.FindInChild<UIToggle>("left/ckb_1");
            ckb_2 = this.FindInChild<UIToggle>("left/ckb_2");
            ckb_3 = this.FindInChild<UIToggle>("left/ckb_3");
            ckb_4 = this.FindInChild<UIToggle>("left/ckb_4");
            ckb_5 = this.FindInChild<UIToggle>("left/ckb_5");

            ckb_1_hhhd = FindChild("left/ckb_1/tips");
            ckb_2_hhhd = FindChild("left/ckb_2/tips");
            ckb_3_hhhd = FindChild("left/ckb_3/tips");
            ckb_4_hhhd = FindChild("left/ckb_4/tips");
            ckb_5_hhhd = FindChild("left/ckb_5/tips");

            
            // All five toggles share one handler; it acts only on the on state and finds the
            // toggle through UIToggle.current.
            ckb_2.onStateChange = ckb_3.onStateChange = ckb_4.onStateChange = ckb_1.onStateChange = ckb_5.onStateChange = OnSubViewChange;
			// The carve toggle is shown only when GameConfig reports that function as open.
			ckb_5.SetActive (GameConfig.isFuncOpen((int)WindowType.soulStarCarve));

            view1 = new Assets.Scripts.com.game.module.SoulStar.SoulStarEmb();
            view2 = new Assets.Scripts.com.game.module.SoulStar.SoulStarRefine();
            view3 = new Assets.Scripts.com.game.module.SoulStar.SoulStarStren();
            view4 = new Assets.Scripts.com.game.module.SoulStar.SoulStarFumo();
            view5 = new Assets.Scripts.com.game.module.SoulStar.SoulStarCarve();
            view1.buildView(FindChild("panel1"));
            view2.buildView(FindChild("panel2"));
            view3.buildView(FindChild("panel3"));
            view4.buildView(FindChild("panel4"));
            view5.buildView(FindChild("panel5"));
            // Only the emb and strengthen panels get a reference back to this view.
            view1.parentView = view3.parentView = this;
            // Every panel starts hidden; OnSubViewChange shows the chosen one and hides the
            // previous one.
            view1.Hide();
            view2.Hide();
            view3.Hide();
            view4.Hide();
            view5.Hide();

            pageLabel = this.FindInChild<UILabel>("rightList/page");
            useTips = this.FindInChild<UILabel>("rightList/label");
            pageLeft = this.FindInChild<Button>("rightList/btnLeft");
            pageRight = this.FindInChild<Button>("rightList/btnRight");

            // One handler serves both page buttons and works out the direction from the sender.
            pageLeft.onClick = pageRight.onClick = onClickPageButton;

            soul = FindChild("soul");
            soul1 = FindChild("soul_1");
            soul2 = FindChild("soul_2");
            soul3 = FindChild("soul_3");
            soul4 = FindChild("soul_4");
            soul5 = FindChild("soul_5");
            // The level templates stay inactive; addSoul activates the clones it makes.
            soul1.SetActive(false);
            soul2.SetActive(false);
            soul3.SetActive(false);
            soul4.SetActive(false);
            soul5.SetActive(false);

            // tile1 to tile9 land in sprites at indexes 0 to 8, so flagTile(int) and clearFlag
            // address tiles by zero-based index.
            sprites = new List<UISprite>();
            for (int i = 1; i <= 9; i++)
            {
                UISprite sp = this.FindInChild<UISprite>("bg/tile/tile" + i);
                sprites.Add(sp);
            }

            // item1 is cloned eleven times as item2 to item12, which gives the twelve slots that
            // updateList looks up by name.
            GameObject original = FindChild("rightList/Grid/item1");
            GameObject grid = original.transform.parent.gameObject;
            for (int i = 1; i < 12; i++)
            {
                GameObject go = NGUITools.AddChild(grid, original);
                go.name = "item" + (i + 1);
            }
            this.FindInChild<UIGrid>("rightList/Grid").Reposition();

            // Filter 0 matches the default value of CurSubType, so the first list and the popup's
            // marked row agree.
            Singleton<SoulStarMode>.Instance.UpdateFilterType(0);

            updateList();
        }
        /// <summary>
        /// Decides which toggle HandleAfterOpenView turns on; a plain OpenView keeps the value left
        /// by the last OpenViewByPanelId call.
        /// </summary>
        uint byPanelId = (uint)WindowType.soulStarRefine;

        /// <summary>
        /// Stores the requested panel before opening, because HandleAfterOpenView reads byPanelId
        /// only after the view is open.
        /// </summary>
        public void OpenViewByPanelId(uint panelId = (uint)WindowType.soulStarRefine)
        {
            byPanelId = panelId;
            OpenView();
        }
        
        /// <summary>
        /// Setting a toggle's value raises OnSubViewChange, which sets winType and shows the panel.
        /// Any id not listed here, soulStar included, selects the first toggle.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            switch(byPanelId)
            {
                case (uint)WindowType.soulStarRefine:
                    ckb_2.value = true;
                    break;
                case (uint)WindowType.soulStarStren:
                    ckb_3.value = true;
                    break;
                case (uint)WindowType.soulStarFumo:
                    ckb_4.value = true;
                    break;
                case (uint)WindowType.soulStarCarve:
                    ckb_5.value = true;
                    break;
                default:
                    ckb_1.value = true;
                    break;
            }
        }

        /// <summary>
        /// Steps one page with wrap-around: with 3 pages, left on page 1 goes to 3 and right on
        /// page 3 goes to 1. When the result equals curPage, as with a single page, nothing is
        /// redrawn. In the refine group the code then looks for the selected goods on the new page
        /// and, if found, selects it again.
        /// </summary>
        void onClickPageButton(GameObject go)
        {
            Singleton<SoulStarMode>.Instance.resetSort(winType == WindowType.soulStarStren, winType == WindowType.soulStarFumo, winType == WindowType.soulStarCarve);

            int maxPage = 1;
            // Fumo and carve use their own list and page count; the flag tells getFumoMaxPage
            // which of the two to count.
            if (winType == WindowType.soulStarFumo || winType == WindowType.soulStarCarve)
            {
                maxPage = Singleton<SoulStarMode>.Instance.getFumoMaxPage(winType == WindowType.soulStarFumo);
            }
            else
            {
                maxPage = Singleton<SoulStarMode>.Instance.getMaxPage();
            }
            int page = curPage;
            if (go == pageLeft.gameObject)
            {
                page--;
            }
            else
            {
                page++;
            }
            // Wrap-around: moving below page 1 goes to the last page, and moving past the last
            // page goes back to page 1.
            if (page <= 0)
            {
                page = maxPage;
            }
            else if (page > maxPage)
            {
                page = 1;
            }
            if (page != curPage)
            {
                curPage = page;
                updateList();
                if (winType == WindowType.soulStarRefine || winType == WindowType.soulStarFumo || winType == WindowType.soulStarCarve)
                {
                    //默认选中id
                    if(curPage>0 && curSelectedGoods != null)
                    {
                        ItemContainer selectItem = items.Find((ItemContainer item) => {
                            return item.GoodsInfo != null && item.GoodsInfo.id == curSelectedGoods.id;
                        });
                        // The old highlight goes off first; updateRefineGoods runs only when the
                        // selected goods lies on the new page.
                        if(curSelectItem != null)
                        {
                            NGUITools.SetActive(curSelectItem.highLight, false);
                        }
                        if(selectItem != null)
                        {
                            curSelectItem = selectItem;
                            updateRefineGoods();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Opens the filter popup and rebuilds its rows each time, so the marked row follows
        /// CurSubType.
        /// </summary>
        private void FilterStarOnClick(GameObject go)
        {
            goScreeningTips.SetActive(true);
            updateSubTypes();
        }

        /// <summary>
        /// Matches the grid children to SubTypeNames: existing children are reused, missing ones
        /// are cloned and extra ones hidden. With 4 names and 6 children, children 0 to 3 are
        /// filled and 4 and 5 hidden; with 4 names and 2 children, two rows are cloned.
        /// </summary>
        private void updateSubTypes()
        {
            int newCount = SoulStarMode.SubTypeNames.Length;
            int curCount = gridScreening.transform.childCount;

            int maxCount = Math.Max(newCount, curCount);
            GameObject gridGo = gridScreening.gameObject;
            for (int i = 0; i < maxCount; i++)
            {
                if (i + 1 > newCount)
                {
                    NGUITools.GetChildren(gridGo)[i].SetActive(false);
                }
                else if (i + 1 > curCount)
                {
                    setSubTypeInfo(NGUITools.AddChild(gridGo, goScreeningItem), i);
                }
                else
                {
                    setSubTypeInfo(NGUITools.GetChildren(gridGo)[i], i);
                }
            }
            gridScreening.Reposition();
        }

        /// <summary>
        /// The row is named after its index so onClickSubTypeItem can parse the filter value back
        /// from the clicked object; the di child marks the current filter.
        /// </summary>
        private void setSubTypeInfo(GameObject go, int index)
        {
            go.SetActive(true);
            go.GetComponent<UIWidgetContainer>().onClick = onClickSubTypeItem;
            go.name = index.ToString();
            NGUITools.FindInChild<UILabel>(go, "name").text = SoulStarMode.SubTypeNames[index];
            if(index == CurSubType)
            {
                NGUITools.FindChild(go, "di").SetActive(true);
            }
            else
            {
                NGUITools.FindChild(go, "di").SetActive(false);
            }
        }

        /// <summary>
        /// Filter index last chosen, parsed from the clicked row's name.
        /// </summary>
        public byte CurSubType;

        /// <summary>
        /// Applies the filter, goes back to page 1 and redraws. It then refreshes the active panel:
        /// the refine group selects from curSelectItem again, and the other panels get
        /// updateView(null).
        /// </summary>
        private void onClickSubTypeItem(GameObject go)
        {
            goScreeningTips.SetActive(false);
            curPage = 1;
            CurSubType =  byte.Parse(go.name);
            Singleton<SoulStarMode>.Instance.UpdateFilterType(CurSubType);
            updateList();
            if (winType == WindowType.soulStarRefine ||winType == WindowType.soulStarFumo || winType == WindowType.soulStarCarve)
            {
                updateRefineGoods();
            }
            else
            {
                ((ISoulStarSubView)subView).updateView(null);
            }
        }

        /// <summary>
        /// Rebuilds the board for a new equip position. It pools the shown buttons, drops the
        /// picked materials and the full flag, then adds one button per equipped soul at its pos,
        /// with the item's icon, its smelt level as level, and its carve colour. The soul id stays
        /// on the button for the tips and move requests.
        /// </summary>
        public void changeEquip(PCustomDataType.PEquipPos equipPos)
        {
            clearSouls();
            this.equipPos = equipPos;
            clearMaterials();
            isStrenFull = false;
            List<PCustomDataType.PEquipStarSoul> starSouls = equipPos.equipStarSoul;
            foreach (PCustomDataType.PEquipStarSoul starSoul in starSouls)
            {
                int iconId = BaseDataMgr.instance.GetDataById<SysItemVo>((int)starSoul.goodsId).icon;
                Soul_Button soul = addSoul(starSoul.pos, iconId, starSoul.smeltLvl, starSoul.carveColor);
                soul.id = starSoul.id;
            }
        }
        /// <summary>
        /// Coroutine started on a board press that watches for the pointer moving far enough to
        /// begin a drag.
        /// </summary>
        private CoroutineTask checkDragTask;

        //清除所有魂石
        void clearSouls()
        {
            // Buttons are hidden and kept for reuse rather than destroyed.
            foreach (Soul_Button soul in curSouls)
            {
                soul.SetActive(false);
                soulPool.Add(soul);
            }
            curSouls.Clear();
        }

        /// <summary>
        /// Reuses a pooled button of the same level or clones that level's template with the
        /// matching Soul_1 to Soul_5 component. The icon name joins the icon id and the level with
        /// an underscore, so icon 3001 at level 2 gives 3001_2.
        /// </summary>
        Soul_Button addSoul(int pos, int icon, int level, byte carveColor)
        {
            Soul_Button soul = getSoulByLevel(level);
            GameObject soulGo = null;
            if (soul == null)
            {
                switch (level)
                {
                    case 1:
                        soulGo = NGUITools.AddChild(this.soul, soul1);
                        soul = NGUITools.AddMissingComponent<Soul_1>(soulGo);
                        break;
                    case 2:
                        soulGo = NGUITools.AddChild(this.soul, soul2);
                        soul = NGUITools.AddMissingComponent<Soul_2>(soulGo);
                        break;
                    case 3:
                        soulGo = NGUITools.AddChild(this.soul, soul3);
                        soul = NGUITools.AddMissingComponent<Soul_3>(soulGo);
                        break;
                    case 4:
                        soulGo = NGUITools.AddChild(this.soul, soul4);
                        soul = NGUITools.AddMissingComponent<Soul_4>(soulGo);
                        break;
                    case 5:
                        soulGo = NGUITools.AddChild(this.soul, soul5);
                        soul = NGUITools.AddMissingComponent<Soul_5>(soulGo);
                        break;
                }
                // Init and the click and press hooks run only for new clones; pooled buttons keep
                // the handlers they got when first made.
                soul.Init();
                soul.onClick = showItemSudokuTips;
                soul.onPress = onPress;
            }

            soul.SetActive(true);
            curSouls.Add(soul);
            soul.setPos(pos);
            soul.setEffect(carveColor);
            soul.setIcon(icon + "_" + level);
            return soul;
        }

        /// <summary>
        /// Empties the material list and hides selectIcon on every slot that holds goods; empty
        /// slots are skipped.
        /// </summary>
        void clearMaterials()
        {
            strenMaterials.Clear();
            foreach (ItemContainer item in items)
            {
                if (item.GoodsInfo != null)
                {
                    GameObject selectIcon = NGUITools.FindChild(item.gameObject, "selectIcon");
                    selectIcon.SetActive(false);
                }
            }
        }

        /// <summary>
        /// The equip panel hides every lock; the other panels show the lock flag of each goods'
        /// first star soul entry.
        /// </summary>
        void updateLocks()
        {
            foreach (ItemContainer item in items)
            {
                if (item.GoodsInfo != null)
                {
                    GameObject lockIcon = NGUITools.FindChild(item.gameObject, "lock");
                    if (winType == WindowType.soulStar)
                    {
                        lockIcon.SetActive(false);
                    }
                    else
                    {
						lockIcon.SetActive(item.GoodsInfo.starSoul[0].isLocked); 
                    }
                }
            }
        }

        /// <summary>
        /// Acts only on the equip panel: it finds the goods by the button's id within equipPos and
        /// opens the tips window in sudoku mode with that id.
        /// </summary>
        void showItemSudokuTips(GameObject go)
        {
            if (winType == WindowType.soulStar)
            {
                Soul_Button soul = go.GetComponent<Soul_Button>();
                PCustomDataType.PGoods goods = Singleton<SoulStarMode>.Instance.GetPGoodsById(soul.id, equipPos);
                float x =transform.position.x;
                float y = transform.position.y;
                Singleton<SoulStarTipsView>.Instance.SetItemView(SoulStartOpenFrom.sudoku);
                Singleton<SoulStarTipsView>.Instance.openViewByGoods(goods, 0, 0);
                Soul_Button soulB = go.GetComponent<Soul_Button>();
                Singleton<SoulStarTipsView>.Instance.SetItemId(soulB.id);
            }
        }

        /// <summary>
        /// On the equip panel, a click that did not end a drag sends requestPutOn with false for
        /// the soul id (onItemClick passes true). isDrag is always cleared, so the next click is
        /// not skipped.
        /// </summary>
        public void onSoulClick(uint id)
        {
            if (winType != WindowType.soulStar)
            {
                return;
            }
            if (!isDrag)
            {
                Singleton<SoulStarControl>.Instance.requestPutOn(false, equipPos.pos, id);
            }
            isDrag = false;
        }

        /// <summary>
        /// Pointer position when the press began; both drag coroutines measure from it.
        /// </summary>
        Vector3 dragStarPoint;

        /// <summary>
        /// Local position of the pressed button when the press began; the pointer offset is added
        /// to it while dragging.
        /// </summary>
        Vector3 soulItemPoint;

        GameObject soulItem;

        float pressTime = 0.2f;

        /// <summary>
        /// Pointer travel in screen pixels needed before a press turns into a drag.
        /// </summary>
        float dragCheckDistance = 5;

        bool isDrag = false;

        /// <summary>
        /// Runs every frame until it is stopped. Once the pointer is dragCheckDistance from the
        /// start, it calls SoulStarViewStartDrag, which acts only the first time because it sets
        /// isDrag.
        /// </summary>
        IEnumerator SoulStarView_CheckDrag()
        {
            while (true)
            {
                Vector3 dragEndPoint = Input.mousePosition;
                float dragDistance = Vector3.Distance(dragEndPoint, dragStarPoint);
                if (dragDistance >= dragCheckDistance)
                {
                    SoulStarViewStartDrag();
                }
                yield return 0;
            }
        }

        /// <summary>
        /// Coroutine that moves the dragged button; started by SoulStarViewStartDrag and stopped on
        /// release or close.
        /// </summary>
        CoroutineTask task;

        /// <summary>
        /// Each frame while isDrag holds, moves the button by the pointer's offset from the start
        /// and keeps z. A start at (100,50) and a pointer at (130,40) place it 30 right and 10 down
        /// from soulItemPoint.
        /// </summary>
        public IEnumerator UpdatePositon()
        {
            while (isDrag)
            {
                Vector3 dragEndPoint = Input.mousePosition;
                float dt_x = dragEndPoint.x - dragStarPoint.x;
                float dt_y = dragEndPoint.y - dragStarPoint.y;
                Vector3 dt = soulItem.transform.localPosition;
                soulItem.transform.localPosition = new Vector3(soulItemPoint.x + dt_x,soulItemPoint.y + dt_y , soulItemPoint.z);
                yield return 0;
            }
        }

        /// <summary>
        /// Does nothing when no mover runs, and clears the field so a later stop sees no coroutine.
        /// </summary>
        void stopTask()
        {
            if (task != null)
            {
                CoroutineManager.StopCoroutine(task);
                task = null;
            }
        }

        void stopCheckTask()
        {
            if (checkDragTask != null)
            {
                CoroutineManager.StopCoroutine(checkDragTask);
                checkDragTask = null;
            }
        }

        /// <summary>
        /// Guarded by isDrag, so repeated calls from the drag check start a single mover.
        /// </summary>
        void SoulStarViewStartDrag()
        {
            if (!isDrag)
            {
                isDrag = true;
                stopTask();
                task = CoroutineManager.StartCoroutine(UpdatePositon(), true);
            }
        }

        /// <summary>
        /// Equip panel only. A press records the start points and the tiles the soul may move to,
        /// and watches for a drag only when such tiles exist. A release after a drag stops the
        /// mover, clears the tint and asks the button where it landed; a positive position becomes
        /// a move request.
        /// </summary>
        void onPress(GameObject go, bool state)
        {
            if (winType == WindowType.soulStar)
            {
                stopCheckTask();
                Soul_Button soulButton = go.GetComponent<Soul_Button>();
                if (state)
                {
                    soulItem = go;
                    dragStarPoint = Input.mousePosition;
                    soulItemPoint = soulItem.transform.localPosition;
                    isDrag = false;
                    // An empty tile list means every other position of this soul is blocked, so no
                    // drag can start.
                    dragTiles = flagTile(soulButton);
                    if(dragTiles.Count >0)
                    {
                        checkDragTask = CoroutineManager.StartCoroutine(SoulStarView_CheckDrag(), true);
                    }
                }
                else
                { 
                    if(isDrag)
                    {
                        stopTask();
                        clearFlag();
                        // Returns the drop position through onDropItem; zero or below sends no
                        // request.
                        int p = soulButton.onDropItem(dragTiles);
                        if (p > 0)
                        {
                            Singleton<SoulStarControl>.Instance.requestMove(equipPos.pos, soulButton.id, (byte)p);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Resets all nine tile sprites to white.
        /// </summary>
        private void clearFlag()
        {
            foreach (UISprite sp in sprites)
            {
                sp.color = new Color(1, 1, 1, 1);
            }
        }

        private List<UISprite> sprites;
        /// <summary>
        /// Tiles the pressed soul may move to, from flagTile; passed to onDropItem on release.
        /// </summary>
        private List<int> dragTiles;
        /// <summary>
        /// Time.time after which Update refreshes the red dots; it starts at 0, so the first frame
        /// refreshes at once.
        /// </summary>
        private float CheckTipsTime;
        /// <summary>
        /// Seconds the current press on a list slot has lasted.
        /// </summary>
        private float times;
        /// <summary>
        /// List slot pressed last; setItemTipsOpen opens its tips.
        /// </summary>
        private GameObject showgo;

        /// <summary>
        /// grids[k] lists the tiles the soul covers at position k+1. The method gathers the tiles
        /// of every other shown soul, then for each other position keeps its tiles when none of
        /// them is taken. If another soul covers tile 5, a position {2,5} is skipped and a position
        /// {3,6} is added. An empty result means the soul cannot move.
        /// </summary>
        private List<int> flagTile(Soul_Button soul)
        {
            List<int> tiles = new List<int>();

            List<int> soulTiles = new List<int>();
            foreach (Soul_Button btn in curSouls)
            {
                if (btn == soul)
                {
                    continue;
                }
                // A soul's own tiles are read at its current pos, converted to a zero-based index.
                foreach (int g in btn.grids[btn.pos - 1])
                {
                    soulTiles.Add(g);
                }
            }

            for (int i = 0; i < soul.grids.Length; i++)
            {
                if (i == soul.pos - 1)
                {
                    continue;
                }
                int[] grids = soul.grids[i];
                bool isCanMove = true;
                foreach (int g in grids)
                {
                    if (soulTiles.IndexOf(g) != -1)
                    {
                        isCanMove = false;
                        break;
                    }
                }
                if (isCanMove)
                {
                    tiles.AddRange(grids);
                }
            }

            return tiles;
        }

        /// <summary>
        /// Tints one tile sprite, by zero-based index, with the highlight colour.
        /// </summary>
        void flagTile(int index)
        {
            sprites[index].color = new Color(182 / 255f, 240 / 255f, 199f / 255f, 1f);
        }

        /// <summary>
        /// Called for both states of every toggle; the off state only drops the current highlight.
        /// On the on state it closes the tips, shows the board, and sets winType and the hint. It
        /// redraws if resetSort reports a change, and swaps panels when the choice differs.
        /// </summary>
        void OnSubViewChange(bool state)
        {
            if (curSelectItem != null)
            {
                NGUITools.SetActive(curSelectItem.highLight, false);
            }
            if (!state)
            {
                return;
            }
            Singleton<SoulStarTipsView>.Instance.CloseView();
            SimpleView newView = null;
            UIToggle toggle = UIToggle.current;
            Singleton<SoulStarMode>.Instance.isOpenRefineView = false;
            tileGo.SetActive(true);
            soul.SetActive(true);
            if (toggle == ckb_1)
            {
                newView = view1;
                winType = WindowType.soulStar;
                useTips.text = LanguageManager.GetWord("SoulStarView_400");
            }
            else if (toggle == ckb_2)
            {
                newView = view2;
                clearSouls(); 
                winType = WindowType.soulStarRefine;
                Singleton<SoulStarMode>.Instance.isOpenRefineView = true;
                // The first slot is preselected only when it has an ItemVo, so the panel opens
                // with goods in view.
                if(items.Count >0 && items[0].ItemVo != null)
                {
                    curSelectItem = items[0];
                    curSelectedGoods = curSelectItem.GoodsInfo;
                }
                useTips.text = LanguageManager.GetWord("SoulStarView_500");
            }
            else if (toggle == ckb_3)
            {
                newView = view3;
                winType = WindowType.soulStarStren;
                useTips.text = LanguageManager.GetWord("SoulStarView_600");
            }
            else if (toggle == ckb_4)
            {
                newView = view4;
                clearSouls();
                winType = WindowType.soulStarFumo;
                if (items.Count > 0 && items[0].ItemVo != null)
                {
                    curSelectItem = items[0];
                    curSelectedGoods = curSelectItem.GoodsInfo;
                }
                useTips.text = LanguageManager.GetWord("SoulStarView_700");
            }
            else if (toggle == ckb_5)
            {
                newView = view5;
                clearSouls();
                winType = WindowType.soulStarCarve;
                if (items.Count > 0 && items[0].ItemVo != null)
                {
                    curSelectItem = items[0];
                    curSelectedGoods = curSelectItem.GoodsInfo;
                }
                // Carve hides the tile board and the soul buttons; the other toggles turned them
                // on above.
                tileGo.SetActive(false);
                soul.SetActive(false);
                useTips.text = LanguageManager.GetWord("SoulStarView_800");
            }
            // resetSort's result decides whether the list is redrawn before the new panel is
            // updated.
            if(Singleton<SoulStarMode>.Instance.resetSort(winType == WindowType.soulStarStren, winType == WindowType.soulStarFumo, winType == WindowType.soulStarCarve))
            {
                updateList();
            }
            // Turning on the toggle of the panel already shown skips the swap, the lock refresh
            // and the material clearing.
            if (subView != newView)
            {
                updateLocks();
                clearMaterials();
                if (subView != null)
                {
                    subView.Hide();
                }
                subView = newView;
                subView.Show();
                if (winType == WindowType.soulStarRefine || winType == WindowType.soulStarFumo|| winType == WindowType.soulStarCarve)
                {
                    updateRefineGoods();
                }
                else
                {
                    ((ISoulStarSubView)subView).updateView(null);
                }
            }
        }

        bool isTipsActive = false;

        /// <summary>
        /// Each frame, lets the visible refine, fumo or carve panel run its auto-refine step, times
        /// long presses on list slots, and refreshes the red dots at most once a second.
        /// </summary>
        public override void Update()
        {
            if(view2 != null && subView == view2)
            {
                view2.UpdateAutoRefine();
            }

            if (view4 != null && subView == view4)
            {
                view4.UpdateAutoRefine();
            }

            if (view5 != null && subView == view5)
            {
                view5.UpdateAutoRefine();
            }

            // A press held for more than 0.5 seconds opens the item tips once; isshow is set true
            // when the press starts.
            if (isTipsActive)
            {
                // times restarts from 0 on every press, so the 0.5 second count starts again each
                // time.
                times += Time.deltaTime;
                if (times > 0.5f)
                {
                    setItemTipsOpen();
                    times = 0;
                    isTipsActive = false;
                }
            }

            // Pushes the next check one second ahead before refreshing.
            if (CheckTipsTime < Time.time)
            {
                CheckTipsTime = Time.time + 1;
                UpdateTips();
            }
        }
        /// <summary>
        /// Each call asks the model afresh for the red dot of toggles 2 to 5.
        /// </summary>
        public void UpdateTips()
        {
            ckb_2_hhhd.SetActive(Singleton<SoulStarMode>.Instance.ShowSoulStarRefineHHHd());//炼魂
            ckb_3_hhhd.SetActive(Singleton<SoulStarMode>.Instance.ShowStarStrenHHHd()); // 强化
            ckb_4_hhhd.SetActive(Singleton<SoulStarMode>.Instance.ShowStarFuMoHHHd()); // 附魔
            ckb_5_hhhd.SetActive(Singleton<SoulStarMode>.Instance.ShowStarCarveHHHD());
        }
        /// <summary>
        /// Clamps curPage to the page count, writes the label, fetches the page (fumo or carve
        /// list, or the main list) and fills the twelve slots in order, clearing the rest. A
        /// selected slot left empty loses its selection, and with no selection the first filled
        /// slot is selected and highlighted.
        /// </summary>
        void updateList()
        {
            int maxPage = 1;
            if(winType == WindowType.soulStarFumo || winType == WindowType.soulStarCarve)
            {
                maxPage = Singleton<SoulStarMode>.Instance.getFumoMaxPage(winType == WindowType.soulStarFumo);
            }
            else
            {
                maxPage = Singleton<SoulStarMode>.Instance.getMaxPage();
            }
            // A shrunken list pulls curPage back to the last page, for example from page 4 to page
            // 3.
            if(maxPage < curPage)
            {
                curPage = maxPage;
            }
            pageLabel.text = curPage + "/" + maxPage;
			List<PCustomDataType.PGoods> subItems ;
			if (winType == WindowType.soulStarFumo || winType == WindowType.soulStarCarve) {
				subItems = Singleton<SoulStarMode>.Instance.getFumoSoulListByPage (curPage,winType == WindowType.soulStarFumo);
			} else {
				subItems =  Singleton<SoulStarMode>.Instance.getSoulListByPage (curPage);
			}

            // A null page counts as empty, so all twelve slots are cleared.
            int itemCount = subItems == null ? 0 : subItems.Count;
            int cItemCount = items.Count;
            ItemContainer firstItem = null;
            for (int i = 0; i < 12; i++)
            {
                ItemContainer container;
                // The first call wraps each slot found by name in an ItemContainer, so items grows
                // to twelve once and is reused after that.
                if (i < cItemCount)
                {
                    container = items[i];
                }
                else
                {
                    container = NGUITools.AddMissingComponent<ItemContainer>(FindChild("rightList/Grid/item" + (i + 1))).initContainer();
                    items.Add(container);
                }
                if (itemCount > i)
                {
                    if (firstItem == null)
                    {
                        firstItem = container;
                    }
                    container.setTipsActive(false);
                    container.setGoods(subItems[i].goodsId, 0, false, 0);
                    container.GoodsInfo = subItems[i];
                    container.SetBind(0);
                    container.updateGoodsSprite();
                    container.GetComponent<UIWidgetContainer>().onClick = showItemBagTips;
                    container.onPress += onItemPress;
                    NGUITools.FindChild(container.gameObject, "selectIcon").SetActive(checkIsSelected(subItems[i]));
                    
                    GameObject selectIcon = NGUITools.FindChild(container.gameObject, "selectIcon");
                    GameObject lockIcon = NGUITools.FindChild(container.gameObject, "lock");
                    if (winType == WindowType.soulStarStren)
                    {
                        object obj = strenMaterials.Find((PCustomDataType.PGoods p) => {
                            return p.id == subItems[i].id;
                        });
                        selectIcon.SetActive(obj != null);
						lockIcon.SetActive(subItems [i].starSoul[0].isLocked); 
                    }
					else if (winType == WindowType.soulStarRefine || winType == WindowType.soulStarFumo || winType == WindowType.soulStarCarve)
                    {
						lockIcon.SetActive(subItems [i].starSoul [0].isLocked);
                    }
                    else
                    {
                        selectIcon.SetActive(false);
                        lockIcon.SetActive(false);
                    }
					// The equiped marker shows only in fumo and carve, for goods the model reports
					// as equipped.
					NGUITools.FindChild (container.gameObject, "equiped").SetActive ((winType == WindowType.soulStarFumo || winType==WindowType.soulStarCarve) && Singleton<SoulStarMode>.Instance.IsEquiped(subItems [i]));
                    container.setSoulEffect(subItems[i].starSoul[0].carveColor);
                }
                else
                {
                    container.GetComponent<UIWidgetContainer>().onClick = null;
                    container.onPress -= onItemPress;
                    container.Clear();
                    NGUITools.FindChild(container.gameObject, "selectIcon").SetActive(false);
                    NGUITools.FindChild(container.gameObject, "lock").SetActive(false);
					NGUITools.FindChild (container.gameObject, "equiped").SetActive (false);
                    container.setSoulEffect(0);
                }
            }
            // A selected slot whose GoodsId is 0 after the redraw counts as empty and is
            // deselected.
            if(curSelectItem != null)
            {
                if(curSelectItem.GoodsId == 0)
                {
                    NGUITools.SetActive(curSelectItem.highLight, false);
                    curSelectItem = null;
                }
            }
            if(curSelectItem == null && firstItem != null)
            {
                curSelectItem = firstItem;
                curSelectedGoods = curSelectItem.GoodsInfo;
                NGUITools.SetActive(curSelectItem.highLight, true);
            }
        }

        /// <summary>
        /// Searches by goods id rather than by reference, so a refreshed PGoods with the same id
        /// still counts as picked.
        /// </summary>
        bool checkIsSelected(PCustomDataType.PGoods p)
        {
            bool result = false;
            foreach (PCustomDataType.PGoods material in strenMaterials)
            {
                if (material.id == p.id)
                {
                    result = true;
                    break;
                }
            }
            return result;
        }

        bool isPopTip = true;

        /// <summary>
        /// A press starts the long-press timer in Update and sets isshow so that the click which
        /// follows still counts; a release stops the timer. If the long press opens tips, isshow
        /// turns false and that click does not toggle the material.
        /// </summary>
        void onItemPress(GameObject go,bool state)
        {
            if(state)
            {
             
                times = 0;
                isshow = true;
                isPopTip = false;
                isTipsActive = true;
                showgo = go;
            }
            else
            {
                isTipsActive = false;
            }
        }  
        /// <summary>
        /// Strengthen panel only: opens the pressed slot's tips and hides the tips view's used
        /// object when it exists.
        /// </summary>
        private void setItemTipsOpen()
        {
            if(winType == WindowType.soulStarStren && isTipsActive)
            {
                showgo.GetComponent<ItemContainer>().TryOpenTips();
                isshow = false;
                if (Singleton<Assets.Scripts.com.game.module.Tips.SoulStarTipsView>.Instance.used != null)
                {
                    Singleton<Assets.Scripts.com.game.module.Tips.SoulStarTipsView>.Instance.used.gameObject.SetActive(false);
                }   
            }
        }
        bool isshow = true;
        /// <summary>
        /// On a slot click, the strengthen panel toggles the material unless a long press just
        /// opened tips, and the refine group selects the goods. The equip panel opens the tips
        /// window in bag mode for the slot.
        /// </summary>
        void showItemBagTips(GameObject go)
        {
            ItemContainer item = go.GetComponent<ItemContainer>();
            if (winType == WindowType.soulStarStren)
            {
                if (isshow)
                {
                    onItemClick(item);
                }
            }
            else if (winType == WindowType.soulStarRefine || winType == WindowType.soulStarFumo || winType == WindowType.soulStarCarve)
            {
                onItemClick(item);
            }
            else
            {
				Singleton<SoulStarTipsView>.Instance.SetItemView (SoulStartOpenFrom.bag);
				Singleton<SoulStarTipsView>.Instance.openViewByGoods (item.GoodsInfo,0,0);
				Singleton<SoulStarTipsView>.Instance.SetItemInfo (item);
            }
        }

        /// <summary>
        /// Walks every page of the main list, redrawing each, and on the strengthen panel first
        /// unmarks the picked slots. It then picks each unlocked goods whose smelt level and star
        /// value stay within the model's select limits, stopping once the panel reports full or the
        /// equip is at max level. It ends on page 1.
        /// </summary>
        public void onStrenSelectAll()
        {
            int len = Singleton<SoulStarMode>.Instance.getMaxPage();
            curPage = 1;
            for (int i = 0; i < len; i++)
            {
                updateList();
                if (winType == WindowType.soulStarStren)
                {
                    foreach (ItemContainer item in items)
                    {
                        UISprite select = NGUITools.FindInChild<UISprite>(item.gameObject, "selectIcon");
                        bool activeSelf = !select.gameObject.activeSelf;
                        if (select.gameObject.activeSelf)
                        {
                            onItemClick(item);
                        }
                    }

                    foreach (ItemContainer item in items)
                    {
                        if (item.GoodsInfo == null)
                        {
                            continue;
                        }
                        UISprite selectIcon = NGUITools.FindInChild<UISprite>(item.gameObject, "selectIcon");
						bool shouldSelect = !selectIcon.gameObject.activeSelf;
                        if (selectIcon.gameObject.activeSelf)
                        {
                            onItemClick(item);
                        }
						if(item.GoodsInfo.starSoul[0].isLocked)
                        {
                            if(!shouldSelect)
                            {
                                onItemClick(item);
                            }
                            continue;
                        }
						if(item.GoodsInfo.starSoul[0].smeltLvl > Singleton<SoulStarMode>.Instance.StarStrenLevelSelect)
                        {
                            if (!shouldSelect)
                            {
                                onItemClick(item);
                            }
                            continue;
                        }
                        SysItemVo itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(item.GoodsInfo.goodsId);
                        // The star value is the item's value field parsed as a byte; goods above
                        // StarStrenStarSelect are left as they are.
                        if (byte.Parse(itemVo.value) > Singleton<SoulStarMode>.Instance.StarStrenStarSelect)
                        {
                            continue;
                        }
                        SoulStarStren soulStarStren = (SoulStarStren)subView;
                        bool isMaxLevel = Singleton<SoulStarMode>.Instance.isMaxLevel(equipPos);
                        if (isStrenFull || isMaxLevel)
                        {
                            continue;
                        }
                        if(equipPos.starSoulLvl >= Singleton<SoulStarMode>.Instance.getMaxSoulStarLvl())
                        {
                            continue;
                        }
                        if(shouldSelect)
                        {
                            addMaterial(item.GoodsInfo);
                            NGUITools.SetActive(selectIcon, shouldSelect);
                        }
                        isStrenFull = soulStarStren.updateMaterials(strenMaterials);
                    }
                }
                // updateList on the next pass draws this page, clamping it if the list shrank.
                curPage++;
            }
            curPage = 1;
            updateList();
        }

        /// <summary>
        /// Moves the selection to the clicked slot, then branches on winType. Strengthen refuses
        /// locked goods, or a full or maxed equip, with a message, and otherwise toggles the goods
        /// in strenMaterials and keeps the new full flag. The refine group selects the goods again.
        /// The equip panel tries to put the goods on.
        /// </summary>
        public void onItemClick(ItemContainer item)
        {
            if (curSelectItem != null)
            {
                NGUITools.SetActive(curSelectItem.highLight, false);
            }
            curSelectItem = item;
            curSelectedGoods = item.GoodsInfo;
            if (winType == WindowType.soulStarStren)
            {
                if (curSelectedGoods.starSoul[0].isLocked)
                {
					MessageManager.Show(LanguageManager.GetWord("SoulStarView_200"));
                    return;
                }
                SoulStarStren soulStarStren = (SoulStarStren)subView;
                bool isMaxLevel = Singleton<SoulStarMode>.Instance.isMaxLevel(equipPos);
                if (isStrenFull || isMaxLevel)
                {
					MessageManager.Show(LanguageManager.GetWord("SoulStarView_100"));
                    return;
                }
                if (equipPos.starSoulLvl >= Singleton<SoulStarMode>.Instance.getMaxSoulStarLvl())
                {
					MessageManager.Show(LanguageManager.GetWord("SoulStarView_100"));
                    return;
                }
                UISprite select = NGUITools.FindInChild<UISprite>(item.gameObject, "selectIcon");
                bool activeSelf = !select.gameObject.activeSelf;
                if (activeSelf)
                {
                    addMaterial(curSelectedGoods);
                }
                else
                {
                    removeMaterials(curSelectedGoods);
                }
                NGUITools.SetActive(select, activeSelf);
                isStrenFull = soulStarStren.updateMaterials(strenMaterials);
            }
            else if (winType == WindowType.soulStarRefine || winType == WindowType.soulStarFumo || winType == WindowType.soulStarCarve)
            {
                updateRefineGoods();
            }
            else
            {
				// Collects the tiles of every equipped soul at its pos, then tries the positions
				// of the clicked soul's level in order. If an equipped soul covers {1,2}, a
				// position {1,4} is blocked and {3,6} fits, so the put-on request is sent. With no
				// positions at all, isAvailable stays true.
				int level = curSelectedGoods.starSoul [0].smeltLvl;
				List<PCustomDataType.PEquipStarSoul> equipList = equipPos.equipStarSoul;
				List<int> filledGrids = new List<int> ();
				foreach (PCustomDataType.PEquipStarSoul es in equipList) {
					int[][] grids = Singleton<SoulStarMode>.Instance.getSoulGridByLevel (es.smeltLvl);
					int[] curGrid = grids [es.pos - 1];
					foreach (int i in curGrid) {
						filledGrids.Add (i);
					}
				}

				int[][] gs = Singleton<SoulStarMode>.Instance.getSoulGridByLevel (level);

				// One-based index of the position being tested, raised after each blocked
				// position.
				byte p = 1;
				bool isAvailable = true;
				foreach (int[] ag in gs) {
					isAvailable = true;
					foreach (int j in ag) {
						if (filledGrids.Contains (j)) {
							isAvailable = false;
							break;
						}
					}
					if (isAvailable) {
						break;
					}
					p++;
				}

				if (isAvailable) {
					Singleton<SoulStarControl>.Instance.requestPutOn (true, equipPos.pos, curSelectedGoods.id);
				} else {
					MessageManager.Show(LanguageManager.GetWord("SoulStarView_300"));
				}
            }
        }
        /// <summary>
        /// Switches on the selected slot's highlight and passes its goods, or null, to the active
        /// panel. It then shows only that goods on the board: level 5 at position 5, any other
        /// level at position 1.
        /// </summary>
        void updateRefineGoods()
        {
            curSelectedGoods = null;
            if (curSelectItem != null)
            {
                NGUITools.SetActive(curSelectItem.highLight, true);
                curSelectedGoods = curSelectItem.GoodsInfo;
            }
            ((ISoulStarSubView)subView).updateView(curSelectedGoods);
            clearSouls();
            if(curSelectedGoods == null)
            {
                return;
            }
            SysItemVo soulStarVo = BaseDataMgr.instance.GetDataById<SysItemVo>((int)curSelectedGoods.goodsId);
            int level = curSelectedGoods.starSoul[0].smeltLvl;
            byte color = curSelectedGoods.starSoul[0].carveColor;
            // Level 5 goes to position 5 and every other level to position 1, which gives each its
            // own layout on the board.
            if (level == 5)
            {
                addSoul(5, soulStarVo.icon, level, color);
            }
            else
            {
                addSoul(1, soulStarVo.icon, level, color);
            }
        }
        /// <summary>
        /// Skips goods whose id is already listed, so strenMaterials never holds duplicates.
        /// </summary>
        void addMaterial(PCustomDataType.PGoods goods)
        {
            foreach (PCustomDataType.PGoods p in strenMaterials)
            {
                if (p.id == goods.id)
                {
                    return;
                }
            }
            strenMaterials.Add(goods);
        }

        /// <summary>
        /// Removes the first entry with a matching id; an id not in the list changes nothing.
        /// </summary>
        void removeMaterials(PCustomDataType.PGoods goods)
        {
            for (int i = 0; i < strenMaterials.Count; i++)
            {
                if (strenMaterials[i].id == goods.id)
                {
                    strenMaterials.RemoveAt(i);
                    break;
                }
            }
        }

        /// <summary>
        /// CancelUpdateHandler removes the handler with a new delegate instance; this works because
        /// C# delegate removal matches on target and method.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<SoulStarMode>.Instance.dataUpdatedWithParam += new DataUpateHandlerWithParam(DataUpdatedWithParam);
        }

        public override void CancelUpdateHandler()
        {
            Singleton<SoulStarMode>.Instance.dataUpdatedWithParam -= new DataUpateHandlerWithParam(DataUpdatedWithParam);
        }

        /// <summary>
        /// Only events from the SoulStarMode singleton are handled. Codes 1 and 2 refresh the
        /// panel, 5 replaces a slot's goods and lock, 6 sets isPopTip and 4 clears the materials.
        /// Code 3 redraws the list and, in the refine group, first moves to the selected goods'
        /// page and selects it again.
        /// </summary>
        void DataUpdatedWithParam(object sender, int code, object data)
        {
            if (sender == Singleton<SoulStarMode>.Instance)
            {
                switch (code)
                {
                    case 1:
                    case 2:
                        if (winType == WindowType.soulStarRefine || winType == WindowType.soulStarFumo || winType == WindowType.soulStarCarve)
                        {
                            ((ISoulStarSubView)subView).updateView(curSelectedGoods);
                        }
                        else
                        {
                            ((ISoulStarSubView)subView).updateView(null);
                        }
                        break;
                    case 5:
                        PCustomDataType.PGoods goods = (PCustomDataType.PGoods)data;
                        foreach (ItemContainer item in items)
                        {
                            if (item.GoodsInfo != null && item.GoodsInfo.id == goods.id)
                            {
                                item.GoodsInfo = goods;
						        if (winType == WindowType.soulStarStren || winType == WindowType.soulStarRefine || winType == WindowType.soulStarFumo)
                                {
							        NGUITools.FindChild(item.gameObject, "lock").SetActive(goods.starSoul[0].isLocked); 
                                }
                                break;
                            }
                        }
                        break;
                    case 6:
                        isPopTip = true;
                        break;
                    case 4:
                        clearMaterials();
                        break;
                    case 3:
                        // This local shadows the field. It stays 0 outside the refine group, or
                        // when the model gives no positive page, and then the field's page is
                        // kept.
                        int curPage = 0;
                        if (winType == WindowType.soulStarRefine || winType == WindowType.soulStarFumo || winType == WindowType.soulStarCarve)
                        {
                            if (curSelectedGoods != null)
                            {
                                if (winType == WindowType.soulStarFumo || winType == WindowType.soulStarCarve)
                                {
                                    curPage = Singleton<SoulStarMode>.Instance.getFumoPageById(curSelectedGoods.id, winType == WindowType.soulStarFumo);
                                }
                                else
                                {
                                    curPage = Singleton<SoulStarMode>.Instance.getPageById(curSelectedGoods.id);
                                }
                                if (curPage > 0)
                                {
                                    this.curPage = curPage;
                                }
                            }


                        }
                        updateList();
                        if (winType == WindowType.soulStarRefine || winType == WindowType.soulStarFumo || winType == WindowType.soulStarCarve)
                        {
                            // Uses the local page: the goods is selected again only when a page
                            // was found for it.
                            if (curPage > 0 && curSelectedGoods != null)
                            {
                                ItemContainer selectItem = items.Find((ItemContainer item) => {
                                    return item.GoodsInfo != null && item.GoodsInfo.id == curSelectedGoods.id;
                                });
                                if (selectItem != null)
                                {
                                    if (curSelectItem != null)
                                    {
                                        NGUITools.SetActive(curSelectItem.highLight, false);
                                    }
                                    curSelectItem = selectItem;
                                }
                            }
                            updateRefineGoods();
                        }
                        break;
                }
            }
        }
    }
}
