/*
 * Drives the trump advance panel: the left side shows a browsable model, its skills and equipment
 * slots, and the right side shows blessing progress, stars, costs and rewards for the next
 * advance. Opening the view shows a waiting view and requests advance info; the replies come back
 * through DataUpdated from TrumpMode, LingBaoGroupMode and GoodsMode. UpdateMountInfo then caches
 * the current info and table row and refreshes every section in a fixed order. Single advance
 * sends one request. Auto advance becomes a loop: each AUTO_UP reply calls OnAutoJJClick again
 * until OnStopClick clears m_IsAtuojj. Update rewrites a countdown label at most once per second
 * while the blessing has an expiry.
 */
using System.Collections.Generic;
using com.game.manager;

using UnityEngine;
using Com.Game.Module.Trump;
using UnityEngine.Events;
using PCustomDataType;
using com.game.utils;
using Com.Game.Module.Role;
using com.game.Public.Confirm;
using com.game.module.test;
using com.game.data;
using com.game.consts;
using com.game.vo;

namespace Com.Game.Module.Trump
{
    /// <summary>
    /// Singleton view over BaseView; all widget lookups happen once in Init, and every later
    /// refresh reuses the cached references.
    /// </summary>
    internal class TrumpAdvanceView : BaseView<TrumpAdvanceView>
    {
        /// <summary>
        /// OnEquipClick indexes this with the slot number minus one, so slot 1 uses the first entry
        /// and slot 3 the last; a slot numbered above three has no entry.
        /// </summary>
        List<uint> idList = new List<uint>() { 45001, 45101, 45201 };
        #region 变量

        #region 左边法宝形象
        /// <summary>
        /// 加点详细信息按钮
        /// </summary>
        private GameObject go_aptitudeTips; 
        /// <summary>
        /// 成长提示图标
        /// </summary>
        private GameObject go_growupTips;
        /// <summary>
        /// Holds the two ItemContainers built in Init; UpdateRewards indexes it by reward position,
        /// so a rewards array may list at most two entries.
        /// </summary>
        System.Collections.Generic.List<ItemContainer> adjianglis = new List<ItemContainer>();
        /// <summary>
        /// Shown only while StormDayMode reports id 10002 as open; HandleAfterOpenView sets it on
        /// each opening.
        /// </summary>
        GameObject desc;
        /// <summary>
        /// 装上去/卸下来 按钮
        /// </summary>
        Button btn_equip;
        /// <summary>
        /// 获取按钮
        /// </summary>
        Button btnGotoGet;
        /// <summary>
        /// 左箭头
        /// </summary>
        Button btn_left;
        /// <summary>
        /// 右箭头
        /// </summary>
        Button btn_right;
        /// <summary>
        /// 天赋
        /// </summary>
        Button btnaptitude;
        /// <summary>
        /// 成长 
        /// </summary>
        Button btngrowup;

        UIScrollView scrollView;
        UIGrid grid;
        UICenterOnChild centerOnChild;

        /// <summary>
        /// Lets the player drag-rotate the model; its target is set once the model finishes
        /// loading.
        /// </summary>
        SpinWithMouse modelSpin;
        /// <summary>
        /// Display of the model currently shown; LoadModeCallBack replaces it and DestoryModel
        /// disposes it and clears it to null.
        /// </summary>
        com.u3d.bases.display.character.PetDisplay PetModel;

        /// <summary>
        /// Parent transform that SetModel attaches the loaded model to.
        /// </summary>
        GameObject modelContainer;
        GameObject gridItemBase;

        GameObject wingListGo;

        GameObject noneObj;

        /// <summary>
        /// One talent skill button; UpdateSkillInfo always writes only index 0.
        /// </summary>
        List<Button> m_SkillBtns = new List<Button>();
        /// <summary>
        /// Two normal skill buttons; UpdateSkillInfo indexes these by normal_skill position, so a
        /// row may list at most two normal skills.
        /// </summary>
        List<Button> m_NormalSkillBtns = new List<Button>();

        private List<UnityEngine.GameObject> m_SkillItems;

        /// <summary>
        /// Children of the equip grid; index i stands for equipment position i + 1 throughout
        /// UpdateEquipInfo.
        /// </summary>
        private List<UnityEngine.GameObject> m_EquipItems;
        private List<ItemContainer> m_EquipItemContainer;

        List<UISprite> m_SkillSprite = new List<UISprite>();
        List<UISprite> m_NormalSkillSprite = new List<UISprite>();

        /// <summary>
        /// Name of the level being browsed, tinted by the row's color.
        /// </summary>
        UILabel wingjieshu;
        /// <summary>
        /// Fight point of the current level; UpdateTrumpAttr recomputes it only when called with
        /// level 0.
        /// </summary>
        UILabel  zhanlivalue;
        /// <summary>
        /// Each child row must contain "num", "Sprite", "addnum" and "linshinum" children; Init
        /// reads them all by name.
        /// </summary>
        UIGrid attrgrid;
        GameObject advancejl1;
        GameObject advancejl2;
        GameObject advancejiangli;

        /// <summary>
        /// Shown instead of the advance section once the current level equals ADVANCE_MAX_LVL.
        /// </summary>
        GameObject none;
        GameObject advance;

        /// <summary>
        /// Status line: UpdateGoodsInfo writes fixed text when the blessing is zero, and Update
        /// overwrites it with a countdown while a blessing is running.
        /// </summary>
        UILabel valuetext;
        /// <summary>
        /// Shows "owned/needed" for the advance item, red when short.
        /// </summary>
        UILabel usetext;
        UILabel txt;
        UISprite spr_useIcon;

        UISprite fengxian;
        /// <summary>
        /// Red dot on the advance button, shown when UpdateUpTips returns true.
        /// </summary>
        UISprite hhhd_up;
        UIGrid starGrid;
        UISprite[] stars;
        /// <summary>
        /// One label per attribute row, filled by UpdateLinShi.
        /// </summary>
        UILabel[] lab_LinShis;
        /// <summary>
        /// Fill is the blessing divided by the blessing needed for the current star.
        /// </summary>
        UISlider slider;

        /// <summary>
        /// Auto-buy toggle; when it is on, a shortage during advancing opens a purchase
        /// confirmation instead of stopping.
        /// </summary>
        UIToggle btn_Autobuy;

        Button btn_up;
        Button btn_upauto;
        /// <summary>
        /// Visible only while auto advance runs, and swapped with btn_up and btn_upauto by
        /// UpdateButton.
        /// </summary>
        Button btn_stop;

        #endregion
        /// <summary>
        /// Count of SysTrumpAdvance rows; levels are compared to it as the top level, so the code
        /// assumes levels are numbered from 1 without gaps.
        /// </summary>
        private int ADVANCE_MAX_LVL;
        /// <summary>
        /// 法宝属性描述
        /// </summary>
        List<UILabel> m_AttrNames = new List<UILabel>();
        List<UILabel> m_AttrNum = new List<UILabel>();
        List<UISprite> m_AttrSprites = new List<UISprite>();
        List<UILabel> m_AttrAddnum = new List<UILabel>();
        #region 右边激活
        #endregion

        #endregion

        #region  属性
        /// <summary>
        /// Returns false for this view.
        /// </summary>
        public override bool isDestroy
        {
            get { return false; }
        }
        /// <summary>
        /// Level recorded at the end of UpdateMountInfo; the auto loop compares the live level
        /// against it to notice that an advance changed the level.
        /// </summary>
        int jinjiechenggong;
        #endregion


        #region onclick 方法 按钮
        /// <summary>
        /// Star last drawn by UpdateStar; an AUTO_UP reply with a different star plays the star
        /// effect and refreshes the attributes.
        /// </summary>
        int oldStar = 0;

        /// <summary>
        /// True while the auto advance loop runs; only OnAutoJJClick sets it, and OnStopClick and a
        /// detected level change clear it.
        /// </summary>
        bool m_IsAtuojj;
        #endregion

        #region 数据包
        /// <summary>
        /// Advance info taken from TrumpMode at the last UpdateMountInfo; HandleAfterOpenView reads
        /// it before any fresh reply arrives, so on reopen it still holds the previous data.
        /// </summary>
        Proto.TrumpAdvanceInfoMsg_38_49 m_CurTrumpInfo;
        /// <summary>
        /// Table row for the current level; its goods, bless_value, rewards and clear flag drive
        /// the right side.
        /// </summary>
        SysTrumpAdvance m_CurTrumpAdvanceVo;
        /// <summary>
        /// 正在展示的进阶等级
        /// </summary>
        public uint CurSeclectMountLvl = 0;
        /// <summary>
        /// Level being browsed with the arrows; LoadMode keeps it between 1 and the current level
        /// plus one.
        /// </summary>
        private int m_CurViewTrumpLvl;
        /// <summary>
        /// Attribute map returned by TrumpAdvancetipsMode.AllAttr, used to compute the fight point.
        /// </summary>
        public Dictionary<Assets.Scripts.com.game.consts.PropertyConst, int> temattr = new Dictionary<Assets.Scripts.com.game.consts.PropertyConst, int>();
        #endregion

        #region 生命周期

        public TrumpAdvanceView()
        {

        }

        public override com.game.module.test.ViewLayer layerType
        {
            get
            {
                return com.game.module.test.ViewLayer.NoneLayer;
            }
        }
        public override int panelID
        {
            get { return 287; }
        }
        #endregion
        /// <summary>
        /// UpdateEquipInfo overwrites these once per slot: the first holds the result for the last
        /// filled slot handled, the second for the last empty slot handled.
        /// </summary>
        bool trumpEquipTip1;
        bool trumpEquipTip2;
        /// <summary>
        /// Position passed to GetEquip when a RUNEINFO event refreshes the equipment choice view.
        /// </summary>
        byte equippos;
        /// <summary>
        /// Makes OnAutoJJClick swap the buttons only on the first call of an auto run; OnStopClick
        /// sets it back to true.
        /// </summary>
        bool buttonac = true;
        /// <summary>
        /// Vo of the model that is loaded or loading; LoadMode compares its level with the browsed
        /// level to skip reloading the same model.
        /// </summary>
        com.game.vo.TrumpVo trumpModelVo;
        #region 初始化

        /// <summary>
        /// Caches every widget by path, so the prefab hierarchy must match these strings; an absent
        /// path fails here, not later.
        /// </summary>
        protected override void Init()
        {
            // Example: 10 advance rows give ADVANCE_MAX_LVL = 10, and a current level of 10 hides
            // the advance section.
            ADVANCE_MAX_LVL = BaseDataMgr.instance.GetDataListByType<SysTrumpAdvance>().Count;
            desc = FindChild("desc");
            #region Left

            wingListGo = FindChild("list");
            gridItemBase = FindChild("list/ScrollView/Grid/1");
            scrollView = FindInChild<UIScrollView>("list/ScrollView");
            grid = FindInChild<UIGrid>("list/ScrollView/Grid");
            centerOnChild = FindInChild<UICenterOnChild>("list/ScrollView/Grid");
            modelSpin = FindInChild<SpinWithMouse>("left/roleBg");
            modelContainer = FindChild("left/modelContainer");
            btn_equip = FindInChild<Button>("left/btn_equip");
            // Hidden until UpdateEquipBtn decides from the loaded model and the browsed level.
            btn_equip.label.text = LanguageManager.GetWord("TrumpAdvanceView_100");
            btn_equip.SetActive(false);
            btn_equip.onClick = onGoOutTrumpClick;

            btn_left = FindInChild<Button>("left/btn_leftthing");
            // Arrows change only the browsed level; they send no request.
            btn_left.onClick = (go) => OnLeftClick(go);
            btn_right = FindInChild<Button>("left/btn_rightthing");
            btn_right.onClick = (go) => OnRightClick(go);

            btnaptitude = FindInChild<Button>("left/aptitude");
            btnaptitude.onClick = OnaptitudeClick;
            // Red-dot children of the two tip buttons, toggled by UpdateTips.
            go_aptitudeTips = NGUITools.FindChild(btnaptitude.gameObject, "tips");
            btngrowup = FindInChild<Button>("left/growup");
            btngrowup.onClick = OngrowupClick;
            go_growupTips = NGUITools.FindChild(btngrowup.gameObject, "tips");
            // Opens the attribute tips view with no arguments.
            FindInChild<Button>("left/btn_property").onClick = (o)=> {
                com.game.module.test.Singleton<TrumpAdvanceTipsView>.Instance.OpenView(); 
            };
            m_SkillBtns.Add(this.FindInChild<Button>("left/skill/Grid/item"));
            m_SkillSprite.Add(this.FindInChild<UISprite>("left/skill/Grid/item/icon"));

            m_NormalSkillBtns.Add(this.FindInChild<Button>("left/normalskill/Grid/item1"));
            m_NormalSkillBtns.Add(this.FindInChild<Button>("left/normalskill/Grid/item2"));

            m_NormalSkillSprite.Add(this.FindInChild<UISprite>("left/normalskill/Grid/item1/icon"));
            m_NormalSkillSprite.Add(this.FindInChild<UISprite>("left/normalskill/Grid/item2/icon"));

            // 法宝装备格子
            m_EquipItems = new List<UnityEngine.GameObject>();
            // Replaces the list created just above with the grid's actual children, so the slot
            // count follows the prefab.
            var m_EquipGrid = this.FindInChild<UIGrid>("left/equip/Grid");
            m_EquipItems = NGUITools.GetChildren(m_EquipGrid.gameObject);

            wingjieshu = FindInChild<UILabel>("left/name/jieshu");
            zhanlivalue = FindInChild<UILabel>("advanced/new/zhanlisprite/zhanli");
            // Stays blank until the first UpdateTrumpAttr at level 0.
            zhanlivalue.text = "";
            #endregion

            #region Right
            attrgrid = FindInChild<UIGrid>("advanced/new/attr/Grid");

            advancejiangli = FindChild("advanced/new/advancejiangli");
            advancejl1 = FindChild("advanced/new/advancejiangli/1");
            advancejl2 = FindChild("advanced/new/advancejiangli/2");
            // AddMissingComponent returns the existing ItemContainer if one is already attached,
            // so reopening does not stack components.
            adjianglis.Add( NGUITools.AddMissingComponent<ItemContainer>(advancejl1));
            adjianglis.Add( NGUITools.AddMissingComponent<ItemContainer>(advancejl2));
            foreach (var item in adjianglis)
            {
                item.initContainer();
            }

            valuetext = FindInChild<UILabel>("advanced/new/advance/Label");
            usetext = FindInChild<UILabel>("advanced/new/advance/use/Label");
            spr_useIcon = FindInChild<UISprite>("advanced/new/advance/use/icon");
            slider = FindInChild<UISlider>("advanced/new/advance/zhi");
            txt = FindInChild<UILabel>("advanced/new/advance/zhi/txt");
            btn_Autobuy = FindInChild<UIToggle>("advanced/new/advance/ckb_danxuan_gou");
            // The toggle starts off on each Init; the handler below is attached after this
            // assignment.
            btn_Autobuy.value = false;
            btn_Autobuy.onStateChange = OnStateAuto;

            btn_up = FindInChild<Button>("advanced/new/advance/btn_up");
            btn_up.onClick = OnJJClick;
            hhhd_up = FindInChild<UISprite>("advanced/new/advance/btn_up/tips");
            btn_upauto = FindInChild<Button>("advanced/new/advance/btn_upauto");
            btn_upauto.onClick = OnAutoJJClick;
            btn_stop = FindInChild<Button>("advanced/new/advance/btn_stop");
            btn_stop.onClick = OnStopClick;
            // Hidden until an auto run starts.
            btn_stop.SetActive(false);

            starGrid = this.FindInChild<UIGrid>("advanced/new/advance/stars");
            // Star capacity comes from the prefab; UpdateGoodsInfo hides the stars the current row
            // does not use.
            stars = new UISprite[starGrid.transform.childCount];
            for (int i = 0; i < starGrid.transform.childCount; i++)
            {
                Transform star = starGrid.transform.GetChild(i);
                stars[i] = star.GetComponent<UISprite>();
            }

            none = FindChild("advanced/new/none");
            advance = FindChild("advanced/new/advance");

            fengxian = FindInChild<UISprite>("advanced/new/bg/fengexian");
            #endregion
            m_AttrNames = new List<UILabel>();
            m_AttrNum = new List<UILabel>();
            m_AttrSprites = new List<UISprite>();
            m_AttrAddnum = new List<UILabel>();
            lab_LinShis = new UILabel[attrgrid.transform.childCount];
            // Per row: the number starts empty, and the arrow sprite and the added number start
            // hidden until a higher level is browsed.
            for (int i = 0; i < attrgrid.transform.childCount; i++)
            {
                Transform obj = attrgrid.transform.GetChild(i);
                m_AttrNames.Add(obj.GetComponent<UILabel>());
                var num = NGUITools.FindInChild<UILabel>(obj.gameObject, "num");
                num.text = "";
                var sprite = NGUITools.FindInChild<UISprite>(obj.gameObject, "Sprite");
                NGUITools.SetActive(sprite, false);
                var addnum = NGUITools.FindInChild<UILabel>(obj.gameObject, "addnum");
                NGUITools.SetActive(addnum, false);
                m_AttrNum.Add(num);
                m_AttrSprites.Add(sprite);
                m_AttrAddnum.Add(addnum);
                lab_LinShis[i] = NGUITools.FindInChild<UILabel>(obj.gameObject, "linshinum");
            }
        }

        /// <summary>
        /// Turning auto-buy off during an auto run stops it; turning it on starts nothing.
        /// </summary>
        void OnStateAuto(bool state)
        {
            if (state == false)
            {
                OnStopClick(null);
            }
        }


        /// <summary>
        /// Refreshes all three red dots; it runs after each UpdateMountInfo and each bag change.
        /// </summary>
        void UpdateTips()
        {
            go_aptitudeTips.SetActive(TrumpMode.Instance.CheckAptitudeTips());
            go_growupTips.SetActive(TrumpMode.Instance.CheckGrowupTips());
            NGUITools.SetActive(hhhd_up, UpdateUpTips());
        }

        /// <summary>
        /// True only when the current level is below 6, the loaded model has an advance row, both
        /// that row and the next level's row exist, and the bag holds at least goods[1] of item
        /// goods[0]. It checks the loaded model's level, not the current level. Example: goods =
        /// {item, 5} with 7 in the bag gives true.
        /// </summary>
        bool UpdateUpTips()
        {
            if (com.game.module.test.Singleton<TrumpMode>.Instance.m_CurTrumpAdvanceInfo != null&& com.game.module.test.Singleton<TrumpMode>.Instance.m_CurTrumpAdvanceInfo.lvl >= 6)
            {
                return false;
            }
            if (trumpModelVo == null||trumpModelVo.SysAdvance==null)
            {
                return false;
            }
            SysTrumpAdvance vo = BaseDataMgr.instance.GetDataById<SysTrumpAdvance>((uint)trumpModelVo.SysAdvance.level);
            if (vo == null)
            {
                return false;
            }

            SysTrumpAdvance vo2 = BaseDataMgr.instance.GetDataById<SysTrumpAdvance>((uint)trumpModelVo.SysAdvance.level + 1);
            if (vo2 == null)
            {
                return false;
            }

            int[] data = vo.goods;
            
            // The item row must exist; its id is read again to count the bag stock.
            var i = BaseDataMgr.instance.GetDataById<SysItemVo>((uint)data[0]);

            int goodsnum = Singleton<Com.Game.Module.Role.GoodsMode>.Instance.getGoodsCountInBag((uint)i.id);

            return data[1] <= goodsnum;
        }
        /// <summary>
        /// Returns 1000 unless trump has an att entry whose first element equals attr, in which
        /// case it returns that entry's third element; with several matches the last one wins.
        /// </summary>
        private static uint getTrainAttMax(SysTrumpVo trump, int attr)
        {
            uint retValue = 1000;
            if (trump != null)
            {
                foreach (var temp in trump.att)
                {
                    if (temp[0] == attr)
                        retValue = temp[2];
                }
            }
            return retValue;
        }
        #endregion

        #region 视图打开逻辑

        /// <summary>
        /// Shows the waiting view and requests the advance info; the panel is filled later, when
        /// the TRUMPADVANCE or TRUMPLVLINFO reply reaches DataUpdated.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.OpenView(true);
            Singleton<TrumpControl>.Instance.Send_38_49();
            desc.SetActive(com.game.module.test.Singleton<com.game.module.StormDay.StormDayMode>.Instance.IsOpenById(10002));
            if (m_CurTrumpInfo != null && m_CurTrumpInfo.lvl == ADVANCE_MAX_LVL)
            {
                none.SetActive(true);
                advance.SetActive(false);
                advancejiangli.SetActive(false);
            }
        }

        protected override void HandleBeforeCloseView()
        {
        }

        #endregion

        #region 事件回调
        /// <summary>
        /// Must subscribe the same three sources that CancelUpdateHandler removes, or replies would
        /// reach a closed view.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            TrumpMode.Instance.dataUpdated += DataUpdated;
            LingBaoGroupMode.Instance.dataUpdated += DataUpdated;
            Com.Game.Module.Role.GoodsMode.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            TrumpMode.Instance.dataUpdated -= DataUpdated;
            LingBaoGroupMode.Instance.dataUpdated -= DataUpdated;
            Com.Game.Module.Role.GoodsMode.Instance.dataUpdated -= DataUpdated;
        }

        /// <summary>
        /// Dispatches by sender and then by event code; codes from a source that are not listed are
        /// ignored.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            if (sender == LingBaoGroupMode.Instance)
            {
                // From LingBaoGroupMode only code 1 matters; it relabels the activation button.
                if (code == 1)
                {
                    UpdateEquipBtn();
                }
            }
            else if (sender == TrumpMode.Instance)
            {
                //法宝进阶信息
                if (code == (int)TrumpEvent.TRUMPADVANCE)
                {
                    UpdateMountInfo();
                }
                else if(code == (int)TrumpEvent.ERR_NOGOODS)
                {
                    // Out of goods ends an auto run and restores the buttons.
                    OnStopClick(null);
                }
                //自动强化
                else if (code == (int)TrumpEvent.AUTO_UP)
                {
                    // While auto runs, each reply calls OnAutoJJClick again, which sends the next
                    // request, so the loop continues until it is stopped. Otherwise a changed,
                    // non-zero level triggers a full re-request.
                    if(m_IsAtuojj)
                    {
                        OnAutoJJClick(null);
                    }
                    else
                    {
                        if (TrumpMode.Instance.m_CurTrumpAdvanceInfo.lvl != jinjiechenggong && TrumpMode.Instance.m_CurTrumpAdvanceInfo.lvl != 0)
                        {
                            m_IsAtuojj = false;
                            Singleton<TrumpControl>.Instance.Send_38_49();
                        }
                    }
                   
                    UpdateLinShi();
                    // Example: blessing 30 with bless_value[star - 1] = 120 sets the slider to
                    // 0.25. Star must be at least 1 and m_CurTrumpAdvanceVo must be set.
                    var data = m_CurTrumpAdvanceVo.bless_value;
                    slider.value = ((float)TrumpMode.Instance.m_CurTrumpAdvanceInfo.bless) / data[TrumpMode.Instance.m_CurTrumpAdvanceInfo.star - 1];
                    txt.text = TrumpMode.Instance.m_CurTrumpAdvanceInfo.bless.ToString();
                    // A star change plays the effect and recomputes the attributes before
                    // UpdateStar records the new star.
                    if (oldStar != TrumpMode.Instance.m_CurTrumpAdvanceInfo.star)
                    {
                        ShowStarEffect(TrumpMode.Instance.m_CurTrumpAdvanceInfo.star);
                        UpdateTrumpAttr();
                    }
                    UpdateStar(TrumpMode.Instance.m_CurTrumpAdvanceInfo.star);

                    //点击进阶后刷新物品数量
                    UpdateGoodsNum();
                }
                else if (code == (int)TrumpEvent.TRUMPADVANCEUP)
                {
                    // A level-up reply re-requests the full info, and that reply rebuilds the
                    // whole view.
                    Singleton<TrumpControl>.Instance.Send_38_49();
                }
                else if (code == (int)TrumpEvent.TRUMPLVLINFO)
                {
                    UpdateMountInfo();
                }
                else if (code == (int)TrumpEvent.RUNEINFO)
                {
                    // Pushes the fresh equipment list for equippos into the choice view before
                    // refreshing this view's attributes and slots.
                    Singleton<ChoiceequipView>.Instance.pGoods = GetEquip(equippos);
                    Singleton<ChoiceequipView>.Instance.Update();
                    UpdateTrumpAttr();
                    UpdateEquipInfo();
                }
                else if (code == (int)TrumpEvent.TRUMPUPDATE)
                {
                    Singleton<TrumpControl>.Instance.Send_38_49();
                }
            }
            else if (sender == Com.Game.Module.Role.GoodsMode.Instance)
            {
                // Bag changes affect the red dots and the cost label only.
                if (code == Com.Game.Module.Role.GoodsMode.Instance.UPDATE_GOODS)
                {
                    UpdateTips();
                    UpdateGoodsNum();
                }
            }
        }

        /// <summary>
        /// Lights the first star - 1 sprites. Example: star 3 sets indices 0 and 1 to "star02" and
        /// the rest to "star01". Also records the star in oldStar.
        /// </summary>
        void UpdateStar(int star)
        {
            oldStar = star;
            for (var i = 0; i < stars.Length; i++)
            {
                if (i < star - 1)
                {
                    stars[i].spriteName = "star02";
                }
                else
                {
                    stars[i].spriteName = "star01";
                }
            }
        }
        /// <summary>
        /// 显示星星爆炸特效
        /// </summary>
        /// <param name="newStar"></param>
        void ShowStarEffect(byte newStar)
        {
            int star = newStar - 1;
            if (star > 0)
                com.game.module.effect.EffectMgr.Instance.CreateUIEffect("30063", stars[star - 1].transform.position);
        }
        /// <summary>
        /// 刷新进阶消耗物品数量
        /// </summary>
        private void UpdateGoodsNum()
        {
            if (m_CurTrumpAdvanceVo != null && m_CurTrumpAdvanceVo.goods.Length > 0)
            {
                int bagitemnum = Singleton<Com.Game.Module.Role.GoodsMode>.Instance.getGoodsCountInBag((uint)m_CurTrumpAdvanceVo.goods[0]);
                var vo = BaseDataMgr.instance.GetDataById<SysItemVo>((uint)m_CurTrumpAdvanceVo.goods[0]);
                ItemSpriteExt.SetItemIcon(spr_useIcon, vo.icon);
                if (bagitemnum < m_CurTrumpAdvanceVo.goods[1])
                {
                    usetext.text = com.game.consts.ColorConst.RedText(bagitemnum + "/" + m_CurTrumpAdvanceVo.goods[1]);
                }
                else
                {
                    usetext.text = com.game.consts.ColorConst.Color1Text(bagitemnum + "/" + m_CurTrumpAdvanceVo.goods[1]);
                }
            }
        }

        /// <summary>
        /// Rebuilds the view from TrumpMode. It resets the browsed level to the current one, so any
        /// browsing is discarded. Sections refresh in order: attributes, rewards, progress or the
        /// max-level state, skills, name, slots, model. jinjiechenggong is set last so the auto
        /// loop compares against the level just shown.
        /// </summary>
        void UpdateMountInfo()
        {

            m_CurTrumpInfo = Singleton<TrumpMode>.Instance.m_CurTrumpAdvanceInfo;
            m_CurViewTrumpLvl = m_CurTrumpInfo.lvl;
            CurSeclectMountLvl = (uint)Singleton<TrumpMode>.Instance.GetTrumpAdvanceInfo((uint)m_CurViewTrumpLvl).level;
            m_CurTrumpAdvanceVo = Singleton<TrumpMode>.Instance.GetTrumpAdvanceInfo(m_CurTrumpInfo.lvl);
            UpdateTrumpAttr();
            UpdateRewards();

            // At the top level there is no next row to advance to, so progress is skipped and the
            // advance section and rewards are hidden.
            if (m_CurTrumpInfo.lvl == ADVANCE_MAX_LVL)
            {
                none.SetActive(true);
                advance.SetActive(false);
                advancejiangli.SetActive(false);
            }
            else
            {
                UpdateGoodsInfo();
            }
            UpdateSkillInfo();
            UpdateAdvanceView();
            UpdateEquipInfo();
            LoadMode();

            jinjiechenggong = m_CurTrumpInfo.lvl;
            UpdateTips();
        }
        void UpdateRight()
        {
        }
        /// <summary>
        /// 刷新属性
        /// </summary>
        void UpdateTrumpAttr(uint ilvl = 0)
        {
            temattr = TrumpAdvancetipsMode.AllAttr(ilvl,m_AttrNames,m_AttrNum,m_AttrAddnum);
            if (ilvl == 0)
                zhanlivalue.text = com.game.consts.GoodsConst.CalcTrumpFightPoint(temattr,false).ToString();
        }
        /// <summary>
        /// usingnum is true only when browsing above the current level; then each row's arrow
        /// sprite and added number show.
        /// </summary>
        void UpdateAdvanceView()
        {
            var  sysT = Singleton<TrumpMode>.Instance.GetTrumpAdvanceInfo((uint)m_CurViewTrumpLvl);
            wingjieshu.text = com.game.utils.ColorUtils.GetEquipColor(sysT.color,sysT.name);
            bool usingnum = (m_CurViewTrumpLvl > m_CurTrumpInfo.lvl);
            UpdateLinShi();
            foreach (var item in m_AttrSprites)
            {
                NGUITools.SetActive(item, usingnum);
            }
            foreach (var item in m_AttrAddnum)
            {
                NGUITools.SetActive(item, usingnum);
            }
        }
        /// <summary>
        /// 刷新临时属性
        /// </summary>
        void UpdateLinShi()
        {
            for (int i = 0; i < lab_LinShis.Length; ++i)
            {
                if (m_CurViewTrumpLvl <= m_CurTrumpInfo.lvl && m_CurTrumpInfo.bless != 0)
                {
                    NGUITools.SetActive(lab_LinShis[i], true);  
                }
                else
                {
                    NGUITools.SetActive(lab_LinShis[i], false);
                }
            }
            var dt =  BaseDataMgr.instance.GetDataById<SysTrumpAdvance>((uint)m_CurTrumpInfo.lvl);//因数据表里信息始终为下一进阶等级相关数据，所以用进阶等级读表
            float bless = dt.bless_value[m_CurTrumpInfo.star - 1];
            var att = dt.att[m_CurTrumpInfo.star - 1];
            uint[][] data2 = null;
            if (m_CurTrumpInfo.star == 1&&m_CurTrumpInfo.lvl>1)
            {
                // Star 1 has no earlier step in this row, so the previous row's final step is used
                // as the base.
                var dt2 = BaseDataMgr.instance.GetDataById<SysTrumpAdvance>((uint)(m_CurTrumpInfo.lvl - 1));
                data2 = dt2.att[dt2.att.Length - 1];
            }
            else if(m_CurTrumpInfo.star>1)
            {
                data2 = dt.att[m_CurTrumpInfo.star - 2];
            }
            if (data2 != null)
            {
                for (int i = 0; i < lab_LinShis.Length; ++i)
                {
                    lab_LinShis[i].text = string.Format(LanguageManager.GetWord("WingView_900"),(uint)((m_CurTrumpInfo.bless / bless) * (att[i][1] - data2[i][1])));
                }
            }
            else
            {
                for (int i = 0; i < lab_LinShis.Length; ++i)
                {
                    lab_LinShis[i].text = string.Format(LanguageManager.GetWord("WingView_900"), (uint)((m_CurTrumpInfo.bless / bless) * att[i][1]));
                }
            }
        }
        /// <summary>
        /// Each reward is {item id, count}; the count label is overwritten after setGoods with a
        /// count of 0.
        /// </summary>
        void UpdateRewards()
        {
            var datas = m_CurTrumpAdvanceVo.rewards;
            for (int i = 0; i < datas.Length; i++)
            {
                var data = datas[i];
                ItemContainer obj = adjianglis[i];
                obj.setGoods((uint)data[0], 0,true,  0);
                obj.labelNumber.text = data[1].ToString();
                obj.SetBind(0);
                obj.updateGoodsSprite(true);
            }
        }
        /// <summary>
        /// 激活验证信息
        /// </summary>
        void UpdateSkillInfo()
        {
            {
                var info = Singleton<TrumpMode>.Instance.GetTrumpAdvanceInfo((uint)m_CurTrumpInfo.lvl);
                m_SkillSprite[0].atlas = Singleton<Com.Game.Module.Manager.AtlasManager>.Instance.GetAtlas("SkillIcon");
                var vo = BaseDataMgr.instance.GetSysSkillBaseVo(info.talent_skill);
                m_SkillSprite[0].spriteName = vo.icon.ToString();

                // The talent button is named after its skill id, and the normal buttons after
                // their index.
                m_SkillBtns[0].gameObject.name = info.talent_skill.ToString();
                m_SkillBtns[0].onClick = (GameObject f) =>
                {
                    OnSkillClick(info.talent_skill, false);
                };
            }


            {
                var info = Singleton<TrumpMode>.Instance.GetTrumpAdvanceInfo((uint)m_CurViewTrumpLvl);
                for (int i = 0; i < info.normal_skill.Length; i++)
                {
                    // Copied into a variable declared inside the loop, so each click closure keeps
                    // its own skill id.
                    uint tempID = info.normal_skill[i];
                    m_NormalSkillSprite[i].atlas = Singleton<Com.Game.Module.Manager.AtlasManager>.Instance.GetAtlas("SkillIcon");
                    m_NormalSkillSprite[i].spriteName = BaseDataMgr.instance.GetSysSkillBaseVo(info.normal_skill[i]).icon.ToString();

                    m_NormalSkillBtns[i].gameObject.name = i.ToString();
                    m_NormalSkillBtns[i].onClick = (GameObject f) =>
                    {
                        OnSkillClick(tempID, true);
                    };
                }
            }


        }
        void OnSkillClick(uint skillID, bool isNormal)
        {
            com.game.module.test.Singleton<TrumpSkillTipsView>.Instance.OpenView(skillID, isNormal);
        }

        /// <summary>
        /// 是否提示可替换装备
        /// </summary>
        /// <returns></returns>
        public bool TrumpEquipTip()
        {
            if (trumpEquipTip1 || trumpEquipTip2)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 装备槽
        /// </summary>
        void UpdateEquipInfo()
        {
            List<PCustomDataType.PGoods> list = Singleton<TrumpEquipMode>.Instance.PetEquipList;
            for (int i = 0; i < m_EquipItems.Count; i++)
            {
                PCustomDataType.PGoods pg = null;
                for (int j = 0; j < list.Count; j++)
                {
                    if ((i + 1) == list[j].pos)
                    {
                        pg = list[j];
                    }
                }
                // Reuses the container attached on earlier refreshes and reinitialises it each
                // time.
                var itcon = NGUITools.AddMissingComponent<ItemContainer>(m_EquipItems[i]).initContainer();
                if (pg != null)
                {
                    itcon.setGoods(pg.goodsId, 0 , true,  0);
                    itcon.GoodsInfo = pg;
                    trumpEquipTip1 = trumpEquipCompare((byte)(i + 1), pg);
                    NGUITools.FindChild(itcon.gameObject, "melmeza").SetActive(trumpEquipTip1);
                }
                else
                {
                    itcon.setGoods(Singleton<Com.Game.Module.Manager.ItemManager>.Instance.EMPTY_ICON, 0,  true,  0);
                    trumpEquipTip2 = trumpEquipInGoods((byte)(i + 1));
                    NGUITools.FindChild(itcon.gameObject, "melmeza").SetActive(trumpEquipTip2);
                }
                itcon.setTipsActive(false);
                itcon.SetBind(0);
                itcon.updateGoodsSprite(true);
                itcon.gameObject.name = (i + 1).ToString();
               itcon.onClick = OnEquipClick;
            }
        }
        /// <summary>
        /// 背包是否有可替换装备
        /// </summary>
        /// <param name="pos"></param>
        /// <returns></returns>
        bool trumpEquipInGoods(byte pos)
        {
            var pgs = com.game.module.test.Singleton<GoodsMode>.Instance.GetEquipListByTypePos(GoodsConst.EquipType.TrumpEquip,pos);
            if (pgs.Count == 0)
            {
                return false;
            }
            for (int i = 0; i < pgs.Count; i++)
            {
                SysEquipVo vo = BaseDataMgr.instance.GetDataById<SysEquipVo>(pgs[i].goodsId);
                if (vo.lvl <= m_CurTrumpInfo.lvl)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// 可替换装备是否比当前装备属性高
        /// </summary>
        /// <param name="pos"></param>
        /// <param name="pg"></param>
        /// <returns></returns>
        bool trumpEquipCompare(byte pos, PCustomDataType.PGoods pg)
        {
            var pgs = com.game.module.test.Singleton<GoodsMode>.Instance.GetEquipListByTypePos(GoodsConst.EquipType.TrumpEquip, pos);
            if (pgs.Count != 0)
            {
                for (int i = 0; i < pgs.Count; i++)
                {
                    if (getAtt(pgs[i]) > getAtt(pg) && BaseDataMgr.instance.GetDataById<SysEquipVo>(pgs[i].goodsId).lvl <= m_CurTrumpInfo.lvl)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// 得到物品属性值(综合等级和星级)
        /// </summary>
        /// <param name="goods"></param>
        /// <returns></returns>
        double getAtt(PCustomDataType.PGoods goods)
        {
            double att = 0;
            SysEquipVo ev = BaseDataMgr.instance.getEquipVo(goods.goodsId);
            if (ev != null)
            {
                att = ev.extra_attr[0][2];
            }
            if (goods.star >= 1)
            {
                att += att * 0.2 * goods.star;
            }
            return att;
        }
        /// <summary>
        /// Parses the slot number from the object name set in UpdateEquipInfo, so renaming those
        /// objects would break this parse.
        /// </summary>
        void OnEquipClick(GameObject obj)
        {
            Singleton<ChoiceequipView>.Instance.OpenView(byte.Parse(obj.name),AdvancetipsView.Tipstype.Trump, idList[byte.Parse(obj.name) - 1]);
        }
        /// <summary>
        /// Shows level_2 - 1 stars, for example 5 of the prefab's stars when level_2 is 6, and
        /// repositions the grid after the fixed 30 width. With a zero blessing the status text
        /// depends on clear; otherwise Update writes the countdown.
        /// </summary>
        void UpdateGoodsInfo()
        {
            starGrid.cellWidth = 30;
            for (int i = 0; i < stars.Length; i++)
            {
                NGUITools.SetActive(stars[i], (i < m_CurTrumpAdvanceVo.level_2 - 1));
            }
            starGrid.Reposition();
            if (m_CurTrumpAdvanceVo.clear && m_CurTrumpInfo.bless == 0)
            {
                valuetext.text = string.Format("[f51d00]{0}[-]", LanguageManager.GetWord("TrumpAdvanceView_700"));
            }
            else if (m_CurTrumpInfo.bless == 0)
            {
                valuetext.text = string.Format("[9D7354]{0}[-]", LanguageManager.GetWord("TrumpAdvanceView_800"));
            }
            UpdateStar(m_CurTrumpInfo.star);
            var data = m_CurTrumpAdvanceVo.bless_value;
            slider.value = ((float)m_CurTrumpInfo.bless) / data[m_CurTrumpInfo.star - 1];
            txt.text = m_CurTrumpInfo.bless.ToString();
            UpdateGoodsNum();  
        }

        /// <summary>
        /// 进阶点击
        /// </summary>
        /// <param name="obj"></param>
        void OnJJClick(GameObject obj)
        {
            int bagitemnum = Singleton<Com.Game.Module.Role.GoodsMode>.Instance.getGoodsCountInBag((uint)m_CurTrumpAdvanceVo.goods[0]);

            if (bagitemnum < m_CurTrumpAdvanceVo.goods[1])
            {
                if (btn_Autobuy.value)
                {
                    ShowAutoBuyView((uint)m_CurTrumpAdvanceVo.goods[0], "TRUMP_ADVANCED", true,
                        delegate ()
                        {
                            com.game.module.test.Singleton<TrumpControl>.Instance.Send_38_50(true);
                        },
                        delegate ()
                        {
                            OnStopClick(null);
                        });
                }
                else
                {
                    OnStopClick(null);
                    Assets.Scripts.com.game.module.Role.Goods.GoodsGuideToGetView.Instance.OpenTheView((uint)m_CurTrumpAdvanceVo.goods[0]);
                }
                return;
            }
            else
            {
                Singleton<TrumpControl>.Instance.Send_38_50(false);
            }
        }
        /// <summary>
        /// 自动进阶
        /// </summary>
        /// <param name="obj"></param>
        void OnAutoJJClick(GameObject obj)
        {
            int bagitemnum = Singleton<Com.Game.Module.Role.GoodsMode>.Instance.getGoodsCountInBag((uint)m_CurTrumpAdvanceVo.goods[0]);

            if (obj!=null&&bagitemnum < m_CurTrumpAdvanceVo.goods[1] && !btn_Autobuy.value)
            {
                Assets.Scripts.com.game.module.Role.Goods.GoodsGuideToGetView.Instance.OpenTheView((uint)m_CurTrumpAdvanceVo.goods[0]);
                return;
            }

            if (buttonac)
            {
                // Switches the buttons only once per run; later loop calls skip this.
                m_IsAtuojj = true;
                UpdateButton();
                buttonac = false;
            }

            if (TrumpMode.Instance.m_CurTrumpAdvanceInfo.lvl != jinjiechenggong && TrumpMode.Instance.m_CurTrumpAdvanceInfo.lvl != 0)
            {
                m_IsAtuojj = false;
                Singleton<TrumpControl>.Instance.Send_38_49();
                return;
            }
            // Same shortage handling as a single advance, except that without auto-buy the loop
            // just stops and opens no guide.
            if (bagitemnum < m_CurTrumpAdvanceVo.goods[1])
            {
                if (btn_Autobuy.value)
                {             
                    ShowAutoBuyView((uint)m_CurTrumpAdvanceVo.goods[0], "TRUMP_ADVANCED", true,
                        delegate ()
                        {
                            com.game.module.test.Singleton<TrumpControl>.Instance.Send_38_50(true);
                        },
                        delegate ()
                        {
                            OnStopClick(null);
                        });
                }
                else
                {
                   OnStopClick(null);
                }
                return;
            }
            else
            {
                Singleton<TrumpControl>.Instance.Send_38_50(false);
            }
        }

        /// <summary>
        /// 弹出购买框
        /// </summary>
        /// <param name="itemId">物品ID</param>
        /// <param name="confirmCommand">传给服务器的confirm领域Json字段，用于标识调用者</param>
        /// <param name="useBindDiamond">是否优先使用绑钻</param>
        /// <param name="okFun">点击确定后的调用方法</param>
        /// <param name="cancelFun">点击取消后调用的方法</param>
        private void ShowAutoBuyView(uint itemId, string confirmCommand, bool useBindDiamond, ClickCallback okFun, ClickCallback cancelFun = null)
        {
            string name = BaseDataMgr.instance.GetDataById<SysItemVo>(itemId).name;
            PLimitGoods goods = Singleton<com.game.module.Mall.MallMode>.Instance.GetPLimitgoods(5, itemId);
            if (goods == null)
            {
                goods = Singleton<com.game.module.Mall.MallMode>.Instance.GetPLimitgoods(1, itemId);
            }
            useBindDiamond = MeVo.instance.bindingDiamond == 0 ? false : true;
            string message = null;
            if (useBindDiamond)
            {
                message = string.Format(LanguageManager.GetWord("MallMode_300"), name, goods.price);
            }
            else
            {
                message = string.Format(LanguageManager.GetWord("MallMode_200"), name, goods.price);
            }
            ConfirmMgr.Instance.ShowSelectOneAlert2(message, confirmCommand, okFun, LanguageManager.GetWord("ConfirmView.Ok"), cancelFun, LanguageManager.GetWord("ConfirmView.Cancel"));
        }
        /// <summary>
        /// 停止点击
        /// </summary>
        /// <param name="obj"></param>
        public void OnStopClick(GameObject obj)
        {
            m_IsAtuojj = false;
            UpdateButton();
            buttonac = true;
        }


        /// <summary>
        /// Unity's overloaded bool check skips the update after the view's objects are destroyed,
        /// which matters when a late reply calls OnStopClick.
        /// </summary>
        void UpdateButton()
        {
            if (!gameObject || !btn_stop)
                return;
            btn_stop.SetActive(m_IsAtuojj);

            btn_up.SetActive(!m_IsAtuojj);

            btn_upauto.SetActive(!m_IsAtuojj);
        }

        /// <summary>
        /// If the selected level is already active it requests with 0, otherwise with the selected
        /// level.
        /// </summary>
        private void onGoOutTrumpClick(GameObject go)
        {
            if (IsGoOutTrump((int)CurSeclectMountLvl))
            {
                Singleton<LingBaoGroupControl>.Instance.RequestActive(0, 0);
            }
            else
            {
                Singleton<LingBaoGroupControl>.Instance.RequestActive(CurSeclectMountLvl, 0);
            }
        }
        #endregion

        #region 模型显示
        /// <summary>
        /// Clamps the browsed level and hides the arrows at the ends. Example: current level 4 and
        /// browsed 7 gives 5 with the right arrow hidden. The model is reloaded only when the level
        /// differs from the loaded one; loading finishes in LoadModeCallBack.
        /// </summary>
        void LoadMode()
        {
            btn_right.SetActive(true);
            btn_left.SetActive(true);
            if (m_CurViewTrumpLvl <= 1)
            {
                m_CurViewTrumpLvl = 1;
                btn_left.SetActive(false);
            }
            else if (m_CurViewTrumpLvl == ADVANCE_MAX_LVL)
            {
                btn_right.SetActive(false);
            }
            else if (m_CurViewTrumpLvl >= m_CurTrumpInfo.lvl + 1)
            {
                m_CurViewTrumpLvl = m_CurTrumpInfo.lvl + 1;
                btn_right.SetActive(false);
            }

            if (trumpModelVo == null||trumpModelVo.SysAdvance == null||trumpModelVo.SysAdvance.level != m_CurViewTrumpLvl)
            {
                DestoryModel();
                // The old model is already disposed here, so with no row the view stays without a
                // model.
                if (m_CurTrumpAdvanceVo == null)
                    return;
                trumpModelVo = TrumpLogic.CreateTrumpVo((uint)m_CurViewTrumpLvl, 1);
                trumpModelVo.ModelLoadCallBack += LoadModeCallBack;
                PetModel = com.u3d.bases.display.character.PetDisplay.CreatePet(trumpModelVo);              
            }
            UpdateEquipBtn();
        }
        /// <summary>
        /// Called once loading ends: it unsubscribes, and if the view closed meanwhile it disposes
        /// the model instead of showing it.
        /// </summary>
        void LoadModeCallBack(com.u3d.bases.display.BaseDisplay go)
        {
            if (gameObject == null)
            {
                return;
            }
            PetModel = (com.u3d.bases.display.character.PetDisplay)go;
            go.GetVo().ModelLoadCallBack -= LoadModeCallBack;
            if (!IsOpened && go != null)
            {
                DestoryModel();
                return;
            }
            modelSpin.target = PetModel.GoBase.transform;
            modelSpin.speed = 3f;
            SetModel();
        }

        /// <summary>
        /// Attaches the model under modelContainer at the origin, sets its yaw and scale from the
        /// advance row (or the base trump row when there is none), moves it to the "Mode" layer and
        /// turns off its collider.
        /// </summary>
        void SetModel()
        {
            if (PetModel != null && PetModel.GoBase != null)
            {
                modelSpin.target = PetModel.GoBase.transform.GetChild(0);
                modelSpin.speed = 3f;
                float scale = TrumpView.ModelDisplayScale(((com.game.vo.TrumpVo)PetModel.GetVo()).trumpId);
                PetModel.GoBase.transform.parent = modelContainer.transform;
                int mountlocalPositiony = 0;
                PetModel.GoBase.transform.localPosition = new UnityEngine.Vector3(0, mountlocalPositiony, 0);
                float roll = trumpModelVo.SysAdvance != null ? trumpModelVo.SysAdvance.show_angle : trumpModelVo.SysTrump.show_angle;
                PetModel.GoBase.transform.localRotation = UnityEngine.Quaternion.Euler(PetModel.GoBase.transform.localRotation.x, roll, PetModel.GoBase.transform.localRotation.z);
                // Without an advance row, the scale is the ratio for the trump's grade times the
                // display scale.
                float temp = trumpModelVo.SysAdvance != null ? trumpModelVo.SysAdvance.model_radio : trumpModelVo.SysTrump.model_ratio[trumpModelVo.pTrump.grade] * scale;
                PetModel.GoBase.transform.localScale = new UnityEngine.Vector3(temp, temp, temp);
                NGUITools.SetLayer(PetModel.GoBase, UnityEngine.LayerMask.NameToLayer("Mode"));
                PetModel.BoxCollider.enabled = false;
                PetModel.PlayUIShow();
            }
        }
        /// <summary>
        /// 是否出战按钮显示
        /// </summary>
        void UpdateEquipBtn()
        {
            if (PetModel == null || PetModel.GetVo() == null||m_CurTrumpAdvanceVo==null)
                return;
            if (IsGoOutTrump(m_CurViewTrumpLvl))
            {
                btn_equip.label.text = LanguageManager.GetWord("TrumpAdvanceView_1100");
            }
            else
            {
                btn_equip.label.text = LanguageManager.GetWord("TrumpAdvanceView_1200");
            }
            if (m_CurViewTrumpLvl > m_CurTrumpAdvanceVo.level)
            {
                btn_equip.SetActive(false);
            }
            else
            {
                btn_equip.SetActive(true);
            }
        }
        /// <summary>
        /// 是否出战
        /// </summary>
        /// <param name="lvl"></param>
        /// <returns></returns>
        public bool IsGoOutTrump(int lvl)
        {
            if (Singleton<LingBaoGroupMode>.Instance.activeTrumpList != null && Singleton<LingBaoGroupMode>.Instance.activeTrumpList.Count > 0)
            {
                foreach (var trumpinfo in Singleton<LingBaoGroupMode>.Instance.activeTrumpList)
                {
                    if (trumpinfo.trumpId == lvl)
                        return true;
                }
            }
            return false;
        }
        public void DestoryModel()
        {
            if (PetModel != null)
            {
                PetModel.Dispose();
                PetModel = null;
            }
        }
        #endregion

        #region 视图关闭逻辑
        /// <summary>
        /// Stops any auto run and hides the preview markers before the base close; a destroyed view
        /// skips everything.
        /// </summary>
        public override void CloseView()
        {
            if (gameObject == null)
            {
                return;
            }
            OnStopClick(null);
            foreach (var item in m_AttrSprites)
            {
                NGUITools.SetActive(item, false);

            }
            foreach (var item in m_AttrAddnum)
            {
                NGUITools.SetActive(item, false);
            }
            base.CloseView();
        }

        /// <summary>
        /// Disposes the model. If this level's blessing is cleared on expiry and some blessing is
        /// held, it opens the wish value tip with the blessing, the requirement for the current
        /// star and the expiry.
        /// </summary>
        public override void Clear()
        {
            DestoryModel();
            if (m_CurTrumpAdvanceVo != null && m_CurTrumpAdvanceVo.clear && m_CurTrumpInfo.bless != 0)
            {
                Singleton<AdvancewishvaluetipsView>.Instance.OpenView((int)m_CurTrumpInfo.bless, m_CurTrumpAdvanceVo.bless_value[m_CurTrumpInfo.star - 1], m_CurTrumpInfo.blessExpire, AdvancetipsView.Tipstype.Trump);            
            }
            base.Clear();
        }

        /// <summary>
        /// Decrements and clamps at 1, then refreshes the name, skills and model; the attribute
        /// rows are not recomputed here.
        /// </summary>
        void OnLeftClick(GameObject obj)
        {
            m_CurViewTrumpLvl--;
            if (m_CurViewTrumpLvl <= 1)
            {
                m_CurViewTrumpLvl = 1;
            }
            CurSeclectMountLvl = (uint)Singleton<TrumpMode>.Instance.GetTrumpAdvanceInfo((uint)m_CurViewTrumpLvl).level;
            UpdateAdvanceView();

            UpdateSkillInfo();

            LoadMode();
        }
        /// <summary>
        /// Increments and clamps at the current level plus one; only when the clamp applies are the
        /// attribute rows recomputed for that level.
        /// </summary>
        void OnRightClick(GameObject obj)
        {
            m_CurViewTrumpLvl++;
            if (m_CurViewTrumpLvl >= m_CurTrumpInfo.lvl + 1)
            {
                m_CurViewTrumpLvl = m_CurTrumpInfo.lvl + 1;
                UpdateTrumpAttr((uint)m_CurViewTrumpLvl);
            }
            CurSeclectMountLvl = (uint)Singleton<TrumpMode>.Instance.GetTrumpAdvanceInfo((uint)m_CurViewTrumpLvl).level;
            UpdateAdvanceView();

            UpdateSkillInfo();

            LoadMode();
        }
        #endregion

        #region Update方法
        /// <summary>
        /// Time of the last countdown write, so Update rewrites the label at most once per second
        /// of real time.
        /// </summary>
        float lastUpdateDownCountTime = -1;
        /// <summary>
        /// Runs the countdown only when the row clears its blessing, a blessing is held and its
        /// expiry has not passed.
        /// </summary>
        public override void Update()
        {
            //计算临时进阶的倒计时
            if (m_CurTrumpAdvanceVo != null
                && m_CurTrumpAdvanceVo.clear
                && TrumpMode.Instance.m_CurTrumpAdvanceInfo != null
                && TrumpMode.Instance.m_CurTrumpAdvanceInfo.bless != 0
                && TrumpMode.Instance.m_CurTrumpAdvanceInfo.blessExpire >= com.game.module.SystemData.ServerTime.Instance.Timestamp
                && (Time.realtimeSinceStartup - lastUpdateDownCountTime) > 1f
                && valuetext != null
                )
            {
                valuetext.text = GetDownCountStr();
                lastUpdateDownCountTime = Time.realtimeSinceStartup;
            }
            base.Update();
        }

        string str1;
        string str2;
        string str3;
        /// <summary>
        /// Seconds left are the expiry minus server time. Over a day, or at zero after clamping
        /// negatives, it returns fixed text chosen by clear; otherwise it formats the hh:mm:ss
        /// remainder. Example: 1000 seconds left is under 86400, so the formatted countdown is
        /// shown.
        /// </summary>
        public string GetDownCountStr()
        {
            int count = (int)TrumpMode.Instance.m_CurTrumpAdvanceInfo.blessExpire - com.game.module.SystemData.ServerTime.Instance.Timestamp;
            if (count > 60 * 60 * 24)
            {
                if (m_CurTrumpAdvanceVo.clear)
                {
                    return string.Format("[f51d00]{0}[-]", LanguageManager.GetWord("WingView_1600"));
                }
                else if (!m_CurTrumpAdvanceVo.clear)
                {
                    return string.Format("[9D7354]{0}[-]", LanguageManager.GetWord("WingView_1700"));
                }
            }
            if (count < 0)
                count = 0;
            string str = TimeUtil.GetTimeHhmmss(count);
            if (count == 0)
            {
                if (m_CurTrumpAdvanceVo.clear)
                {
                    return string.Format("[f51d00]{0}[-]", LanguageManager.GetWord("WingView_1600"));
                }
                else if (!m_CurTrumpAdvanceVo.clear)
                {
                    return string.Format("[9D7354]{0}[-]", LanguageManager.GetWord("WingView_1700"));
                }
            }
            return string.Format(LanguageManager.GetWord("TrumpAdvanceView_1300"), str);
        }
        #region 点击事件
        /// <summary>
        /// 天赋
        /// </summary>
        /// <param name="obj"></param>
        void OnaptitudeClick(GameObject obj)
        {
            Singleton<MountTalentTipsView>.Instance.OpenView(m_CurTrumpAdvanceVo.aptitude_max, AdvancetipsView.Tipstype.Trump);
        }
        /// <summary>
        /// 成长
        /// </summary>
        /// <param name="obj"></param>
        void OngrowupClick(GameObject obj)
        {
            Singleton<MountGrowupTipsView>.Instance.OpenView(m_CurTrumpAdvanceVo.grow_max, m_CurTrumpAdvanceVo.aptitude_max[0], AdvancetipsView.Tipstype.Trump);
        }
        #endregion
        #endregion
        /// <summary>
        /// Bag equipment of the trump type for the given position, as the choice view expects.
        /// </summary>
        public List<PCustomDataType.PGoods> GetEquip(byte pos)
        {
          return  com.game.module.test.Singleton<GoodsMode>.Instance.GetEquipListByTypePos(GoodsConst.EquipType.TrumpEquip, pos);
        }
    }
}
