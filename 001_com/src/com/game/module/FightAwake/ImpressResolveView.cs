/*
 * Lets the player pick imprint items from the bag and send them off to be resolved, showing how
 * much essence the picks would add. The view builds one grid cell per entry in
 * ImpressMode.BagList, each wrapped by an ImpressResolveItem, and keeps the picked item ids in
 * resolveList. Six colour toggles and per-cell clicks both go through ButtonEventClick, which
 * edits resolveList and then redraws the grid and the essence labels. The resolve button passes
 * resolveList to ImpressControl. After ImpressMode raises code 2 or 3, a redraw is scheduled 0.6
 * seconds later.
 */
namespace com.game.module.FightAwake{
    using UnityEngine;
    using com.game.module.test;
    using System.Collections.Generic;
    using PCustomDataType;
    using com.game.data;
    using com.game.manager;
    using com.game.consts;
    using com.game.Public.UICommon;
    using com.game.module.Role;
using com.game.Public.Confirm;
    
    /// <summary>
    /// Screen for choosing bag items to resolve; ImpressResolveItem reaches its resolveList and
    /// ButtonEventClick through the Singleton instance.
    /// </summary>
    public class ImpressResolveView : BaseView<ImpressResolveView>
    {
        /// <summary>
        /// Six colour filter buttons; each click toggles its checkmark and picks or unpicks every
        /// bag item of colour 1 to 6.
        /// </summary>
        private Button whiteBtn;
        private Button greenBtn;
        private Button blueBtn;
        private Button purpleBtn;
        private Button orangeBtn;
        private Button redBtn;

        /// <summary>
        /// Checkmark objects under each colour button; their active state is the toggle state
        /// passed on to ButtonEventClick.
        /// </summary>
        private GameObject whiteHH;
        private GameObject greenHH;
        private GameObject blueHH;
        private GameObject purpleHH;
        private GameObject orangeHH;
        private GameObject redHH;
        private UILabel currentFragmentNum;
        private UILabel nextFragmentNum;
        private UISprite FragmentIcon;
        
        /// <summary>
        /// Instance ids (PGoods.id, not goodsId) of the picked bag items, in pick order; this is
        /// what the resolve request sends.
        /// </summary>
        public List<uint> resolveList = new List<uint>();
        /// <summary>
        /// Grid cells whose item was picked at redraw time; cleared only on open and on a code 3
        /// update.
        /// </summary>
        public List<GameObject> resolveGoList = new List<GameObject>();
        public override ViewLayer layerType{get{return ViewLayer.NoneLayer;}}
        public override bool isDestroy{get{return false;}}
        UIScrollView ScrollView;
        UIGrid Grid;
        GameObject Go;
        UIGrid CutGrid;
        GameObject CutGo;
        /// <summary>
        /// Wires the widgets once; the grid templates Go and CutGo stay as children of their grids,
        /// so they are reused as the first cells.
        /// </summary>
        protected override void Init()
        {
            whiteBtn = this.FindInChild<Button>("White");
            greenBtn = this.FindInChild<Button>("Green");
            blueBtn = this.FindInChild<Button>("Blue");
            purpleBtn = this.FindInChild<Button>("Purple");
            orangeBtn = this.FindInChild<Button>("Orange");
            redBtn = this.FindInChild<Button>("Red");
            
            whiteHH = FindChild("White/checkmark");
            greenHH = FindChild("Green/checkmark");
            blueHH = FindChild("Blue/checkmark");
            purpleHH = FindChild("Purple/checkmark");
            orangeHH = FindChild("Orange/checkmark");
            redHH = FindChild("Red/checkmark");
            
            whiteBtn.onClick = whiteBtnClick;
            greenBtn.onClick = greenBtnClick;
            blueBtn.onClick = blueBtnClick;
            purpleBtn.onClick = purpleBtnClick;
            orangeBtn.onClick = orangeBtnClick;
            redBtn.onClick = redBtnClick;
            currentFragmentNum = this.FindInChild<UILabel>("Fragment/currentFragmentNum");
            nextFragmentNum = this.FindInChild<UILabel>("Fragment/nextFragmentNum");
            FragmentIcon = this.FindInChild<UISprite>("Fragment/icon");
            
            ScrollView = this.FindInChild<UIScrollView>("ScrollView");
            Grid = this.FindInChild<UIGrid>("ScrollView/Grid");
            Go = FindChild("ScrollView/Grid/resolveItem");
            CutGrid = this.FindInChild<UIGrid>("ScrollView/Grid1");
            CutGo = FindChild("ScrollView/Grid1/cut-off rule");
            
            btn_AllResolve = this.FindInChild<Button>("btn_AllResolve");
            btn_AllResolve.onClick = (o) => {
                // An empty pick list shows a message instead of sending a request.
                if (resolveList.Count <= 0) {
                    com.game.Public.Message.MessageManager.Show(LanguageManager.GetWord("ImpressResolveView_100"),com.game.Public.Message.MessageManager.ShowType.NORMAL);
                    return;
                }
                Singleton<ImpressControl>.Instance.GetImprintResolve(resolveList);
            };
        }
        private Button btn_AllResolve; 
        protected override void HandleAfterOpenView() 
        {
            // Each opening starts with nothing picked and all colour checkmarks off, so the
            // toggles match the empty list.
            resolveList.Clear();
            resolveGoList.Clear();
            greenHH.SetActive(false);
            whiteHH.SetActive(false);
            blueHH.SetActive(false);
            purpleHH.SetActive(false);
            redHH.SetActive(false);
            orangeHH.SetActive(false);
            UpdateResolveView(true);
            UpdateFragmentNum();
        }
        protected override void HandleBeforeCloseView()
        {
            base.HandleBeforeCloseView();
            // Drops any delayed redraw queued by DataUpdated so it cannot run against a closed
            // view.
            vp_Timer.CancelAll("TimeUpdateByDate");
        }
        /// <summary>
        /// Syncs the grid to BagList by reusing existing children, creating more from the template
        /// when short, and hiding the surplus; e.g. 3 children and 5 goods reuse 3 and create 2,
        /// while 5 children and 2 goods fill 2 and hide 3.
        /// </summary>
        void UpdateResolveView(bool reserScrollview = false)
        {
            List<PGoods> goodsList = Singleton<ImpressMode>.Instance.BagList;	// setitemfor in package
            int rowNum = goodsList.Count;// for row
            // Runs to the larger of the child count and the goods count so that both the creating
            // and the hiding cases are covered.
            for (int row = 0; row < Grid.transform.childCount || row < rowNum; ++row)
            {
                GameObject item = null;
                if (row < Grid.transform.childCount)
                {
                    item = Grid.transform.GetChild(row).gameObject;
                    item.SetActive(true);
                }
                else
                {
                    item = GameObject.Instantiate(Go) as GameObject;
                    item.transform.parent = Grid.transform;
                    item.transform.localPosition = Vector3.zero;
                    item.transform.localScale = Vector3.one;
                }
                if (row < rowNum)
                {
                    // A new wrapper is built on every redraw; it looks up the cell's widgets again
                    // and replaces the cell's click handler.
                    ImpressResolveItem columnScript = new ImpressResolveItem(item);
                    SysItemVo sysItemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(goodsList[row].goodsId);
                    columnScript.SetDate(sysItemVo, goodsList[row]);
                    // Hides the cell's child named "70002" each time the cell is filled.
                    NGUITools.FindChild(item, "70002").gameObject.SetActive(false);
                    if (resolveList.Contains(goodsList[row].id))
                    {
                        resolveGoList.Add(item);
                    }
                }
                else
                {
                    item.SetActive(false);
                }
            }
            // Reposition lays out the newly shown or hidden cells; the scroll reset happens only
            // when the caller asks, so a pick keeps the scroll place.
            Grid.Reposition();
            if (reserScrollview) {
                ScrollView.ResetPosition();
            }
            Updatecutoff(goodsList);
        }
        
        /// <summary>
        /// Shows one separator per full row of four items, using integer division: 10 items give 2
        /// separators, 3 items give none. Extra separator objects are made from CutGo or hidden in
        /// the same way as the item cells.
        /// </summary>
        void Updatecutoff(List<PGoods> goodsList)
        {
            List<PGoods> goodsLists = goodsList;
            int xCells = 4;
            int yCells = goodsLists.Count / xCells;

            for (int x = 0; x < CutGrid.transform.childCount || x < yCells; ++x)
            {
                GameObject item = null;
                if (x < CutGrid.transform.childCount)
                {
                    item = CutGrid.transform.GetChild(x).gameObject;
                }
                else
                {
                    item = GameObject.Instantiate(CutGo) as GameObject;
                    item.transform.parent = CutGrid.transform;
                    item.transform.localPosition = Vector3.zero;
                    item.transform.localScale = Vector3.one;
                }
                if (x < yCells)
                {
                    item.SetActive(true);
                }
                else
                {
                    item.SetActive(false);
                }
            }
            CutGrid.Reposition();
        }
        
        /// <summary>
        /// Shows the current essence count and the gain if every picked item were resolved.
        /// </summary>
        void UpdateFragmentNum()
        {
            currentFragmentNum.text = Singleton<ImpressMode>.Instance.EssenceNum.ToString();
            // The icon comes from the item data record 900007; if the atlas has no sprite by that
            // icon name, it falls back to "100000".
            SysItemVo vo = BaseDataMgr.instance.GetDataById<SysItemVo>(900007);
            FragmentIcon.atlas = GetAtlasFromeIconId((uint)vo.id);
            FragmentIcon.spriteName = vo.icon.ToString();
            if (FragmentIcon.atlas.GetSprite(vo.icon.ToString()) == null)
            {
                FragmentIcon.spriteName = "100000";    
            }
            
            
            // Gain is the sum over the picked ids of the item's numeric value times the stack
            // count; e.g. value "5" with count 3 plus value "2" with count 1 shows "+17".
            int reFragmentNum = 0;
            if (resolveList != null)
            {
                NGUITools.SetActive(nextFragmentNum, true);
                for (int i = 0; i < resolveList.Count;i++ )
                {
                    // Looks each picked id up in the live BagList, so the total follows current
                    // stack counts.
                    PGoods goods = Singleton<ImpressMode>.Instance.BagList.Find((o) => o.id == resolveList[i]);
                    SysItemVo vo1 = BaseDataMgr.instance.GetDataById<SysItemVo>(goods.goodsId);
                    reFragmentNum += int.Parse(vo1.value) * (int)goods.count;
                }
                nextFragmentNum.text = "+"+reFragmentNum;
            }
            else
            {
                NGUITools.SetActive(nextFragmentNum, false);
            }
        }
    
        /// <summary>   通过道具id,得到道具Atlas </summary>
        /// <param name="iconId"></param>
        public UIAtlas GetAtlasFromeIconId(uint iconId)
        {
            UIAtlas itemAtlas = Singleton<Com.Game.Module.Manager.AtlasManager>.Instance.GetAtlas("CommonIcon");
            if (itemAtlas == null || itemAtlas.GetSprite(iconId.ToString()) == null)
            {
                return Singleton<Com.Game.Module.Manager.AtlasManager>.Instance.GetAtlas("CommonIcon");
            }
            return itemAtlas;
        }

        /// <summary>
        /// Each colour handler flips its checkmark first and passes the new state, so on means pick
        /// and off means unpick.
        /// </summary>
        void whiteBtnClick(GameObject go)
        {
            whiteHH.SetActive(!whiteHH.activeSelf);
            ButtonEventClick(1, 1, 0, whiteHH.activeSelf);
        }
        void greenBtnClick(GameObject go)
        {
            greenHH.SetActive(!greenHH.activeSelf);
            ButtonEventClick(1, 2, 0, greenHH.activeSelf);
        }
        void blueBtnClick(GameObject go)
        {
            blueHH.SetActive(!blueHH.activeSelf);
            ButtonEventClick(1, 3, 0, blueHH.activeSelf);
        }
        void purpleBtnClick(GameObject go)
        {
            purpleHH.SetActive(!purpleHH.activeSelf);
            ButtonEventClick(1, 4, 0, purpleHH.activeSelf);
        }
        void orangeBtnClick(GameObject go)
        {
            orangeHH.SetActive(!orangeHH.activeSelf);
            ButtonEventClick(1, 5, 0, orangeHH.activeSelf);
        }
        void redBtnClick(GameObject go)
        {
            redHH.SetActive(!redHH.activeSelf);
            ButtonEventClick(1, 6, 0, redHH.activeSelf);
            //is:add/false:remove	
        }

        /// <summary>
        /// When isRemove is true it adds ids and when false it removes them. A non-zero colour
        /// selects or clears every bag item whose SysItemVo.color matches. A non-zero removeId then
        /// adds or removes that one id. Item cells call it with colour 0, so the loop matches
        /// nothing and only removeId applies. Both labels and the grid are redrawn afterward.
        /// </summary>
        public void ButtonEventClick(int type = 1, int color = 0, uint removeId =0 ,bool isRemove = false)
        {
            

            for (int i = 0; i < Singleton<ImpressMode>.Instance.BagList.Count; i++)
            {
                if (isRemove)
                {
                    if (color != 0 && BaseDataMgr.instance.GetDataById<SysItemVo>(Singleton<ImpressMode>.Instance.BagList[i].goodsId).color == color)
                    {
                        // Guards against duplicates when two colour passes or an earlier single
                        // pick already included the id.
                        if (!resolveList.Contains(Singleton<ImpressMode>.Instance.BagList[i].id))
                        {
                            resolveList.Add(Singleton<ImpressMode>.Instance.BagList[i].id);
                        }
                    }

                }
                else
                {
                    if (color != 0 && BaseDataMgr.instance.GetDataById<SysItemVo>(Singleton<ImpressMode>.Instance.BagList[i].goodsId).color == color)
                    {
                        resolveList.Remove(Singleton<ImpressMode>.Instance.BagList[i].id);
                    }
                }
            }
            // The single-id add has no Contains check, unlike the colour loop above.
            if (isRemove)
            {
                if (removeId!=0)
                {
                    resolveList.Add(removeId);
                }
                
            }
            else
            {
                if (removeId != 0)
                {
                    resolveList.Remove(removeId);
                }
                
            }
            // Redraws without resetting the scroll so the player stays at the same place in the
            // list.
            UpdateResolveView();
            UpdateFragmentNum();
        }

        public override void RegisterUpdateHandler()
        {
            // Subscription to ImpressMode updates; it has to be undone by CancelUpdateHandler with
            // the same delegate.
            Singleton<ImpressMode>.Instance.dataUpdated += DataUpdated;
        }
        public override void CancelUpdateHandler()
        {
            Singleton<ImpressMode>.Instance.dataUpdated -= DataUpdated;
        }
        public override void DataUpdated(System.Object sender, int code)
        {
            // Cancelling before scheduling leaves at most one pending redraw, so several updates
            // in quick succession give one refresh 0.6 seconds after the last.
            if (code == 2 && gameObject != null)
            {//碎魂返回
                vp_Timer.CancelAll("TimeUpdateByDate");
                vp_Timer.In(0.6f, TimeUpdateByDate);
            }
            if (code == 3 && gameObject != null)
            {
                // Code 3 also drops the current picks before the delayed redraw, so removed items
                // do not stay in the list.
                resolveList.Clear();
                resolveGoList.Clear();
                vp_Timer.CancelAll("TimeUpdateByDate");
                vp_Timer.In(0.6f, TimeUpdateByDate);
            }
        }
        
        /// <summary>       延时更新碎魂背包     </summary>
        void TimeUpdateByDate()
        {
            UpdateResolveView(true);
            UpdateFragmentNum();
        }
        private void StartEffectResolveView()
        {
        }

    }

    /// <summary>
    /// Binds one grid cell to one bag entry: it fills the labels, icon and frame and toggles the
    /// cell's pick mark.
    /// </summary>
    public class ImpressResolveItem
    {
        private Button itSelf;
        private UILabel lv;
        private UILabel name;
        private UILabel num;
        private UILabel property;
        private ItemContainer icon;
        private UISprite effect;

        private GameObject obj;
        private GameObject gou;
        /// <summary>
        /// Assigned nowhere in this class; the cell reads ids from the PGoods given to SetDate.
        /// </summary>
        private uint goodsId;
        public ImpressResolveItem(GameObject go)
        {
            obj = go;
            itSelf = obj.GetComponent<Button>();
            name = NGUITools.FindInChild<UILabel>(obj, "itemName");
            num = NGUITools.FindInChild<UILabel>(obj, "num");
            property = NGUITools.FindInChild<UILabel>(obj, "property");
            GameObject iconGo = NGUITools.FindChild(obj, "icon");
            icon = iconGo.GetComponent<ItemContainer>();
            // The icon object may lack an ItemContainer, so one is added and initialised on first
            // use.
            if (icon == null) icon = iconGo.AddComponent<ItemContainer>().initContainer();
            effect = NGUITools.FindInChild<UISprite>(obj, "effect");
            gou = NGUITools.FindChild(obj, "gou");
        }

        /// <summary>
        /// Icon and frame are shown only when both the item data and the bag entry are present;
        /// with either one null they are hidden and the labels keep their old text.
        /// </summary>
        public void SetDate(SysItemVo vo, PGoods goods = null)
        {
            icon.SetActive(vo != null && goods != null);
            NGUITools.SetActive(this.effect, vo != null && goods != null);
            if (vo != null)
            {
                //背包物品
                if (goods != null)
                {
                    // The tick mark reflects whether this entry's id is in the view's resolveList,
                    // so it stays correct after colour toggles and redraws.
                    gou.SetActive(Singleton<ImpressResolveView>.Instance.resolveList.Contains(goods.id));
                    name.text = vo.name+"Lv"+goods.imprintLvl;
                    name.color = GoodsConst.GetColor((uint)vo.id);
                    num.text = goods.count.ToString();
                    icon.setGoods(goods.goodsId, goods.id, true);
                    icon.setItemCount(goods.count, true, false);
                    // Turning off the icon's collider lets clicks on the icon reach the cell's own
                    // button.
                    icon.GetComponent<BoxCollider>().enabled = false;
                    icon.updateGoodsSprite();
                    // Frame sprite is the colour's frame name with "1" appended.
                    this.effect.spriteName = UIUtils.getItemFrameNameByColor(vo.color) + "1";
                    SysImprinting vo1 = BaseDataMgr.instance.GetDataById<SysImprinting>((uint)vo.id);
                    // Shows the first growth entry as a localised attribute name plus its value,
                    // wrapped in NGUI colour tags.
                    property.text = string.Format("[5b3818]{0}[-]", LanguageManager.GetWord("Role.Attr" + vo1.grow[0][0])) + string.Format("[09C600]{0}[-]", " +" + vo1.grow[0][1]);
                    itSelf.onClick = (o) => 
                    {
                        // Flips the mark and then sends the new state with colour 0, so only this
                        // entry's id is added or removed.
                        gou.SetActive(!gou.activeSelf);
                        Singleton<ImpressResolveView>.Instance.ButtonEventClick(1, 0, goods.id, gou.activeSelf);
                    };
                }
            }
        }

       

        /// <summary> 通过道具id,得到道具Atlas </summary>
        /// <param name="iconId"></param>
        public UIAtlas GetAtlasFromeIconId(uint iconId)
        {
            
            UIAtlas itemAtlas = Singleton<Com.Game.Module.Manager.AtlasManager>.Instance.GetAtlas("CommonIcon");
            if (itemAtlas == null || itemAtlas.GetSprite(iconId.ToString()) == null)
            {
                return Singleton<Com.Game.Module.Manager.AtlasManager>.Instance.GetAtlas("CommonIcon");

            }
            return itemAtlas;
        }
    }
}
