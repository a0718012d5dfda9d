/*
 * Drives the dungeon chapter screen: one button per chapter, three difficulty toggles, a scrolling
 * list of copy rows for the chosen chapter and difficulty, and a star-reward box. All of it is
 * read from a dungeon tree. Node 0 lists the section ids, each section lists one type node per
 * difficulty, and each type node lists its copy ids, with parentId pointing back up. Turning on a
 * difficulty toggle runs onToggleChange, which recomputes the unlocked section and the type node,
 * rebuilds the chapter buttons, and selects a chapter. Selecting a chapter runs onToggleC, which
 * rebuilds the copy rows and their fight and sweep buttons. Model events from CopyPointMode,
 * CopyMode and GuildMode refresh parts of the screen while it is open.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.com.game.consts;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.effect;
using com.game.module.Experience;
using com.game.module.main;
using com.game.module.map;
using com.game.module.Task;
using com.game.module.test;
using com.game.Public;
using com.game.Public.Confirm;
using com.game.Public.LocalVar;
using com.game.utils;
using com.game.vo;
using Com.Game.Module.Guild;
using Com.Game.Module.Manager;
using com.net.debug;
using com.u3d.bases.display.controler;
using UnityEngine;

namespace Com.Game.Module.Copy
{
    /// <summary>
    /// Panel that owns the chapter, difficulty and copy selection state; the other methods here
    /// read and update these fields in place.
    /// </summary>
    public class CopyPointView1 : BaseView<CopyPointView1>
    {
        private Button btn_close;                                           //关闭按钮
        private UILabel lblRemainTimes;                                     //剩余战役次数
        private UILabel starnums;                                           //大宝箱
        private UIToggle ckb_PT;                                            //普通难度
        public UIToggle ckb_JY;                                          //精英难度
        private UIToggle ckb_KN;                                            //困难难度

        private UIScrollView zhangjiename;                                  //章节
        private GameObject zhangjieGrid;
        private GameObject zhangjieitem;
        private GameObject basePointSmall;                                  //地图基类小
        private GameObject basePointBig;                                    //地图基类大
        private GameObject baseSectionUI;                                   //地图基类
        public Button GuideThreeStarBtn;                                    //三星界面指引

        /// <summary>
        /// Id of the first section listed under tree node 0; UpdateCitySwitchingButton measures
        /// chapter indices from it.
        /// </summary>
        private uint firstid;
        /// <summary>
        /// Level requirement of each section, in the order node 0 lists them; SwitchCopyType scans
        /// it to derive sectionIDMax.
        /// </summary>
        private List<uint> gradeids;
        /// <summary>
        /// Section whose copies are shown; Init overwrites the default with firstid, and
        /// SwitchCopyType or onToggleC set it later.
        /// </summary>
        private uint selectSectionId = 10;
        /// <summary>
        /// Highest section the player's level unlocks; chapter buttons at or below it stay
        /// clickable, and ShowSelectMap uses it to allow fighting.
        /// </summary>
        private uint sectionIDMax = 11;

        /// <summary>
        /// Id of the type node for the chosen section and difficulty (that section's list entry at
        /// the difficulty's index); star totals, the box status and the copy list are all read from
        /// it.
        /// </summary>
        private uint selectCopyTypeId;
        /// <summary>
        /// Copy (map) id picked in the row list; 0 means none, and SelectCopyPoint then falls back
        /// to the first copy of the list.
        /// </summary>
        private uint selectMapId;
        private CopyType selectCopyType;

        /// <summary>
        /// Section ids from tree node 0, in display order; index i here matches zhangjies[i].
        /// </summary>
        private uint[] sectionIdList;

        private GameObject allStarsReward;

        public Button btnOk;
        public bool needGuide = false;

        private UIArrowScrollMove ScrollArrow;
        private UIArrowScrollMove ScrollArrowDetailView;
        private ItemAsynCreater itemCreat;
        private ItemAsynCreater itemCreatDetailView;

        #region 用于副本详细信息界面UI
        public Button btn_fight;                                            //挑战按钮
        public Button btn_fast_fight1;                                      //扫荡按钮
        public Button btn_fast_fight2;                                      //N倍扫荡按钮
        public Button btn_add;                                              //加号按钮
        private UILabel rtask;                                              //关联任务提示
        private UILabel btn_fast_fight2Label;                               //N倍扫荡按钮文字
        private UILabel saodangjuanN;                                       //n倍扫荡卷消耗
        private UILabel saodangjuan;                                        //扫荡券消耗
        private UISprite juanN;
        private UISprite juan;
        private GameObject box;
        private UIWidgetContainer btnBox;
        private UICenterOnChild centerOnChild;
        /// <summary>
        /// Set by show(uint) so the next difficulty switch and chapter selection keep the requested
        /// section and copy instead of resetting them; onToggleC clears it after one use.
        /// </summary>
        private bool bscbar = false;                                      //用于星级宝箱和对应宝箱点击

        private UIScrollBar scrollbar;                                     //地图滑动条
        /// <summary>
        /// Copy rows created so far, in creation order, so items[i] is the row named CopyDetailView
        /// + i and shows idList[i].
        /// </summary>
        private List<GameObject> items = new List<GameObject>();           //存副本详细信息实例化
        private GameObject item;                                           //副本详细信息item
        private GameObject itemparent;                                     //副本详细信息item的父类
        private UIScrollView copydetailViews;                              //副本详细

        private GameObject selectZhangJie;                                  //选定的章节
        /// <summary>
        /// Id of the first section whose list has exactly two entries; chapters before it are
        /// hidden for the Elite difficulty.
        /// </summary>
        private int jystart;
        /// <summary>
        /// Id of the first section whose list has exactly three entries; chapters before it are
        /// hidden for the Hard difficulty.
        /// </summary>
        private int knstart;
        private List<GameObject> zhangjies = new List<GameObject>();        //章节列表
        /// <summary>
        /// Copy ids of the current type node as strings; rows, selection and lookups all index into
        /// it.
        /// </summary>
        public String[] idList;                                            //副本详情列表
        #endregion

        #region 用于对应副本位置界面UI

        /// <summary>
        /// Count used by the multi-sweep button: the smaller of this copy's remaining entries and
        /// fubennum, worked out in ShowSelectMap.
        /// </summary>
        private byte Nsaodang;                                              //扫荡倍数闪烁
        /// <summary>
        /// Remaining daily attempts for the current difficulty, set by UpdateSuperHardCount; it
        /// caps Nsaodang and is passed on to the sweep check.
        /// </summary>
        private uint fubennum;

        private Transform stars;
        private UILabel copyName;
        private UILabel remainTimes;
        private UILabel insLvl;
        private UILabel recommendFightValue;
        private UIGrid monstersGrid;
        private UIGrid goods2Grid;
        private List<MonsterContainer> monsterList = new List<MonsterContainer>();
        private List<ItemContainer> goodsList2 = new List<ItemContainer>();

        /// <summary>
        /// Progress record of the copy last passed to InitC; null when the model has no record for
        /// it.
        /// </summary>
        private PCustomDataType.PDungeonMapInfo copyPointData;
        private SysMapVo copyMap;
        private int maxFightNum;
        /// <summary>
        /// Remaining entries of a copy, or -1 when its enter_count is 0; ShowCopyDetailView and
        /// IsNumCan both write it.
        /// </summary>
        private int remainCopyTimes;
        private uint[] awardIdList;
        private UIAtlas monsterHeadIconAtlas;
        #endregion

        public CopyPointView1()
        {
            zhangjies = new List<GameObject>();
            monsterList = new List<MonsterContainer>();
            goodsList2 = new List<ItemContainer>();
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        public override int panelID
        {
            get { return 280; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }
        //给实例调用着提供的加载方法
        public void show(uint copyId, bool showArrow = true)
        {
            //如果该副本所在城市和章节和当前选中的城市和章节一样 直接显示相应副本的信息界面
            selectCopyType = GetTypeByCopyId(copyId);
            selectSectionId = GetSectionByCopyId(copyId);
            selectMapId = copyId;
            bscbar = true;
        }
        /// <summary>
        /// Opens the panel. When show(uint) has not pre-selected a copy, the difficulty comes from
        /// the argument, and sectionIDMax comes from progress unless the difficulty is Common with
        /// a task copy map pending, in which case sectionIDMax keeps its current value.
        /// </summary>
        public void show(CopyType copyType = CopyType.Common, bool showArrow = true)
        {
            if (!bscbar)
            {
                selectCopyType = copyType;
                if (copyType == CopyType.Common && Singleton<TaskModel>.Instance.TaskCopyMapId != 0)
                {
                    
                }
                else
                {
                    sectionIDMax = Singleton<CopyPointMode>.Instance.getSectionIdByProgress(selectCopyType);
                }
            }
            OpenView();
        }
        /// <summary>
        /// Runs in a fixed order. It reads the tree first, then finds the right-hand widgets, then
        /// runs initUI (which needs scrollbar, itemparent and copydetailViews already found), and
        /// finally initData (which needs the chapter grid, the template and itemCreat from initUI).
        /// </summary>
        protected override void Init()
        {
            #region 根据表格计算章节ID
            items = new List<GameObject>();
            gradeids = new List<uint>();
            // Node 0's list is the comma-separated section ids; each section's lvl becomes one
            // entry of gradeids, in the same order.
            uint[] sections = StringUtils.GetStringToUInt(BaseDataMgr.instance.GetSysDungeonTree(0).list);
            for (int i = 0; i < sections.Length; i++)
            {
                gradeids.Add(BaseDataMgr.instance.GetSysDungeonTree(sections[i]).lvl);
            }
            firstid = uint.Parse(StringUtils.GetValueListFromString(BaseDataMgr.instance.GetSysDungeonTree(0).list, ',')[0]);
            selectSectionId = firstid;
            
            #endregion

            #region 下方三个滑动条下标
            scrollbar = NGUITools.FindInChild<UIScrollBar>(gameObject, "panelTop/scrollbar");
            btnBox = FindInChild<UIWidgetContainer>("panelTop/jiangli/box");
            box = FindChild("panelTop/jiangli/box");
            btnBox.onClick = onBoxClick;
            #endregion

            #region 右侧详细副本信息窗口
            btn_fight = FindInChild<Button>("panelTop/remain/btn_fight");
            btn_fast_fight1 = FindInChild<Button>("panelTop/remain/btn_saodang1");
            btn_add = FindInChild<Button>("panelTop/remain/btn_add");
            btn_add.onClick = AddOnClick;
            // The lambdas read selectMapId when clicked, not when wired, so the buttons always act
            // on the currently selected copy.
            btn_fight.onClick = o => FihtOnClick(selectMapId);
            btn_fast_fight1.onClick = e => FastFight1OnClick(btn_fast_fight1.gameObject, selectMapId);
            btn_fast_fight2 = FindInChild<Button>("panelTop/remain/btn_saodang2"); ;
            btn_fast_fight2.onClick = f => FastFightNOnClick(btn_fast_fight2.gameObject, selectMapId);
            btn_fast_fight2Label = FindInChild<UILabel>("panelTop/remain/btn_saodang2/label");
            rtask = FindInChild<UILabel>("panelTop/remain/task");
            saodangjuanN = FindInChild<UILabel>("panelTop/remain/saodangjuanN");

            saodangjuan = FindInChild<UILabel>("panelTop/remain/saodangjuan");
            juanN = FindInChild<UISprite>("panelTop/remain/saodangjuanN/juanN");
            juan = FindInChild<UISprite>("panelTop/remain/saodangjuan/juan");
            juanN.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            juanN.spriteName = 100238.ToString();
            juan.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            juan.spriteName = 100238.ToString();
            // The single-sweep cost label starts at 1; ShowSelectMap rewrites it for each selected
            // copy.
            saodangjuan.text = string.Format(LanguageManager.GetWord("CopyPointView_2500"), 1);
            copydetailViews = NGUITools.FindInChild<UIScrollView>(gameObject, "CopydetailViews");
            itemparent = NGUITools.FindChild(gameObject, "CopydetailViews/Grid");
            item = NGUITools.FindChild(gameObject, "CopydetailViews/Grid/CopyDetailView");
            // The row template stays inactive and is only cloned by SelectCopyPoint.
            item.SetActive(false);
            centerOnChild = FindInChild<UICenterOnChild>("CopydetailViews/Grid");
            #endregion

            //初始化UI界面
            initUI();

            //初始化数据
            initData();
        }

        /// <summary>
        /// Asks for confirmation, then asks the model to buy extra attempts for the current
        /// difficulty, sending the difficulty value plus one as a byte.
        /// </summary>
        private void AddOnClick(GameObject go)
        {
            ConfirmMgr.Instance.ShowCommonAlert(GetAddWord(), "OK_CANCEL", () =>
            {
                Singleton<CopyPointMode>.Instance.AddCopyTimes((byte)(selectCopyType + 1));
            });
        }

        /// <summary>
        /// Builds the purchase prompt: the purchase number (times bought so far plus one) plus the
        /// price from price row 4904 for the current count. Returns an empty string for any other
        /// difficulty.
        /// </summary>
        private string GetAddWord()
        {
            switch (selectCopyType)
            {
                case CopyType.Common:
                    return string.Format(LanguageManager.GetWord("CopyPointView_2600"), Singleton<CopyPointMode>.Instance.NormalAddTimes + 1) + GetMoney(4904, Singleton<CopyPointMode>.Instance.NormalAddTimes);
                case CopyType.Elite:
                    return string.Format(LanguageManager.GetWord("CopyPointView_2600"), Singleton<CopyPointMode>.Instance.SuperAddTimes + 1) + GetMoney(4904, Singleton<CopyPointMode>.Instance.SuperAddTimes);
                case CopyType.Hard:
                    return string.Format(LanguageManager.GetWord("CopyPointView_2600"), Singleton<CopyPointMode>.Instance.HardAddTimes + 1) + GetMoney(4904, Singleton<CopyPointMode>.Instance.HardAddTimes);
                default:
                    return string.Empty;
            }
        }

        
        /// <summary>
        /// Price for the next purchase. When money is 1 the price comes from the diam array: counts
        /// below its last index use diam[times], and any higher count sticks at the last entry with
        /// a different suffix word. For example, with five entries, times 0 to 3 give diam[times],
        /// and times 4 or more give diam[4]. Otherwise the flat gold price is used.
        /// </summary>
        private string GetMoney(uint id, uint times)
        {
            SysPriceVo vo = BaseDataMgr.instance.GetDataById<SysPriceVo>(id);
            if (vo.money == 1)
            {

                if (times >= vo.diam.Length - 1)
                {
                    return vo.diam[vo.diam.Length - 1] + LanguageManager.GetWord("CopyPointView1_100");

                }
                else
                {
                    return vo.diam[times] + LanguageManager.GetWord("CopyPointView1_200");
                }
                
            }
            else
            {
               return vo.gold + LanguageManager.GetWord("CopyPointView1_300");
            }
        }
        //初始化数据
        private void initData()
        {
            // Builds one chapter button per section by cloning the inactive template "1". Each
            // clone is named by its one-based index and registered with itemCreat so the arrow
            // scroller can count it.
            sectionIdList = StringUtils.GetStringToUInt(BaseDataMgr.instance.GetSysDungeonTree(0).list);
            // Precomputes the first section that offers two and three difficulties; UpdateZhangjie
            // and duiyingID turn these into how many leading chapters to skip.
            jystart = difficultyValue(2);
            knstart = difficultyValue(3);
            zhangjies.Clear();
            for (var i = 0; i < sectionIdList.Length; i++)
            {
                GameObject obj = NGUITools.AddChild(zhangjieGrid, zhangjieitem);
                NGUITools.FindInChild<UILabel>(obj, "bg/name").text = BaseDataMgr.instance.GetSysDungeonTree(sectionIdList[i]).name;
                NGUITools.FindInChild<UILabel>(obj, "highlight/name").text = BaseDataMgr.instance.GetSysDungeonTree(sectionIdList[i]).name;
                obj.name = (i + 1) + string.Empty;
                zhangjies.Add(obj);
                itemCreat.itemList.Add(obj);
                // Copied into a local inside the loop so that each toggle's closure keeps its own
                // section id.
                uint slect = sectionIdList[i];
                // Only the toggle being turned on reacts: it becomes selectZhangJie and loads its
                // section's copies.
                obj.GetComponent<UIToggle>().onStateChange = s =>
                {
                    if (s)
                    {
                        selectZhangJie = obj;
                        onToggleC(slect);
                    }
                };
                obj.SetActive(true);
            }
        }
        /// <summary>
        /// 根据奖励的参数对比 取出第一个与他相等的 返回他的下标
        /// </summary>
        /// <param name="start">奖励参数</param>
        /// <returns></returns>
        private int difficultyValue(int start)
        {
            String[] tempStrings = new String[0];
            for (int t = 0; t < sectionIdList.Length; t++)
            {
                tempStrings = StringUtils.GetValueListFromString(BaseDataMgr.instance.GetSysDungeonTree(sectionIdList[t]).list, ',');
                if (tempStrings.Length == start) { return (int)sectionIdList[t]; }
                
            }
            return tempStrings.Length;
        }
        /**
         * 初始化ui控件
         * **/
        private void initUI()
        {
            //所有星级奖励弹窗
            allStarsReward = FindChild("AllStarsRewardView");
            allStarsReward.SetActive(false);
            //关闭按钮
            btn_close = FindInChild<Button>("panelTop/btn_close");
            //章节
            zhangjiename = FindInChild<UIScrollView>("panelTop/zhangjiename");
            zhangjieGrid = FindChild("panelTop/zhangjiename/Grid");
            // ItemAsynCreater and UIArrowScrollMove are added only if missing, so reopening the
            // panel reuses the existing components.
            itemCreat = NGUITools.AddMissingComponent<ItemAsynCreater>(zhangjieGrid);
            ScrollArrow = NGUITools.AddMissingComponent<UIArrowScrollMove>(scrollbar.gameObject).Init(zhangjiename.gameObject, itemCreat);
            ScrollArrow.autoHideBtn = false;
            // Re-laying out the chapter grid resets the scroll view's position too.
            zhangjieGrid.GetComponent<UIGrid>().onReposition = zhangjiename.ResetPosition;
            zhangjieitem = FindChild("panelTop/zhangjiename/Grid/1");
            
            // The template is hidden so it neither shows nor counts as an active chapter in
            // UpdateZhangjie.
            zhangjieitem.SetActive(false);
            //难度选择按钮
            ckb_PT = FindInChild<UIToggle>("panelBottom/buttons/btn_pt");
            ckb_JY = FindInChild<UIToggle>("panelBottom/buttons/btn_jy");
            ckb_KN = FindInChild<UIToggle>("panelBottom/buttons/btn_kn");
            // All three difficulty toggles share one handler, which tells them apart through
            // UIToggle.current.
            ckb_PT.onStateChange = ckb_JY.onStateChange = ckb_KN.onStateChange
                = new UIToggle.OnStateChange(this.onToggleChange);
            lblRemainTimes = FindInChild<UILabel>("panelTop/remain/times");
            starnums = FindInChild<UILabel>("panelTop/jiangli/box/star/Label");
            #region 监听界面的按钮和热区事件
            btn_close.onClick = CloseOnClick;
            #endregion

            itemCreatDetailView = NGUITools.AddMissingComponent<ItemAsynCreater>(itemparent);
            ScrollArrowDetailView = NGUITools.AddMissingComponent<UIArrowScrollMove>(FindChild("ScrollArrowDetailView")).Init(copydetailViews.gameObject, itemCreatDetailView);
            ScrollArrowDetailView.autoHideBtn = false;
        }
        /// <summary>
        /// Subscribes to the three models; CancelUpdateHandler removes the same three handlers, so
        /// the two must be kept in step.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<CopyPointMode>.Instance.dataUpdated += UpdateCopyView;
            Singleton<CopyMode>.Instance.dataUpdated += UpdataAllstarsReward;
            Singleton<GuildMode>.Instance.dataUpdated += UpdataGray;
        }
        public override void CancelUpdateHandler()
        {
            Singleton<CopyPointMode>.Instance.dataUpdated -= UpdateCopyView;
            Singleton<CopyMode>.Instance.dataUpdated -= UpdataAllstarsReward;
            Singleton<GuildMode>.Instance.dataUpdated -= UpdataGray;
        }
        /// <summary>
        /// After opening, the type node is taken from the highest unlocked section, and func then
        /// turns on the toggle for the chosen difficulty.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            
            selectCopyTypeId = getIdBySectionAndCopyType(sectionIDMax, selectCopyType);
            func();
        }

        /// <summary>
        /// Setting a toggle's value drives onToggleChange through its onStateChange delegate, which
        /// rebuilds chapters and rows. The remaining-attempt labels are then refreshed for the
        /// selected difficulty.
        /// </summary>
        private void func()
        {
            switch (selectCopyType)
            {
                case CopyType.Common:
                    ckb_PT.value = true;
                    ckb_JY.value = false;
                    ckb_KN.value = false;
                    break;
                case CopyType.Elite:
                    ckb_PT.value = false;
                    ckb_JY.value = true;
                    ckb_KN.value = false;
                    break;
                case CopyType.Hard:
                    ckb_PT.value = false;
                    ckb_JY.value = false;
                    ckb_KN.value = true;
                    break;
            }

            UpdateSuperHardCount(selectCopyType);
        }

        protected override void HandleBeforeCloseView()
        {
            base.HandleBeforeCloseView();
            // Releases the role lock on the main bottom-left view when the panel closes.
            Singleton<MainBottomLeftView>.Instance.RoleLocked = false;
        }
        /// <summary>
        /// data修改分发
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="code"></param>
        private void UpdateCopyView(object sender, int code)
        {
            if (code == Singleton<CopyPointMode>.Instance.UPDATE_COPYS_INFO)
            {
                
            }
            else if (code == Singleton<CopyPointMode>.Instance.UPDATE_SUPER_HARD_COUNT)
            {
                UpdateSuperHardCount(selectCopyType);
            }
            else if (code == Singleton<CopyPointMode>.Instance.UPDATE_COPY_INFO)
            {
                if (selectCopyType == CopyType.Elite || selectCopyType == CopyType.Hard)
                {
                    UpdateCitySwitchingButton();
                }

                CopyPointOnClick();
                UpdateStarAwards();
            }
        }

        /// <summary>
        /// Refreshes the star box only when the reward that changed belongs to the type node now on
        /// screen.
        /// </summary>
        private void UpdataAllstarsReward(object sender, int code)
        {
            if (code == Singleton<CopyMode>.Instance.UPDATE_ALLSTARS_REWARD && selectCopyTypeId == Singleton<CopyMode>.Instance.RewardGroupid)
            {
                UpdateStarAwards();
            }
        }

        private void UpdataGray(object sender, int code)
        {
            if (code == Singleton<GuildMode>.Instance.UPDATE_GUILD_DUNGE_GRAY)
            {
                UpdateGrayInfo();
            }
        }

        private void UpdateGrayInfo()
        {
        }

        /// <summary>
        /// 得到该副本类型的下标
        /// </summary>
        /// <param name="copyId"></param>
        /// <returns></returns>
        private CopyType GetTypeByCopyId(uint copyId)
        {
            CopyType copyType = CopyType.Common;
            
            if (copyId == 0)
            {
                return copyType;
            }

            uint typeId = (uint)BaseDataMgr.instance.GetSysDungeonTree(copyId).parentId;
            uint sectionId = (uint)BaseDataMgr.instance.GetSysDungeonTree(typeId).parentId;

            string[] sectionChildList = StringUtils.GetValueListFromString(BaseDataMgr.instance.GetSysDungeonTree(sectionId).list, ',');
            for (int i = 0; i < sectionChildList.Length; i++)
            {
                if (sectionChildList[i] == typeId.ToString())
                {
                    copyType = (CopyType)i;
                    break;
                }
            }
            return copyType;
        }
        /// <summary>
        /// 根据copyid取得对应章节id
        /// </summary>
        /// <param name="copyId"></param>
        /// <returns></returns>
        private uint GetSectionByCopyId(uint copyId)
        {
            return (uint)BaseDataMgr.instance.GetSysDungeonTree((uint)BaseDataMgr.instance.GetSysDungeonTree(copyId).parentId).parentId;
        }

        /// <summary>
        /// 更新信息根据城市
        /// </summary>
        /// <param name="copyType"></param>
        private void UpdateCopyInfoByCity(CopyType copyType)
        {
            if (selectSectionId == 0)
            {
                selectSectionId = sectionIdList[0];
            }
            
            UpdateZhangjie();
            UpdateCitySwitchingButton();

        }
        //更新章节情况
        private void UpdateZhangjie()
        {
            if (NGUITools.GetActiveChildrenCount(zhangjieGrid) <= sectionIdList.Length)
            {
                int s = 0;
                switch (selectCopyType)
                {
                    case CopyType.Common:
                        s = 0;
                        break;
                    case CopyType.Elite:
                        // Offset in chapters, for example jystart 12 with a first section of 10
                        // hides indices 0 and 1.
                        s = jystart - (int)sectionIdList[0];
                        break;
                    case CopyType.Hard:
                        s = knstart - (int)sectionIdList[0];
                        break;
                }
                var temp = (GameObject)null;
                for (int i = 0; i < sectionIdList.Length; i++)
                {
                    var go = zhangjies[i];
                    if (i < s)
                    {
                         var t = go.GetComponent<UIToggle>();
                         // optionCanBeNone is briefly allowed so the grouped toggle can be
                         // switched off before the button is hidden.
                         t.optionCanBeNone = true;
                        t.value = false;
                        t.optionCanBeNone = false;
                        go.SetActive(false);
                    }
                    else
                    {
                        go.SetActive(true);
                        if (temp == null)
                        {
                            temp = go;
                        }
                        // The difference is unsigned. If selectSectionId is below the first
                        // section id, it wraps to a huge value that matches no index, and the
                        // first visible chapter stays chosen.
                        if (selectSectionId - sectionIdList[0] == i)
                        {
                            temp = go;
                        }
                    }
                }
                // Turning the toggle on runs its onStateChange closure, which selects that section
                // through onToggleC.
                temp.GetComponent<UIToggle>().value = true;
            }
        }
        /// <summary>
        /// 获取到难度200点击直接切换到对应章节
        /// </summary>
        private void duiyingID()
        {
            
            //当地图关联宝箱点击跳转专用   定位滑框的y轴下标
            if (bscbar)
            {
                int tempid = 0;
                if (sectionIDMax <= Singleton<CopyPointMode>.Instance.getSectionIdByProgress(CopyType.Common))
                {
                    tempid = (int)sectionIDMax;
                }
                else
                {
                    tempid = (int)Singleton<CopyPointMode>.Instance.getSectionIdByProgress(CopyType.Common);
                }
                int tid = 0;
                switch (selectCopyType)
                {
                    case CopyType.Common:
                        tid = 0;
                        break;
                    case CopyType.Elite:
                        tid = jystart - (int)sectionIdList[0];
                        break;
                    case CopyType.Hard:
                        tid = knstart - (int)sectionIdList[0];
                        break;
                }
                // One-based visible position. For example, first section 10, target 12 and Elite
                // offset 2 give 12 - 9 - 2 = 1.
                ScrollArrow.AutoMoveAppointedPosionY(tempid - (int)(sectionIdList[0] - 1) - tid);
            } 
            else
            {
                //正常切换时通过最大章节来自动显示某章节
                zhangjieGrid.GetComponent<UIGrid>().Reposition();
            }
        }
        //章节点击
        private void onToggleC(uint slect)
        {
            selectSectionId = slect;
            if (!bscbar)
            {
                selectMapId = 0;
            }
            selectCopyTypeId = getIdBySectionAndCopyType(slect, selectCopyType);
            CopyPointOnClick();
            UpdateStarAwards();
            bscbar = false;
        }
        //奖励隐藏
        private void Jiangli()
        {
        }

        /// <summary>
        /// 更新章节信息
        /// </summary>
        private void UpdateCitySwitchingButton()
        {
            for (int i = 0; i < sectionIdList.Length; i++)
            {

                if (i <= sectionIDMax - firstid)
                {

                    zhangjies[i].GetComponent<BoxCollider>().enabled = true;

                    NGUITools.FindInChild<UISprite>(zhangjies[i], "bg")
                        .spriteName = "anniu7";

                        NGUITools.FindInChild<UILabel>(zhangjies[i], "bg/name")
                        .color = new Color(103f / 255f, 84f / 255f, 70f / 255f);
                }
                else
                {

                    zhangjies[i].GetComponent<BoxCollider>().enabled = false;

                    NGUITools.FindInChild<UISprite>(zhangjies[i], "bg")
                        .spriteName = "anniu6_hui";

                        NGUITools.FindInChild<UILabel>(zhangjies[i], "bg/name")
                        .color = new Color(62f / 255f, 59f / 255f, 57f / 255f);
                }

                uint typeId = getIdBySectionAndCopyType(sectionIdList[i], selectCopyType);
                NGUITools.FindChild(zhangjies[i], "tips")
                    .SetActive(GetBoxStatus(typeId) == CopyBoxAwardStatus.Enough);

            }
            UpdateCopyTypeTips();
        }

        /// <summary>
        /// 设置难度tips
        /// </summary>
        private void UpdateCopyTypeTips()
        {
            GameObject pTTips = NGUITools.FindChild(ckb_PT.gameObject, "tips");
            GameObject jYTips = NGUITools.FindChild(ckb_JY.gameObject, "tips");
            GameObject kNTips = NGUITools.FindChild(ckb_KN.gameObject, "tips");
            pTTips.SetActive(false);
            UpdateCopyTypeTips(CopyType.Common, pTTips);
            jYTips.SetActive(false);
            UpdateCopyTypeTips(CopyType.Elite, jYTips);
            kNTips.SetActive(false);
            UpdateCopyTypeTips(CopyType.Hard, kNTips);
        }

        /// <summary>
        /// 设置难度tips
        /// </summary>
        /// <param name="type">相应难度类型</param>
        /// <param name="tips">相应难度tips物体</param>
        private void UpdateCopyTypeTips(CopyType type, GameObject tips)
        {
            for (int i = 0; i < sectionIdList.Length; i++)
            {
                uint typeId = getIdBySectionAndCopyType(sectionIdList[i], type);
                if (GetBoxStatus(typeId) == CopyBoxAwardStatus.Enough)
                {
                    tips.SetActive(true);
                    return;
                }
            }
        }

        /// <summary>
        /// 更新星级奖励
        /// </summary>
        public void UpdateStarAwards()
        {
            starnums.text = "X" + Singleton<CopyPointMode>.Instance.getSectionTotalStars(selectCopyTypeId);
            setBoxStatus(box, GetBoxStatus(selectCopyTypeId));
        }

        /// <summary>
        /// Reduces the per-tier star-reward statuses to one. It is Get only when exactly three
        /// tiers are collected, Enough when any tier can be claimed, and NotEnough otherwise. For
        /// example, [Get, Enough, NotEnough] gives Enough.
        /// </summary>
        public CopyBoxAwardStatus GetBoxStatus(uint copyId)
        {
            var status = CopyBoxAwardStatus.NotEnough;
            List<CopyBoxAwardStatus> starAwardList = Singleton<CopyPointMode>.Instance.getStarAwardStatusList(copyId);
            int getCount = 0;
            int enoughCount = 0;
            for (int i = 0; i < starAwardList.Count; i++)
            {
                if (starAwardList[i] == CopyBoxAwardStatus.Get)
                {
                    getCount++;
                }
                else if (starAwardList[i] == CopyBoxAwardStatus.Enough)
                {
                    enoughCount++;
                }
            }
            if (getCount == 3)
            {
                status = CopyBoxAwardStatus.Get;
            }
            else if (enoughCount > 0)
            {
                status = CopyBoxAwardStatus.Enough;
            }
            return status;
        }

        /// <summary>
        /// Shows the highlight sprite only for Get and the background otherwise. When a reward can
        /// be claimed, the background pulses and an effect child named "30018" is shown, or loaded
        /// if absent. Otherwise the effect is hidden and the pulse paused. Chapter and difficulty
        /// tips are then refreshed.
        /// </summary>
        private void setBoxStatus(GameObject box, CopyBoxAwardStatus status = CopyBoxAwardStatus.NotEnough)
        {
            UISprite background = NGUITools.FindInChild<UISprite>(box, "background");
            UISprite highlight = NGUITools.FindInChild<UISprite>(box, "hightlight");
            NGUITools.SetActive(highlight, status == CopyBoxAwardStatus.Get);
            NGUITools.SetActive(background, !highlight.gameObject.activeSelf);
            var tsc = background.gameObject.GetComponent<TweenScale>();
            var tpl = background.gameObject.GetComponent<TweenPlay>();
            var go = NGUITools.FindChild(box, "30018".ToString());
            if (status == CopyBoxAwardStatus.Enough)
            {
                //如果可以领取按钮上下移动,并有触发特效
                if (tsc != null && tpl != null)
                {
                    SetTweenInfo(tsc, tpl);
                }
                else
                {
                    // The tween components are added on first need and reused on later calls.
                    tsc = background.gameObject.AddComponent<TweenScale>().GetComponent<TweenScale>();
                    tpl = background.gameObject.AddComponent<TweenPlay>().GetComponent<TweenPlay>();
                    SetTweenInfo(tsc, tpl);
                }
                if (go != null)
                {
                    go.SetActive(true);
                    NGUITools.SetLayer(go, LayerMask.NameToLayer("TopUI"));
                }
                else
                {
                    loadBoxEffect(box);
                }
            }
            else
            {
                if (go != null)
                {
                    go.SetActive(false);
                }
                if (tpl != null)
                {
                    tpl.Pause();
                }
            }
            if (selectZhangJie != null)
            {
                NGUITools.FindChild(selectZhangJie, "tips").SetActive(status == CopyBoxAwardStatus.Enough);
            }
            UpdateCopyTypeTips();
        }
        /// <summary>
        /// Scales between 0.9 and 1.1 every half second, back and forth, until paused.
        /// </summary>
        private void SetTweenInfo(TweenScale tsc, TweenPlay tpl)
        {
            tsc.from = new Vector3(0.9f, 0.9f, 0.9f);
            tsc.to = new Vector3(1.1f, 1.1f, 1.1f);
            tsc.duration = 0.5f;
            tsc.style = UITweener.Style.PingPong;
            tpl.style = UITweener.Style.PingPong;
            tpl.PlayForward();
        }
        /// <summary>
        /// 加载宝箱特效
        /// </summary>
        /// <param name="box">根节点</param>
        private void loadBoxEffect(GameObject box)
        {
            string url = UrlUtils.GetUIEffectUrl(30018.ToString());
            AssetManager.Instance.LoadAsset<GameObject>(url, (GameObject go) =>
            {
                if (box == null || gameObject == null)
                {
                    return;
                }
                //判断是否已经存在挂载特效
                GameObject effect = null;
                for (int i = 0; i < box.transform.childCount; i++)
                {
                    GameObject obj = box.transform.GetChild(i).gameObject;
                    if (obj.name == 30018.ToString())
                    {
                        effect = obj;
                        break;
                    }
                }
                //不存在挂载特效则添加
                if (effect == null)
                {
                    effect = GameObject.Instantiate(go) as GameObject;
                    CommonEffectControler.DoGameObject(effect, url);
                    effect.SetActive(false);
                    effect.name = 30018.ToString();
                    effect.transform.parent = box.transform;
                    effect.transform.localScale = new Vector3(1.15f, 1.15f, 1.15f);
                    // The child is named "30018" so setBoxStatus and later loads find this
                    // instance instead of creating another.
                    effect.transform.localPosition = new Vector3(-7.7f,11.13f,0);
                    effect.GetComponentInChildren<Animator>().enabled = false;
                    ParticleSystem[] systems = effect.GetComponentsInChildren<ParticleSystem>(true);
                    foreach(var system in systems)
                    {
                        // Particle size is halved and start speed divided by 200 to fit the effect
                        // to the box.
                        system.startSize = system.startSize / 2;
                        system.startSpeed = system.startSpeed / 200;
                    }
                    NGUITools.SetLayer(effect, LayerMask.NameToLayer("TopUI"));
                }

                List<CopyBoxAwardStatus> starAwardList = Singleton<CopyPointMode>.Instance.getStarAwardStatusList(selectCopyTypeId);
                effect.SetActive(GetBoxStatus(selectCopyTypeId) == CopyBoxAwardStatus.Enough && !Singleton<CopyDetailView>.Instance.IsOpened);

            }, null);
        }

        #region 界面上关联事件

        /// <summary>
        /// 关闭当前界面
        /// </summary>
        /// <param name="go"></param>
        private void CloseOnClick(GameObject go)
        {
            Singleton<CopyView>.Instance.CloseView();
            ClickEventHandler.HitMapPoint = true;
        }

        private void onBoxClick(GameObject go)
        {
            // Opens the star-reward view for the type node now shown.
            Singleton<StarRewardView>.Instance.OpenView(selectCopyTypeId);
        }

        /// <summary>
        /// 难度跳转
        /// </summary>
        /// <param name="state"></param>
        private void onToggleChange(bool state)
        {
            if (state)
            {
                if (UIToggle.current == ckb_PT)
                {
                    SwitchCopyType(CopyType.Common);
                }
                else if (UIToggle.current == ckb_JY)
                {
                    SwitchCopyType(CopyType.Elite);
                }
                else
                {
                    SwitchCopyType(CopyType.Hard);
                }
                UpdateStarAwards();
                UpdateCopyInfoByCity(selectCopyType);
                UpdateSuperHardCount(selectCopyType);
                duiyingID();
                CopyPointOnClick();
                
            }
        }

        /// <summary>
        /// 切换难度
        /// </summary>
        /// <param name="type"></param>
        private void SwitchCopyType(CopyType type)
        {
            if (selectCopyType != type)
            {
                selectMapId = 0;
            }
            selectCopyType = type;
            // Worked example with gradeids [1, 10, 20]. Level 15 stops at index 2 and gives 11.
            // Level 25 passes every entry and gives 3 + 9 = 12. Level 1 gives 10 through the first
            // branch.
            for (int i = 0; i < gradeids.Count; i++)
            {
                if(gradeids[0] == 1 && MeVo.instance.Level == 1)
                {
                    sectionIDMax = 10;
                    break;
                }
                else if (MeVo.instance.Level >= gradeids[gradeids.Count-1])
                {
                    sectionIDMax = (uint)gradeids.Count + 9;
                }
                if (MeVo.instance.Level < gradeids[i])
                {
                    sectionIDMax = (uint)(i + 9);
                    break;
                }
            }
            if (!bscbar)
            {
                // Without a pending show(uint) request, the view jumps to the highest unlocked
                // section.
                selectSectionId = sectionIDMax;
            }
            selectCopyTypeId = getIdBySectionAndCopyType(selectSectionId, selectCopyType);
		}

        /// <summary>
        /// Reloads the copy ids of the current type node and rebuilds the row list from them.
        /// </summary>
        private void CopyPointOnClick()
        {
            idList = StringUtils.GetValueListFromString(BaseDataMgr.instance.GetSysDungeonTree(selectCopyTypeId).list, ',');
            SelectCopyPoint();
        }

        /// <summary>
        /// 显示副本位置
        /// </summary>
        public void SelectCopyPoint()
        {
            int num = 0;
            foreach (GameObject temp in items)
            {
                if (num < idList.Length)
                {
                    temp.SetActive(true);
                    num++;
                    continue;
                }
                temp.SetActive(false);
            }
            // With no copy chosen, the first copy of the type node is selected.
            if (selectMapId == 0)
            {
                selectMapId = uint.Parse(idList[0]);
            }
            for (int i = 0; i < idList.Length; i++)
            {
                GameObject temp = NGUITools.FindChild(gameObject, "CopydetailViews/Grid/CopyDetailView" + i);
                if (temp == null)
                {
                    temp = NGUITools.AddChild(itemparent, item);
                    temp.name = "CopyDetailView" + i;
                    temp.SetActive(true);
                    items.Add(temp);
                    itemCreatDetailView.itemList.Add(temp);
                    
                }
                InitC(i, uint.Parse(idList[i]));
            }
            
            itemparent.GetComponent<UIGrid>().Reposition();
            ShowSelectMap();
        }

        /// <summary>
        /// 通过副本id获取ui
        /// </summary>
        /// <param name="mapId"></param>
        /// <returns></returns>
        private GameObject GetUIByMapId(uint mapId)
        {
            GameObject go = null;
            for (int i = 0; i < idList.Length; i++)
            {
                if (uint.Parse(idList[i]) == mapId)
                {
                    go = items[i];
                    break;
                }
            }
            return go;
        }

        /// <summary>
        /// 通过UI获取副本id
        /// </summary>
        /// <param name="go"></param>
        /// <returns></returns>
        private uint GetMapIdByUI(GameObject go)
        {
            uint mapId = 0;
            for (int i = 0; i < idList.Length; i++)
            {
                if (items[i] == go)
                {
                    mapId = uint.Parse(idList[i]);
                    break;
                }
            }
            return mapId;
        }

        /// <summary>
        /// 显示选中效果
        /// </summary>
        private void ShowSelectMap()
        {
            int scrollnum = 0;
            SysMapVo newSysMapVo = BaseDataMgr.instance.GetMapVo(selectMapId);
            for (int i = 0; i < idList.Length; i++)
            {
                UISprite background = NGUITools.FindInChild<UISprite>(items[i], "Right/background");
                UISprite select = NGUITools.FindInChild<UISprite>(items[i], "Right/select");
                NGUITools.SetActive(background, uint.Parse(idList[i]) != selectMapId);
                NGUITools.SetActive(select, uint.Parse(idList[i]) == selectMapId);
                if (uint.Parse(idList[i]) == selectMapId)
                {
                    // Only rows from index 2 on cause scrolling, to position i + 1; otherwise
                    // position 0 is used.
                    if (i>1)
                    {
                        scrollnum = i + 1;
                    }
                    PCustomDataType.PDungeonMapInfo temPDungeonMapInfo = Singleton<CopyPointMode>.Instance.GetPointInfo(selectMapId);
                    byte allnum = 0;
                    if (temPDungeonMapInfo == null)
                    {
                            allnum = (byte)newSysMapVo.enter_count;
                    }
                    else
                    {
                        // Entries left today for this copy. For example, enter_count 5 and
                        // enterCount 2 leave 3; with fubennum 10, Nsaodang becomes 3.
                        allnum = (byte)(newSysMapVo.enter_count - temPDungeonMapInfo.enterCount);
                    }
                    Nsaodang = allnum > fubennum ? (byte)fubennum : allnum;
                    if (Nsaodang == 0)
                    {
                        // The single sweep shows a cost of 1 unless no multi-sweep count is left,
                        // in which case it shows 0.
                        saodangjuan.text = string.Format(LanguageManager.GetWord("CopyPointView_2500"), Nsaodang);
                    }
                    else
                    {
                        saodangjuan.text = string.Format(LanguageManager.GetWord("CopyPointView_2500"), 1);
                    }
                    saodangjuanN.text = string.Format(LanguageManager.GetWord("CopyPointView_2500"), Nsaodang);
                    btn_fast_fight2Label.text = string.Format(LanguageManager.GetWord("CopyPointView_2400"), Nsaodang);
                }
            }
            ScrollArrowDetailView.AutoMoveAppointedPosion(scrollnum);
            SysTask newSysTask = BaseDataMgr.instance.GetDataById<SysTask>((uint)newSysMapVo.pre_taskid);
            // When the map names a prerequisite task, only the opened check decides. Otherwise the
            // section must also be unlocked, and a listed previous map becomes the hint.
            if (newSysTask != null)
            {
                if (Singleton<CopyPointMode>.Instance.IsOpendCopy(selectMapId))
                {
                    btn_fight.SetActive(true);
                    btn_fast_fight1.SetActive(true);
                    btn_fast_fight2.SetActive(true);
                    NGUITools.SetActive(saodangjuan, true);
                    NGUITools.SetActive(saodangjuanN, true);
                    NGUITools.SetActive(rtask, false);
                }
                else
                {
                    rtask.text = string.Format(LanguageManager.GetWord("CopyPointView_1500"), ColorConst.RedText(newSysTask.name));
                    NGUITools.SetActive(rtask, true);
                    btn_fight.SetActive(false);
                    btn_fast_fight1.SetActive(false);
                    btn_fast_fight2.SetActive(false);
                    NGUITools.SetActive(saodangjuan, false);
                    NGUITools.SetActive(saodangjuanN, false);
                }
            }
            else
            {
                if (selectSectionId <= sectionIDMax && Singleton<CopyPointMode>.Instance.IsOpendCopy(selectMapId))
                {
                    btn_fight.SetActive(true);
                    btn_fast_fight1.SetActive(true);
                    btn_fast_fight2.SetActive(true);
                    NGUITools.SetActive(saodangjuan, true);
                    NGUITools.SetActive(saodangjuanN, true);
                    NGUITools.SetActive(rtask, false);
                }
                else
                {
                    if (StringUtils.GetValueListFromString(newSysMapVo.pre_mapid, ',').Length != 0)
                    {
                        rtask.text = LanguageManager.GetWord("CopyPointView_2200")+BaseDataMgr.instance.GetMapVo(uint.Parse(StringUtils.GetValueListFromString(newSysMapVo.pre_mapid, ',')[0])).name + LanguageManager.GetWord("CopyPointView_2300");
                        NGUITools.SetActive(rtask, true);
                        btn_fight.SetActive(false);
                        btn_fast_fight1.SetActive(false);
                        btn_fast_fight2.SetActive(false);
                        NGUITools.SetActive(saodangjuan, false);
                        NGUITools.SetActive(saodangjuanN, false);
                    }
                    else
                    {
                        btn_fight.SetActive(true);
                        btn_fast_fight1.SetActive(true);
                        btn_fast_fight2.SetActive(true);
                        NGUITools.SetActive(saodangjuan, true);
                        NGUITools.SetActive(saodangjuanN, true);
                        NGUITools.SetActive(rtask, false);
                    }
                }
            }
            
            // Enabling is done separately from visibility; IsNumCan may still disable the visible
            // buttons.
            IsNumCan(selectMapId);
           
        }

        /// <summary>
        /// 更新剩余次数
        /// </summary>
        /// <param name="copyType"></param>
        private void UpdateSuperHardCount(CopyType copyType = CopyType.Common)
        {

            switch (copyType)
            {
                case CopyType.Common:
                    lblRemainTimes.text = LanguageManager.GetWord("CopyPointView_1700") + Singleton<CopyPointMode>.Instance.NormalRemainTimes;
                    fubennum = Singleton<CopyPointMode>.Instance.NormalRemainTimes;
                    break;
                case CopyType.Elite:
                    lblRemainTimes.text = LanguageManager.GetWord("CopyPointView_1800") + Singleton<CopyPointMode>.Instance.SuperRemainTimes;
                    fubennum = Singleton<CopyPointMode>.Instance.SuperRemainTimes;
                    break;
                case CopyType.Hard:
                    lblRemainTimes.text = LanguageManager.GetWord("CopyPointView_1900") + Singleton<CopyPointMode>.Instance.HardRemainTimes;
                    fubennum = Singleton<CopyPointMode>.Instance.HardRemainTimes;
                    break;
            }
        }

        /// <summary>
        /// 根据城市和副本类型获取副本id
        /// </summary>
        /// <param name="section"></param>
        /// <param name="copyType"></param>
        /// <returns></returns>
        public uint getIdBySectionAndCopyType(uint section, CopyType copyType)
        {
            if (section == uint.MaxValue)
            {
                return 0;
            }
            string[] ids = StringUtils.GetValueListFromString(BaseDataMgr.instance.GetSysDungeonTree(section).list, ',');
            if ((byte)copyType >= ids.Length)
            {
                return 0;
            }
            return uint.Parse(ids[(byte)copyType]);
        }

        #endregion

        #region 用于角色界面副本详细

        /// <summary>
        /// 初始化副本详细ui控件
        /// </summary>
        protected void InitC(int num, uint mapId)
        {
            // Cleared per row so that each list holds only this row's three item slots and one
            // monster slot.
            monsterList.Clear();
            goodsList2.Clear();
            string copyDetail = "CopydetailViews/Grid/CopyDetailView" + num;
            copyName = FindInChild<UILabel>(copyDetail + "/top/section/name");
            recommendFightValue = FindInChild<UILabel>(copyDetail + "/Right/fightValue");
            remainTimes = FindInChild<UILabel>(copyDetail + "/Right/sd_count");
            insLvl = FindInChild<UILabel>(copyDetail + "/Right/insLvl");
            stars = FindInChild<Transform>(copyDetail + "/Right/star");
            goods2Grid = FindInChild<UIGrid>(copyDetail + "/Left/itemGrid2");
            monstersGrid = FindInChild<UIGrid>(copyDetail + "/Left/monsterGrid");
            goodsList2.Add(NGUITools.AddMissingComponent<ItemContainer>(FindChild(copyDetail + "/Left/itemGrid2/1")).initContainer());
            goodsList2.Add(NGUITools.AddMissingComponent<ItemContainer>(FindChild(copyDetail + "/Left/itemGrid2/2")).initContainer());
            goodsList2.Add(NGUITools.AddMissingComponent<ItemContainer>(FindChild(copyDetail + "/Left/itemGrid2/3")).initContainer());
            monsterList.Add(NGUITools.AddMissingComponent<MonsterContainer>(FindChild(copyDetail + "/Left/monsterGrid/1")).Init(true));
            var btn = FindInChild<UIWidgetContainer>(copyDetail);
            // The row click recovers its copy id from the row's index in items, then updates only
            // the highlight and buttons, without rebuilding.
            btn.onClick = (go) =>
            {
                selectMapId = GetMapIdByUI(go);
                ShowSelectMap();
            };
            copyPointData = Singleton<CopyPointMode>.Instance.GetPointInfo(mapId);
            copyMap = BaseDataMgr.instance.GetMapVo(mapId);
            ShowCopyDetailView(mapId);
        }


        /// <summary>
        /// 挑战按钮点击事件
        /// </summary>
        /// <param name="mapId"></param>
        private void FihtOnClick(uint mapId)
        {

            StatisLog.SendNewbieStep(10080);
            if (ExperienceMode.CheckShowQuitTips(() =>
            {
                // Below level 31, entering a copy map whose recommended capacity exceeds the
                // player's fight points first shows a dialog. One choice enters anyway; the other
                // closes all views and opens guide 107.
                if (MeVo.instance.Level <= 30 &&
                    CopyMode.isCopyMap(copyMap) &&
                    (ulong)copyMap.fight_capacity > MeVo.instance.FightPoint)
                {
                    ConfirmMgr.Instance.ShowCommonAlert(LanguageManager.GetWord("CopyDetailView_300"),
                        "OK_CANCEL", () =>
                        {
                            Singleton<MapMode>.Instance.changeScene(mapId, false, 5f, 1.8f, 0);
                        },
                        LanguageManager.GetWord("CopyDetailView_400"), () =>
                        {
                            //跳转提升界面
                            ViewManager.CloseAllView();
                            Assets.Scripts.com.game.consts.UIGuideConst.openByUIGuideID(107, null);
                        }, LanguageManager.GetWord("CopyDetailView_500"));
                }
                else Singleton<MapMode>.Instance.changeScene(mapId, false, 5f, 1.8f, 0);

                // Recorded right after the dialog is shown or the scene changed, without waiting
                // for the player's choice.
                LocalVarManager.SetInt("last_fight_copyid", (int)mapId);
            }))
            {
                return;
            }
            Singleton<MapMode>.Instance.changeScene(mapId, false, 5f, 1.8f, 0);
            LocalVarManager.SetInt("last_fight_copyid", (int)mapId);
        }
        /// <summary>
        /// 显示副本详细信息界面
        /// </summary>
        private void ShowCopyDetailView(uint mapId)
        {
            SysMapVo newSysMapVo = BaseDataMgr.instance.GetMapVo(mapId);
            copyName.text = newSysMapVo.name;
            recommendFightValue.text = ColorConst.Color2Text(LanguageManager.GetWord("CopyDetailView_100")) +
                                       ColorConst.Color2Text(newSysMapVo.fight_capacity.ToString());
            int starNum = Singleton<CopyPointMode>.Instance.GetStarNum(mapId);
            for (int i = 1; i <= 3; i++)
            {
                // Star i is lit when i is at most the earned count; for example, 2 stars light
                // stars 1 and 2.
                stars.Find(i + "/star1").gameObject.SetActive(i <= starNum);
            }
			int maxFightNum = newSysMapVo.enter_count;
            if (MeVo.instance.Level < newSysMapVo.lvl)
            {
                // The count and level labels share a place, so one is shown by scaling it to one
                // and the other hidden by scaling it to zero.
                remainTimes.transform.localScale = Vector3.zero;
                insLvl.transform.localScale = Vector3.one;
                insLvl.text = newSysMapVo.lvl + LanguageManager.GetWord("CopyPointView1_400");
            }
            else if (maxFightNum == 0)
            {
                remainTimes.transform.localScale = Vector3.one;
                insLvl.transform.localScale = Vector3.zero;
                // enter_count 0 is shown with a fixed word instead of a count.
                this.remainCopyTimes = -1;
                remainTimes.text = LanguageManager.GetWord("CopyDetailView_200");
            }
            else
            {
                remainTimes.transform.localScale = Vector3.one;
                insLvl.transform.localScale = Vector3.zero;
                if (copyPointData == null)
                {
                    this.remainCopyTimes = maxFightNum;
                }
                else
                {
                    this.remainCopyTimes = maxFightNum - copyPointData.enterCount;
                }
                remainTimes.text = this.remainCopyTimes + "/" + maxFightNum;
            }
            ShowDrops(goodsList2, CopyMode.GetGoodsRewards(mapId, 4), goods2Grid);
            ShowMonsters(monsterList, mapId);
        }

        /// <summary>
        /// 显示首通奖励
        /// </summary>
        private void ShowFirstGoods(List<ItemContainer> goodsList, uint[] awardIdList, UIGrid grid)
        {
            int awardSum = 0;
            for (int i = 0; i < goodsList.Count; i++)
            {
                if (i < awardIdList.Length/2)
                {
                    uint goodsId = awardIdList[awardSum];
                    uint goodsNum = awardIdList[awardSum + 1];
                    goodsList[i].gameObject.SetActive(true);
                    goodsList[i].setGoods(goodsId, 0);
                    goodsList[i].setItemCount(goodsNum);
                    goodsList[i].updateGoodsSprite();
                }
                else
                {
                    goodsList[i].gameObject.SetActive(false);
                }
                awardSum += 2;
            }
            grid.Reposition();
        }

        /// <summary>
        /// 显示掉落
        /// </summary>
        private void ShowDrops(List<ItemContainer> goodsList, uint[] awardIdList, UIGrid grid)
        {
            for (int i = 0; i < goodsList.Count; i++)
            {
                if (i < awardIdList.Length)
                {
                    uint goodsId = awardIdList[i];
                    goodsList[i].gameObject.SetActive(true);
                    goodsList[i].setGoods(goodsId, 0);
                    goodsList[i].updateGoodsSprite();
                }
                else
                {
                    goodsList[i].gameObject.SetActive(false);
                }
            }
            grid.Reposition();
        }

        /// <summary>
        /// 显示怪物
        /// </summary>
        /// <param name="mapid"></param>
        private void ShowMonsters(List<MonsterContainer> monList, uint mapid)
        {
            monList[0].setMonster(uint.Parse(BaseDataMgr.instance.GetSysDungeonTree(mapid).icon), ViewLayer.TopUILabyer);
        }

        /// <summary>
        /// 扫荡按钮事件
        /// </summary>
        private void FastFight1OnClick(GameObject go, uint mapid)
        {
            Singleton<CopyPointMode>.Instance.selectedCopyPoint = mapid;
            Singleton<FastFightHelp>.Instance.FastFightJudge(mapid, 1, go.GetComponent<Button>(), false, fubennum);
        }

        /// <summary>
        /// Same as the single sweep but with the multi-sweep count Nsaodang.
        /// </summary>
        private void FastFightNOnClick(GameObject go, uint mapid)
        {
            Singleton<CopyPointMode>.Instance.selectedCopyPoint = mapid;
            Singleton<FastFightHelp>.Instance.FastFightJudge(mapid, Nsaodang, go.GetComponent<Button>(), false, fubennum);
        }

        /// <summary>
        /// 对应副本一些按钮设置
        /// </summary>
        /// <param name="mapId"></param>
        private void IsNumCan(uint mapId)
        {
            bool mr_tianchuan = false;              //挑战按钮
            bool mr_saodang1 = false;

            SysMapVo newSysMapVo = BaseDataMgr.instance.GetMapVo(mapId);
            PCustomDataType.PDungeonMapInfo temPDungeonMapInfo = Singleton<CopyPointMode>.Instance.GetPointInfo(mapId);
            int maxFightNum = newSysMapVo.enter_count;
            if (maxFightNum == 0)
			{
			    // With remainCopyTimes at -1 the checks below fail, so both buttons stay disabled
			    // for copies whose enter_count is 0.
			    this.remainCopyTimes = -1;
			}
			else if (temPDungeonMapInfo == null)
			{
				this.remainCopyTimes = maxFightNum;
			}
			else
			{
				remainCopyTimes = maxFightNum - temPDungeonMapInfo.enterCount;
			}

            switch (selectCopyType)
            {
                case CopyType.Common:
                if (Singleton<CopyPointMode>.Instance.NormalRemainTimes > 0 && remainCopyTimes > 0 && MeVo.instance.Level >= newSysMapVo.lvl)
                    {
                        mr_tianchuan = true;
                        mr_saodang1 = true;
                    }
                    break;
                case CopyType.Elite:
                    if (Singleton<CopyPointMode>.Instance.SuperRemainTimes > 0 && remainCopyTimes > 0 && MeVo.instance.Level >= newSysMapVo.lvl)
                    {
                        mr_tianchuan = true;
                        mr_saodang1 = true;
                    }
                    break;
                case CopyType.Hard:
                    if (Singleton<CopyPointMode>.Instance.HardRemainTimes > 0 && remainCopyTimes > 0 && MeVo.instance.Level >= newSysMapVo.lvl)
                    {
                        mr_tianchuan = true;
                        mr_saodang1 = true;
                    }
                    break;
            }
            
            if(Singleton<CopyPointMode>.Instance.GetStarNum(mapId) < 3)
            {
                mr_saodang1 = false;

            }


            btn_fight.isEnabled = mr_tianchuan;
            btn_fast_fight1.isEnabled = mr_saodang1;


            btn_fast_fight2.isEnabled = mr_saodang1;

            // Every background is reset to opaque white whether or not the button is enabled.
            NGUITools.FindInChild<UISprite>(btn_fast_fight1.gameObject, "background").color = new Color(1, 1, 1, 1);

            NGUITools.FindInChild<UISprite>(btn_fight.gameObject, "background").color = new Color(1, 1, 1, 1);
            NGUITools.FindInChild<UISprite>(btn_fast_fight2.gameObject, "background").color = new Color(1, 1, 1, 1);
        }

        #endregion
    }
}
