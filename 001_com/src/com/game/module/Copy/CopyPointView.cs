/*
 * Shows one category of stages as rows built from dungeon-tree config. Each row carries remaining
 * attempts, stars, rewards, a fight button and a quick-fight button, and the panel also shows a
 * reset counter. Init wires the widgets and category toggles. Opening the view schedules selection
 * of the toggle at openType; that toggle's state change stores openId and calls InitDate to
 * rebuild the rows. Events from CopyPointMode and GoodsMode, subscribed in RegisterUpdateHandler,
 * rebuild the rows or refresh the reset count. Fight clicks go through FihtOnClick, which sets
 * CopyMode.CopyPointId from openId before changing scene.
 */
using UnityEngine;
using System.Collections.Generic;
using com.game.Public.Confirm;
using com.game.vo;
using com.game.module.test;
using com.game.module.map;
using com.game.module.fight.vo;
using com.game.utils;
using Com.Game.Module.Manager;
using com.game.manager;
using com.game.sound;
using com.net.debug;
using com.game.Public.LocalVar;
using com.game.data;
using com.game.consts;
using Com.Game.Module.Role;
using com.game.module.main;
using com.game.Public.Message;

namespace Com.Game.Module.Copy
{
    public class CopyPointView : BaseView<CopyPointView>
    {

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }
        public override int panelID
        {
            get { return 280; }
        }

        /// <summary>
        /// Template row, hidden in Init and cloned by InitDate whenever a row with the needed index
        /// name does not exist yet.
        /// </summary>
        private GameObject itemModel;
        private UIGrid itemGrid;

        private com.game.data.SysDungeonTreeVo DungeonTreeVo;
        //开始扫荡按钮//

        Button btn_saodang;
        UILabel saodangjuan;
        Button btn_reset;
        UILabel reset;
        int Count = 0;
        UISprite juan;
        List<uint> reward;
        UIGrid rewardGrid;
        GameObject rewardModel;

        int ResetNum = 0;
        /// <summary>
        /// Sum of remaining attempts over the unlocked stages of the shown category, recomputed by
        /// InitDate; OnReset refuses a reset while it is above zero.
        /// </summary>
        int CopyTotalNum = 0;
        /// <summary>
        /// Cleared to zero at the start of InitDate; ShowButton uses it to pick between the sweep
        /// controls and the reset controls, and fastFight sends it as the count.
        /// </summary>
        int TotalNum = 0;

        UIPanel CopydetailViews;
        /// <summary>
        /// Toggle objects under "func"; their names are parsed as dungeon-tree ids, so each must be
        /// a numeric string.
        /// </summary>
        List<GameObject> funcGo;

        protected override void Init()
        {
            reward = new List<uint>();
            CopydetailViews = FindInChild<UIPanel>("CopydetailViews");
            //副本名字名字列表//
            itemGrid = FindInChild<UIGrid>("CopydetailViews/Grid");
            itemModel = FindChild("CopydetailViews/Grid/CopyDetailView");

            //开始扫荡按钮//
            btn_saodang = FindInChild<Button>("remain/btn_saodang");
            btn_saodang.onClick = OnSaoDang;
            saodangjuan = FindInChild<UILabel>("remain/saodangjuan");
            btn_reset = FindInChild<Button>("remain/btn_reset");
            btn_reset.onClick = OnReset;
            reset = FindInChild<UILabel>("remain/reset");
            reset.text = string.Empty;
            //扫荡卷图片//
            juan = FindInChild<UISprite>("remain/saodangjuan/juan");
            // Uses goods id 100238, the same id the quick-fight handler counts in the bag.
            juan.SetItemIcon(100238L);
            itemModel.SetActive(false);

            rewardGrid = FindInChild<UIGrid>("Reward/Grid");
            // Child "1" of the reward grid is the template UpdateRewaed clones when more reward
            // slots are needed.
            rewardModel = NGUITools.FindChild(rewardGrid.gameObject, "1");

            gri_func = FindInChild<UIGrid>("func");

            // Runs after gri_func, saodangjuan and reset are assigned, because InitDate writes
            // both labels and ends in UpdateHHHd, which walks gri_func's children.
            InitDate(101);

            funcGo = new List<GameObject>();
            for (int i = 0; i < gri_func.transform.childCount; i++)
            {
                // All toggles share one handler; OnStateChange reads UIToggle.current to learn
                // which toggle fired.
                gri_func.transform.GetChild(i).GetComponent<UIToggle>().onStateChange = OnStateChange;
                funcGo.Add(gri_func.transform.GetChild(i).gameObject);
            }
        }
        UIGrid gri_func;
        /// <summary>
        /// Its enum value is used as a child index of gri_func in OpenViewHelper, so the enum order
        /// has to match the order of the toggle children.
        /// </summary>
        private CopyPointType openType = CopyPointType.Mount;//打开类型 用于点击排行榜跳转

        /// <summary>
        /// Last selected category id; SetCopyId and the UPDATE_COPYS_INFO rebuild both read it.
        /// </summary>
        uint openId = 101;
        private void OnStateChange(bool b)
        {
            // Only a toggle switching on rebuilds the list; a switch-off call does nothing.
            if (b)
            {
                // uint.Parse throws if the toggle's name is not a number.
                openId = uint.Parse(UIToggle.current.name);
                InitDate(openId);
            }
        }

        private void UpdateFunc()
        {
            foreach (var item in funcGo)
            {
                uint[] ids = com.game.manager.BaseDataMgr.instance.GetSysDungeonTree(uint.Parse(item.name)).list.GetStringToUInt();

                if (ids.Length > 0)
                {
                    com.game.data.SysMapVo map = com.game.manager.BaseDataMgr.instance.GetMapVo(ids[0]);
                    // A category is shown only when the player's level reaches the lvl of the
                    // first stage in its list. For example, a first-stage lvl of 30 with player
                    // Level 29 hides it; a category with an empty list is hidden too.
                    item.SetActive(MeVo.instance.Level >= map.lvl);
                }
                else {
                    item.SetActive(false);
                }
                
            }
            
        }


        /// 初始化副本列表
        public void InitDate(uint type = 101) {
            TotalNum = 0;
            CopyTotalNum = 0;
            // The type argument is a dungeon-tree id; its list string is converted into the stage
            // map ids that drive one row each.
            DungeonTreeVo = BaseDataMgr.instance.GetSysDungeonTree(type);
            uint[] Ids = DungeonTreeVo.list.GetStringToUInt();
            bool first = true;
            for (int i = 0; i < Ids.Length; i++) {
                uint Id = Ids[i];
                // Row objects are reused by index name and created from the template only when
                // missing. Rows left over from a longer category are hidden after the loop.
                GameObject item_ = NGUITools.FindChild(itemGrid.gameObject, i.ToString());
                if (item_ == null)
                {
                    item_ = NGUITools.AddChild(itemGrid.gameObject, itemModel);
                    item_.name = i.ToString();
                }

                item_.SetActive(true);

                com.game.data.SysMapVo copyMap = com.game.manager.BaseDataMgr.instance.GetMapVo(Id);
                NGUITools.FindInChild<UILabel>(item_, "name").text = copyMap.name;
                UISprite head = NGUITools.FindInChild<UISprite>(item_, "monsterGrid/1");
                head.atlas = Singleton<AtlasManager>.Instance.GetAtlas("MonsterHeadAtlas");
                head.spriteName = com.game.manager.BaseDataMgr.instance.GetSysDungeonTree(Id).icon;

                int max = 2;
                // Remaining attempts are 2 minus the times already used. For example, GetTimes
                // returning 1 gives 1, shown as "1/2"; a count above 2 gives a negative value,
                // which the type2 <= 0 check treats as none left.
                int type2 = max - Singleton<CopyPointMode>.Instance.GetTimes(Id);

                // The sd_count label reflects only the first stage of the category.
                if (first)
                {
                    NGUITools.FindInChild<UILabel>(gameObject, "sd_count").text = type2 + "/" + max;
                    first = false;
                }

                Button btn = NGUITools.FindInChild<Button>(item_, "btn");
                Button btn0 = NGUITools.FindInChild<Button>(item_, "btn_quick");
                UILabel lab = NGUITools.FindInChild<UILabel>(item_, "btnDesc");


                // A stage above the player's level hides both buttons and shows only the level
                // requirement.
                if (copyMap.lvl > MeVo.instance.Level)
                {

                    // Wraps the first entry of GetLevelString for the stage level in NGUI color
                    // tags, then switches color for the rest of the localized text.
                    lab.text = string.Format(LanguageManager.GetWord("CopyPointView_3600"), "[FF001E]" + VoUtils.GetLevelString((uint)copyMap.lvl)[0] + "[-][9d7354]");
                    btn.SetActive(false);
                    btn0.SetActive(false);
                   
                }
                else
                {
                    btn.SetActive(true);
                    btn0.SetActive(true);
                    // Quick fight starts disabled here; the star check further down is what may
                    // enable it.
                    btn0.isEnabled = false;
                    // Only unlocked stages add to CopyTotalNum, so locked stages never block a
                    // reset.
                    CopyTotalNum += type2;
                    lab.text = string.Empty;
                    btn.label.text = LanguageManager.GetWord("CopyPointView_3100");

                  
                    //可扫荡次数
                    if (type2 <= 0)
                    {
                        btn.isEnabled = false;

                    }
                    else
                    {
                        btn.isEnabled = true;
                        btn.background.alpha = 1f;

                        // Id is declared inside the loop body, so each row's lambda captures its
                        // own stage id.
                        btn.onClick = (o) =>
                        {
                            FihtOnClick(Id);
                        };
                    }
                }

                NGUITools.FindInChild<UILabel>(item_, "fightValue").text = ColorConst.Color2Text(LanguageManager.GetWord("CopyDetailView_100")) + ColorConst.Color2Text(com.game.manager.BaseDataMgr.instance.GetMapVo(Id).fight_capacity.ToString());


                //扫荡花费几个卷
                int starNum = Singleton<CopyPointMode>.Instance.GetStarNum(Id);
                // Quick fight is enabled only when the stage has at least one star and attempts
                // remain.
                if (starNum > 0)
                {
                    if (type2 > 0)
                    {
                        btn0.isEnabled = true;
                        btn0.background.alpha = 1f;
                    }
                    else
                    {
                        btn0.isEnabled = false;
                    }
                   
                }
                else
                {
                    btn0.isEnabled = false;
                }

                // The handler is attached whatever the enabled state; isEnabled is what keeps a
                // disabled button from being used.
                btn0.onClick = (o) =>
                {
                    // The quick fight needs 4 minus starNum of goods 100238. With 3 stars it needs
                    // 1; with 1 star and 2 in the bag it is 1 short, so openDiamSD offers to pay
                    // for 1 and ApplyFastFight runs only on confirm.
                    if (Singleton<GoodsMode>.Instance.getGoodsCountInBag(100238u) < 4 - starNum)
                    {
                        openDiamSD(4 - starNum - Singleton<GoodsMode>.Instance.getGoodsCountInBag(100238u), () =>
                        {
                            Singleton<CopyPointMode>.Instance.ApplyFastFight(Id);
                        });
                    }
                    else
                    {
                        Singleton<CopyPointMode>.Instance.ApplyFastFight(Id);
                    }
                };

                // Star children 1 to 3 are lit for every index up to starNum, e.g. starNum 2
                // lights stars 1 and 2.
                for (int n = 1; n <= 3; n++)
                {
                    NGUITools.FindChild(item_, "star/" + n + "/star1").SetActive((n <= starNum));
                }

                //icon
                SysDungeonRewardVo drd = com.game.manager.BaseDataMgr.instance.GetDataById<com.game.data.SysDungeonRewardVo>(Id);
                // A single reward_show entry is shared by all jobs; otherwise the entry is picked
                // by job, e.g. job 2 reads index 1.
                uint[][] temps = drd.reward_show[drd.reward_show.Length == 1 ? 0 : MeVo.instance.job - 1];
                GameObject itemGrid2_ = NGUITools.FindChild(item_, "itemGrid2");
                // Slot k+1 shows temps[k] as goods id gg[0] with count gg[1]; slots beyond the
                // reward list are hidden.
                for (int k = 0; k < itemGrid2_.transform.childCount; k++)
                {
                    if (temps.Length > k)
                    {
                        uint[] gg = temps[k];
                        ItemContainer it = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(item_, "itemGrid2/" + (k + 1))).initContainer();
                        it.gameObject.SetActive(true);
                        it.setGoods(gg[0]);
                        it.setItemCount(gg[1]);
                        it.updateGoodsSprite();
                        it.SetActive(true);
                    }
                    else
                    {
                        NGUITools.FindChild(item_, "itemGrid2/" + (k + 1)).SetActive(false);
                    }
                }
            }
            // Hides rows left from a longer category, walking consecutive index names from
            // Ids.Length until one is missing.
            for (int i = Ids.Length; NGUITools.FindChild(itemGrid.gameObject, i.ToString()) != null; i++)
            {
                NGUITools.FindChild(itemGrid.gameObject, i.ToString()).SetActive(false);
            }
            saodangjuan.text = string.Format(LanguageManager.GetWord("CopyPointView_2500"), TotalNum);
            // Reset count is the VIP free-time value plus reset items in the bag minus resets
            // already used, e.g. 2 + 1 - 1 = 2.
            reset.text = (int.Parse(BaseDataMgr.instance.GetGrowFreeTime(MeVo.instance.vip, 37u).value) + Singleton<GoodsMode>.Instance.getGoodsCountInBag(100298u) -  Singleton<CopyPointMode>.Instance.ResetNum).ToString();
            itemGrid.Reposition();
            ShowButton();

            UpdateHHHd();
        }

        
        private void UpdateHHHd()
        {
            for (int i = 0; i < gri_func.transform.childCount; i++)
            {
                GameObject obj = gri_func.transform.GetChild(i).gameObject;

                GameObject temp = NGUITools.FindChild(obj, "hhhd");

                var sysDungeonTreeVo = BaseDataMgr.instance.GetSysDungeonTree(uint.Parse(obj.name));
                uint[] ids = sysDungeonTreeVo.list.GetStringToUInt();
                // A category with no stages gets no marker.
                if (ids.Length == 0)
                {
                    temp.SetActive(false);
                    continue;
                }
                SysMapVo copyMap = BaseDataMgr.instance.GetDataById<SysMapVo>(ids[0]);

                // The marker shows when the category's first stage has attempts left and the
                // player's level meets that stage's lvl.
                temp.SetActive(2 - Singleton<CopyPointMode>.Instance.GetTimes(ids[0]) > 0 && !(MeVo.instance.Level < copyMap.lvl));
            }
        }
        

        //外部调用打开界面的方法
        public void OpenTheView(CopyPointType type = CopyPointType.Mount)
        {
            // openType must be set before OpenView so HandleAfterOpenView selects the requested
            // toggle.
            openType = type;
            OpenView();
        }
        protected override void HandleAfterOpenView()
        {
            // Toggle selection is scheduled through vp_Timer with zero delay rather than run
            // inline. Turning the toggle on then triggers OnStateChange and InitDate.
            vp_Timer.In(0.0f, OpenViewHelper);

            // Keeps the stage list panel drawn one layer above the panel of the window that holds it (the copy list or CopyView).
            GameObject host = Singleton<CopyMainView>.Instance.IsOpened ? Singleton<CopyMainView>.Instance.gameObject : Singleton<CopyView>.Instance.gameObject;
            CopydetailViews.depth = host.GetComponent<UIPanel>().depth + 1;
            UpdateFunc();
        }

        private void OpenViewHelper()
        {
            // Throws if openType's value is not a valid child index of gri_func.
            gri_func.transform.GetChild((int)openType).GetComponent<UIToggle>().value = true;
        }

        protected override void HandleBeforeCloseView()
        {
            base.HandleBeforeCloseView();
            // Clears the RoleLocked flag on the bottom-left main view when this view closes.
            Singleton<MainBottomLeftView>.Instance.RoleLocked = false;
        }

        private void FihtOnClick(uint mapId)
        {
            var copyMap = com.game.manager.BaseDataMgr.instance.GetMapVo(mapId);
            // The statistics step is sent on every fight click, before any check.
            StatisLog.SendNewbieStep(10080);
            // CopyPointId is set from openId before any scene change, on every path below.
            SetCopyId();
            // If CheckShowQuitTips returns true, this method returns and the scene change is left
            // to the delegate passed in. Otherwise the stage is entered directly, without the
            // level and fight-power prompt.
            if (com.game.module.Experience.ExperienceMode.CheckShowQuitTips(delegate ()
            {
                // Players at level 30 or below whose FightPoint is under the stage's
                // fight_capacity get a prompt, e.g. level 25 with 4000 against 5000.
                if ((MeVo.instance.Level <= 30) && ((ulong)copyMap.fight_capacity > MeVo.instance.FightPoint))
                {
                    ConfirmMgr.Instance.ShowCommonAlert(LanguageManager.GetWord("CopyDetailView_300"), "OK_CANCEL", delegate()
                    {
                        Singleton<MapMode>.Instance.changeScene(mapId);
                    }, LanguageManager.GetWord("CopyDetailView_400"), delegate()
                    {
                        // The second choice closes all views and opens guide 107 instead of
                        // entering the stage.
                        ViewManager.CloseAllView();
                        Assets.Scripts.com.game.consts.UIGuideConst.openByUIGuideID(107);
                    },LanguageManager.GetWord("CopyDetailView_500"));
                }
                else
                {
                    Singleton<MapMode>.Instance.changeScene(mapId);
                }
                // Records the entered map id so it can be read back later under
                // "last_fight_copyid".
                LocalVarManager.SetInt("last_fight_copyid", (int)mapId);
            }))
                return;
            Singleton<MapMode>.Instance.changeScene(mapId);
            LocalVarManager.SetInt("last_fight_copyid", (int)mapId); 
        }
        /// <summary>
        /// 进入副本，为决斗服做的准备
        /// </summary>
        private void SetCopyId()
        {   
            //设置CopyId
            switch (openId)
            {
                // Maps category ids 101 to 601 onto CopyPointId values 551 to 556; any other
                // openId leaves CopyPointId as it was.
                case 101:
                    Singleton<CopyMode>.Instance.CopyPointId = 551;
                    break;
                case 201:
                    Singleton<CopyMode>.Instance.CopyPointId = 552;
                    break;
                case 301:
                    Singleton<CopyMode>.Instance.CopyPointId = 553;
                    break;
                case 401:
                    Singleton<CopyMode>.Instance.CopyPointId = 554;
                    break;
                case 501:
                    Singleton<CopyMode>.Instance.CopyPointId = 555;
                    break;
                case 601:
                    Singleton<CopyMode>.Instance.CopyPointId = 556;
                    break;
            }
        }

       private void UpdateRewaed()
        { GameObject re;
            // Slot names run from "1"; existing children are reused while childCount allows, and
            // extra ones are cloned from rewardModel and scaled to 0.7.
            for (int i = 1; i <= reward.Count; i++)
            {
                if (rewardGrid.transform.childCount >= i)
                {
                    re = NGUITools.FindChild(rewardGrid.gameObject, i.ToString());
                }
                else
                {
                    re = NGUITools.AddChild(rewardGrid.gameObject, rewardModel);
                }
                re.name = i.ToString();
                re.transform.localScale = new Vector3(0.7f, 0.7f, 1);
                ItemContainer it = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(re, "background")).initContainer();
                it.gameObject.SetActive(true);
                it.setGoods(reward[i - 1]);
                it.updateGoodsSprite();
            }
            rewardGrid.Reposition();
        }

        #region Button OnClick 事件

        /**
         * 开始扫荡事件
         */
        void OnSaoDang(GameObject go)
        {
        }

        private void openDiamSD(int count, ClickCallback okFun)
        {
            string name = BaseDataMgr.instance.getGoodsVo(100238).name;
            uint price = BaseDataMgr.instance.GetSysPriceVos(1100).diam[0];
            // Cost is the first diamond price of price row 1100 times the shortfall, e.g. a price
            // of 10 for 3 items costs 30.
            int cost = (int)price * count;
            ConfirmMgr.Instance.ShowCommonAlert2(string.Format(LanguageManager.GetWord("FastFightView_700"), name, cost), "DAMIN_SD", okFun, LanguageManager.GetWord("ConfirmView.Ok"), null, LanguageManager.GetWord("ConfirmView.Cancel"));
        }

        private void diamSDCallBack()
        {
            fastFight();
        }

        private void fastFight()
        {
            Singleton<CopyPointMode>.Instance.fightNum = TotalNum;
            // The count is cast to byte, so values above 255 wrap.
            Singleton<CopyPointMode>.Instance.ApplyFastFight(0, (byte)TotalNum);
        }

        void OnReset(GameObject go)
        {
            com.game.data.SysVipDroitVo vo = BaseDataMgr.instance.GetGrowFreeTime(MeVo.instance.vip, 37u);
            int times = int.Parse(vo.value);
            int itemNum = Singleton<GoodsMode>.Instance.getGoodsCountInBag(100298u);
            // A reset is only offered once no unlocked stage in the category has attempts left.
            if (CopyTotalNum <= 0)
            {
                // Remaining resets use the same formula as the reset label: free times plus items
                // minus resets used.
                if (times + itemNum - Singleton<CopyPointMode>.Instance.ResetNum > 0)
                {
                    // When a reset item is in the bag, the confirm dialog shows no diamond price.
                    if (Singleton<GoodsMode>.Instance.getGoodsCountInBag(100298u) > 0)
                    {
                        ConfirmMgr.Instance.ShowOkCancelAlert(string.Format(LanguageManager.GetWord("CopyPointView_3300")), "OK_CANCEL", () => {
                            Singleton<CopyPointMode>.Instance.ResetCopyCount();
                        }, NGUIText.Alignment.Automatic);
                    }
                    else if (MeVo.instance.vip >= 4)
                    {
                        // Without the item, VIP 4 or higher may pay the first diamond price of
                        // price row 4904.
                        uint[] diams = BaseDataMgr.instance.GetSysPriceVos(4904).diam;
                        uint cost = diams[0];
                        ConfirmMgr.Instance.ShowOkCancelAlert(string.Format(LanguageManager.GetWord("CopyPointView_2800"), cost), "OK_CANCEL", () => {
                            Singleton<CopyPointMode>.Instance.ResetCopyCount();
                        }, NGUIText.Alignment.Automatic);
                    }
                    else
                    {
                        MessageManager.Show(LanguageManager.GetWord("CopyPointView_3000"));
                    }
                }
                else
                {
                    // Shown when free times and items are used up.
                    MessageManager.Show(LanguageManager.GetWord("CopyPointView_2900"));
                }
            }
            else
            {
                // Shown when attempts remain, so a reset would not change anything yet.
                MessageManager.Show(LanguageManager.GetWord("CopyPointView_3500"));
            }
        }
        #endregion


        #region 监听处理

        public override void RegisterUpdateHandler()
        {
            // Each subscription here has a matching removal in CancelUpdateHandler, so DataUpdated
            // is not left attached to either model.
            Singleton<CopyPointMode>.Instance.dataUpdated += DataUpdated;
            Singleton<GoodsMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<CopyPointMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<GoodsMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            if (sender == Singleton<CopyPointMode>.Instance && code == Singleton<CopyPointMode>.Instance.UPDATE_COPY_INFO)
            {

                // Copy info is requested again and only the reset label is refreshed here; the
                // rows are rebuilt when UPDATE_COPYS_INFO arrives.
                Singleton<CopyControl>.Instance.GetCopyInfo();

                reset.text = (int.Parse(BaseDataMgr.instance.GetGrowFreeTime(MeVo.instance.vip, 37u).value) + Singleton<GoodsMode>.Instance.getGoodsCountInBag(100298u) -  Singleton<CopyPointMode>.Instance.ResetNum).ToString();
            }
            else if (sender == Singleton<CopyPointMode>.Instance && code == Singleton<CopyPointMode>.Instance.UPDATE_FAST_FIGHT_AWARDS)
            {
                // Unlike HandleAfterOpenView, this always takes its depth from CopyMainView's
                // panel.
                CopydetailViews.depth = Singleton<CopyMainView>.Instance.gameObject.GetComponent<UIPanel>().depth + 1;
                UpdateFunc();
            }
            else if (sender == Singleton<CopyPointMode>.Instance && code == Singleton<CopyPointMode>.Instance.UPDATE_COPYS_INFO)
            {
                // Rebuilds the rows for the category that is currently selected.
                InitDate(openId);
                UpdateFunc();
            }
            else if (sender == Singleton<GoodsMode>.Instance && code == Singleton<GoodsMode>.Instance.UPDATE_GOODS)
            {
                // A bag change requests copy info again, since the reset count and quick-fight
                // checks depend on item counts.
                Singleton<CopyControl>.Instance.GetCopyInfo();
            }
        }

        #endregion




        //显示扫荡和重置按钮
        void ShowButton()
        {
            // Sweep button and its label show only when TotalNum is positive; the reset button and
            // counter show otherwise.
            btn_saodang.SetActive(TotalNum > 0);
            btn_reset.SetActive(!(TotalNum > 0));
            NGUITools.SetActive(saodangjuan, TotalNum > 0);
            NGUITools.SetActive(reset, !(TotalNum > 0));
        }
    }

}
