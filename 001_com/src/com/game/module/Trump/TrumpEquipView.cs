/*
 * Drives the pet equipment window. Four equip slots sit on the left, and on the right a two-page
 * grid of 25 bag cells shows TrumpEquipMode.PetEquipList by list index (page * 25 + cell).
 * OpenView(vo) must set currentTrump before the window opens, because the refresh methods, wear
 * requests and tips all read it. The view listens to TrumpMode and TrumpEquipMode through
 * DataUpdated and redraws slots, cells and capacity when their codes arrive. When IsOtherPet is
 * set, no bag cells are built and the actions that change equipment are hidden.
 */
using UnityEngine;
using Com.Game.Module;
using com.game.data;
using System.Collections.Generic;
using Com.Game;
using com.game.manager;
using com.game.Public.Message;
using com.game.utils;
using com.game.vo;
using com.game.module.Contract;
using com.game.module.Bag;
using com.game.Public.Rules;
using System;
using com.game.Public.Confirm;
using com.game.module.test;
using PCustomDataType;
using XLua;

namespace Com.Game.Module.Trump
{
    [Hotfix]
    class TrumpEquipView : BaseView<TrumpEquipView>
    {
        public TrumpVo currentTrump = null;

        private UIScrollView scrollView;
        private UICenterOnChild centerOnChild;
        private UILabel lab_capacity;
        private UILabel lab_attDesc1, lab_attDesc2;
        private Button btn_Composite;
        private Button btn_WearAll;
        private GameObject notSelfObj;

        private UIGrid pageViewGrid;
        private GameObject gridGOTemplete;
        /// <summary>
        /// Maps a page index (0 or 1) to the cloned page object that builds its cells.
        /// </summary>
        private Dictionary<int, ItemAsynCreater> pageViewDic = new Dictionary<int, ItemAsynCreater>();
        /// <summary>
        /// Maps an absolute cell position to its cell. Each position is added once, because
        /// InitPageGrid builds each page at most once and Dictionary.Add throws on a repeated key.
        /// </summary>
        private Dictionary<int, BagItemView> posDic = new Dictionary<int, BagItemView>();
        public PGoods currentGoods = null;
        /// <summary>
        /// Cells per page. The list index is page * 25 + cell, e.g. page 1, cell 3 gives index 28.
        /// </summary>
        const int PageItemNum = 25;
        private List<ItemContainer> equipList = new List<ItemContainer>();
        /// <summary>
        /// Records which pages have already been built, so that moving back and forth never builds
        /// a page twice.
        /// </summary>
        private Dictionary<int, bool> gridInitedDic = new Dictionary<int, bool>();

        vp_Timer.Handle rightClickHandle = new vp_Timer.Handle();
        vp_Timer.Handle leftClickHandle = new vp_Timer.Handle();

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }
        public override int panelID
        {
            get { return 217; }
        }

        /// <summary>
        /// Read from TrumpOperationView on every access, so it follows whichever pet that view is
        /// showing.
        /// </summary>
        private bool IsOtherPet
        {
            get
            {
                return Singleton<TrumpOperationView>.Instance.IsOtherPet;
            }
        }

        /// <summary>
        /// pageViewGrid and gridGOTemplete must be found before InitPage clones pages from them.
        /// The template is turned off so only the clones show, and the grid is disabled because
        /// InitPage places each page by hand.
        /// </summary>
        protected override void Init()
        {
            FindInChild<UIWidgetContainer>("left/rule").onClick = (GameObject o) =>
            {
                RulesView.instance.ShowWindow(panelID);
            };

            scrollView = FindInChild<UIScrollView>("right/content");
            pageViewGrid = FindInChild<UIGrid>("right/content/PageView");
            pageViewGrid.enabled = false;
            gridGOTemplete = FindChild("right/content/PageView/grid");
            gridGOTemplete.SetActive(false);
            lab_capacity = FindInChild<UILabel>("right/lab_capacity");
            lab_attDesc1 = FindInChild<UILabel>("left/att/attDesc1");
            lab_attDesc2 = FindInChild<UILabel>("left/att/attDesc2");
            notSelfObj = FindChild("right/notSelf");
            centerOnChild = pageViewGrid.GetComponent<UICenterOnChild>();
            centerOnChild.onCenterFinish = OnCenterFinish;
            btn_WearAll = FindInChild<Button>("right/btn_WearAll");
            btn_WearAll.onClick = OnWaarAll;
            btn_Composite = FindInChild<Button>("right/btn_Composite");
            btn_Composite.onClick = OnComposite;
            InitPage();

            // The page buttons are named "1" and "2". OnPageBtnClick subtracts one from the name
            // to get the page index.
            for (int i = 0; i < 2; i++)
            {
                FindInChild<Button>("right/pageBar/" + (i + 1)).onClick = OnPageBtnClick;
            }
            GetLeftItemList();
        }

        /// <summary>
        /// ContractMode collects the upgrade entries from the equipment list and adds the gold they
        /// need into needGold through the ref argument. An empty result shows a message. Otherwise
        /// a confirm box shows the cost, in green when the player's gold covers it and in red when
        /// it does not, and OK sends the composite request.
        /// </summary>
        void OnComposite(GameObject go)
        {
            ulong needGold = 0;
            List<POneKeyGemUpgrade> list = ContractMode.GetGemUpgradeList(Singleton<TrumpEquipMode>.Instance.PetEquipList,10, ref needGold);
            if (list.Count == 0)
            {
                MessageManager.Show(LanguageManager.GetWord("TrumpEquipView_2500"), MessageManager.ShowType.NORMAL);
                return;
            }
            ConfirmMgr.Instance.ShowOkCancelAlert(LanguageManager.GetWord("GemView_600") + ColorUtils.GetColorText(MeVo.instance.gold >= needGold?"[09C600]":"[FF0001]", needGold.ToString()) + LanguageManager.GetWord("GemView_700"), "OK_CANCEL", () => {

                Singleton<ContractControl>.Instance.ReqComposite(list);
            }, NGUIText.Alignment.Automatic);
        }
        void OnWaarAll(GameObject go)
        {
            Singleton<TrumpControl>.Instance.SendWaarAll((uint)currentTrump.Id);
        }

        /// <summary>
        /// Left slots are named "1" to "4". equipList index i stands for item subtype i + 1, a
        /// mapping that UpdateEquipInfo and OnEquipClick both depend on.
        /// </summary>
        void GetLeftItemList()
        {
            equipList.Clear();
            for (int i = 1; i <= 4; i++)
            {
                ItemContainer container = NGUITools.AddMissingComponent<ItemContainer>(FindChild("left/" + i)).initContainer();
                container.highLight = FindInChild<UISprite>("left/" + i + "/hightlight");
                equipList.Add(container);
            }

            InitDefalutEquipItem();
        }
        /// <summary>
        /// Resets every slot to empty with its markers hidden and re-binds the click, so each
        /// refresh starts from a blank state.
        /// </summary>
        void InitDefalutEquipItem()
        {
            for (int i = 0; i < equipList.Count; i++)
            {
                ItemContainer container = equipList[i];
                container.Clear();
                container.setTipsActive(false);
                container.onClick = OnEquipClick;
                NGUITools.FindChild(container.gameObject, "jiantou").SetActive(false);
                NGUITools.FindChild(container.gameObject, "add").SetActive(false);
            }
        }
        /// <summary>
        /// For each empty slot, shows the "add" marker when the list holds an item of subtype i + 1
        /// that the pet's level allows. The rule is level &gt;= item lvl * 10, so an lvl 3 item
        /// needs level 30. The marker stays hidden for another player's pet.
        /// </summary>
        void UpdateEquipInfo()
        {
            if (currentTrump == null)
            {
                return;
            }

            InitDefalutEquipItem();
            int[] files = new int[4];
            int minLv = int.MaxValue;
            for (int i = 0; i < equipList.Count; i++)
            {
                ItemContainer container = equipList[i];
                if (container.GoodsId == 0)
                {
                    NGUITools.FindChild(container.gameObject, "jiantou").SetActive(false);
                    NGUITools.FindChild(container.gameObject, "pos").SetActive(true);
                    foreach (PGoods goods in Singleton<TrumpEquipMode>.Instance.PetEquipList)
                    {
                        SysItemVo vo = BaseDataMgr.instance.GetDataById<SysItemVo>(goods.goodsId);
                        if (vo != null && vo.subtype - 1 == i && currentTrump.Level >= vo.lvl * 10)
                        {
                            NGUITools.FindChild(container.gameObject, "add").SetActive(!IsOtherPet);
                            break;
                        }
                    }

                }
            }
            string desc = string.Empty;
           
            lab_attDesc2.text = desc;
        }

        /// <summary>
        /// For an empty slot, it finds the slot's subtype from its place in equipList. It then
        /// picks the highest-lvl owned item of that subtype the pet may wear and sends a wear
        /// request with that entry's instance id. Example: lvl 2 and lvl 4 items on a level 35 pet
        /// pick lvl 2, since lvl 4 needs 40. When items tie, the first one found is kept, and
        /// nothing is sent when no item qualifies. A filled slot opens its tips instead, with no
        /// buttons for another player's pet.
        /// </summary>
        void OnEquipClick(GameObject obj)
        {
            ItemContainer container = obj.GetComponent<ItemContainer>();
            SysItemVo itemVo = container.ItemVo;
            if (itemVo == null)
            {
                if (IsOtherPet)
                {
                    return;
                }
                int subType = 0;
                for (int i = 0; i < equipList.Count; i++)
                {
                    if (equipList[i]==container)
                    {
                        subType = i + 1;
                        break;
                    }
                }
                SysItemVo vo = null;
                uint seleGoodsId = 0;
                foreach (PGoods goods in Singleton<TrumpEquipMode>.Instance.PetEquipList)
                {
                    SysItemVo _itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(goods.goodsId);
                    if (_itemVo != null && subType == _itemVo.subtype)
                    {
                        if (vo == null || vo.lvl < _itemVo.lvl)
                        {
                            if (currentTrump.Level >= _itemVo.lvl * 10)
                            {
                                vo = _itemVo;
                                seleGoodsId = goods.id;
                            }
                                    
                        }

                    }

                }
                if (seleGoodsId != 0)
                {
                    Singleton<TrumpControl>.Instance.SendWearPetEquip((uint)currentTrump.Id, seleGoodsId);
                }
            }else
            {
                    
                Singleton<PetEquipTipsView>.Instance.OpenViewById((uint)currentTrump.Id,(uint)itemVo.id,0 ,IsOtherPet? EquiptTipsState.NoBtns: EquiptTipsState.EquipListShow);
            }
        }

        /// <summary>
        /// Clones the template once per page, names the clones "0" and "1" (OnCenterFinish parses
        /// these names) and offsets each by one cellWidth. Page 0 is filled at once so it shows
        /// immediately, and page 1 is filled asynchronously. For another player's pet no cells are
        /// created.
        /// </summary>
        void InitPage()
        {
            posDic.Clear();
            for (int i = 0; i < 2; i++)
            {
                GameObject go = NGUITools.AddChild(pageViewGrid.gameObject, gridGOTemplete);
                go.SetActive(true);
                go.name = i.ToString();
                go.transform.localPosition = new Vector3(i * pageViewGrid.cellWidth, 0, 0);
                ItemAsynCreater creater = go.AddComponent<ItemAsynCreater>();
                creater.itemTemplete = NGUITools.FindChild(go, "item");
                pageViewDic.Add(i, creater);
                creater.grid.enabled = false;
            }

            if (IsOtherPet)
            {
                return;
            }
            InitPageGrid(0,false);
            InitPageGrid(1);
        }

        /// <summary>
        /// Page numbers outside 0..1 are ignored, so ChangePage(1) asking for page 2 does nothing.
        /// The page is marked before its cells are requested.
        /// </summary>
        void InitPageGrid(int page,bool isAsyn=true)
        {
            if (page < 0 || page >= 2)
            {
                return;
            }
            if (gridInitedDic.ContainsKey(page))
            {
                return;
            }
            gridInitedDic.Add(page, true);
            ItemAsynCreater creater = pageViewDic[page];
            for (int i = 0; i < PageItemNum; i++)
            {
                com.game.Public.core.Tuple<UIGrid, int, int> tuple = new com.game.Public.core.Tuple<UIGrid, int, int>(creater.grid, i, page);
                if (isAsyn)
                {
                    creater.AddAsyn<BagItemView>(OnAddComplete, tuple);
                }
                else
                {
                    creater.Add<BagItemView>(OnAddComplete, tuple);
                }
            }
        }
        /// <summary>
        /// The tuple carries (grid, cell index, page). The column is index % maxPerLine and the row
        /// is index / maxPerLine in integer division. x is shifted left by cellWidth * maxPerLine /
        /// 2.5. Example with maxPerLine 5 and cellWidth 100: cell 7 gets column 2, so x = 200 - 200
        /// = 0, and row 1, so y = -cellHeight. A position past the end of the list gets a null
        /// entry and shows as empty.
        /// </summary>
        void OnAddComplete(BagItemView itemView, object parm)
        {
            com.game.Public.core.Tuple<UIGrid, int, int> tuple = (com.game.Public.core.Tuple<UIGrid, int, int>)parm;
            float x = ((tuple.item2 % tuple.item1.maxPerLine) * tuple.item1.cellWidth - tuple.item1.cellWidth * tuple.item1.maxPerLine / 2.5f);
            itemView.transform.localPosition = new Vector3(x, tuple.item2 / tuple.item1.maxPerLine * -tuple.item1.cellHeight, 0);
            itemView.transform.localScale = Vector3.one * 0.65f;
            itemView.name = tuple.item2.ToString();
            itemView.OnClickHandler = ShowRightTips;
            int pos = tuple.item3 * PageItemNum + tuple.item2;
            itemView.pos = pos;
            itemView.isLock = false;
            PGoods goods = null;
            if (Singleton<TrumpEquipMode>.Instance.PetEquipList.Count > pos)
            {
                goods = Singleton<TrumpEquipMode>.Instance.PetEquipList[pos];
            }

            itemView.SetInfo(goods);

            posDic.Add(itemView.pos, itemView);
        }

        /// <summary>
        /// Empty cells do nothing. The compare view opens when GetPetEquip returns an item for this
        /// subtype; otherwise the plain bag tips open for this entry.
        /// </summary>
        private void ShowRightTips(BagItemView cell)
        {
            ItemContainer item = cell.item;

            if (item.GoodsId!=0)
            {
                currentGoods = cell.pGoods;
                if (Singleton<TrumpEquipMode>.Instance.GetPetEquip(currentTrump.pTrump,cell.item.ItemVo.subtype)!=null)
                {
                    Singleton<PetEquipTipsCompareView>.Instance.OpenView(cell.item.ItemVo, cell.item.Id, currentTrump.pTrump);
                }
                else
                {
                    Singleton<PetEquipTipsView>.Instance.OpenViewById((uint)currentTrump.Id, cell.pGoods.goodsId, cell.pGoods.id, EquiptTipsState.BagShow);
                }
            }
        }
        /// <summary>
        /// Shows the list count against the fixed total written in the label.
        /// </summary>
        void UpdateCapacity()
        {
            lab_capacity.text = Singleton<TrumpEquipMode>.Instance.PetEquipList.Count + "/50"; 
        }

        void HideOtherPet()
        {
            notSelfObj.SetActive(IsOtherPet);
            lab_capacity.SetActive(!IsOtherPet);
            btn_Composite.SetActive(!IsOtherPet);
            btn_WearAll.SetActive(!IsOtherPet);
            scrollView.gameObject.SetActive(!IsOtherPet);
            FindChild("right/pageBar").SetActive(!IsOtherPet);
        }

        /// <summary>
        /// Inactive objects are ignored. The page index comes from the object's name, and a name
        /// that is not a number is logged instead of thrown.
        /// </summary>
        void OnCenterFinish()
        {
            if (!centerOnChild.centeredObject.activeSelf)
            {
                return;
            }
            try
            {
                int page = (int.Parse(centerOnChild.centeredObject.name));
                ChangePage(page);
            }
            catch (Exception)
            {
                Debug.Log("ChangePage error:" + centerOnChild.centeredObject.name);
            }
        }

        int _pageIndex = 0;

        /// <summary>
        /// Remembered so its highlight can be cleared when another page is selected.
        /// </summary>
        Button currPageBtn = null;

        /// <summary>
        /// Swaps the button highlight, makes sure this page and the next are built, and recenters
        /// only when the page is not already the centered one. A call that comes from
        /// OnCenterFinish therefore does not move the view again.
        /// </summary>
        public void ChangePage(int page)
        {
            _pageIndex = page;
            if (currPageBtn != null)
            {
                currPageBtn.background.SetActive(true);
                currPageBtn.highLight.SetActive(false);
            }
            currPageBtn = FindInChild<Button>("right/pageBar/" + (page + 1));
            if (currPageBtn != null)
            {
                currPageBtn.background.SetActive(false);
                currPageBtn.highLight.SetActive(true);
            }
            InitPageGrid(page);
            InitPageGrid(page + 1);
            if (centerOnChild.centeredObject != pageViewDic[page].gameObject)
            {
                centerOnChild.CenterOn(pageViewDic[page].transform);
            }
        }

        /// <summary>
        /// Re-reads every built cell from the list by its pos, since entries may have shifted after
        /// a merge or removal. guideButton ends up as the first non-empty cell visited.
        /// </summary>
        public void UpdateGoodsInfo()
        {
            guideButton = null;
            foreach (BagItemView slot in posDic.Values)
            {
                PGoods goods = null;
                if (Singleton<TrumpEquipMode>.Instance.PetEquipList.Count > slot.pos)
                {
                    goods = Singleton<TrumpEquipMode>.Instance.PetEquipList[slot.pos];
                }

                slot.isLock = false;
                if (goods != null && guideButton == null)
                {
                    guideButton = slot.item;
                }

                slot.SetInfo(goods);
            }
        }

        void OnPageBtnClick(GameObject go)
        {
            int page = int.Parse(go.name) - 1;
            ChangePage(page);
        }

        /// <summary>
        /// The head info and slots need currentTrump, so OpenView(vo) must have set it first.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            updateAll();
            UpdateEquipInfo();
            UpdateCapacity();
            HideOtherPet();
        }

        public void OpenView(TrumpVo vo)
        {
            currentTrump = vo;
            OpenView();
        }
        private void updateAll()
        {
            Singleton<TrumpInfoView>.Instance.setTrumpHeadInfo(FindChild("left/topleft"), currentTrump);
        }

        #region 数据更新相关
        public override void RegisterUpdateHandler()
        {
            Singleton<TrumpMode>.Instance.dataUpdated += new DataUpateHandler(DataUpdated);
            Singleton<TrumpEquipMode>.Instance.dataUpdated += new DataUpateHandler(DataUpdated);
        }

        public override void CancelUpdateHandler()
        {
            Singleton<TrumpMode>.Instance.dataUpdated -= new DataUpateHandler(DataUpdated);
            Singleton<TrumpEquipMode>.Instance.dataUpdated -= new DataUpateHandler(DataUpdated);
        }

        /// <summary>
        /// A trump update refetches currentTrump by id, so later reads see the new data. An
        /// equipment update redraws the cells, capacity and slot markers. Other senders and codes
        /// are ignored.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            if (sender == (object)Singleton<TrumpMode>.Instance)
            {
                if (code == TrumpMode.UpdatedTrump)
                {
                    currentTrump = Singleton<TrumpMode>.Instance.GetTrumpById((uint)currentTrump.Id);
                    updateAll();
                    UpdateEquipInfo();
                }
            }
            else if (sender == (object)Singleton<TrumpEquipMode>.Instance && code == TrumpEquipMode.UpdatePetEquip)
            {
                UpdateGoodsInfo();
                UpdateCapacity();
                UpdateEquipInfo();
            }
        }

		#endregion
	}
}
