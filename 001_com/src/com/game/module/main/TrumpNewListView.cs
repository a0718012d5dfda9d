/*
 * Builds and drives the trump list panel: a grid of owned and unowned trumps, plus three function
 * toggles that switch between the info, evolve and train sub-views whose singletons it binds to
 * its own child nodes in Init. UpdateTrumpList fills the grid from TrumpMode and TrumpLogic data.
 * Selecting an item sets m_CurSelectTrump, notifies OnSelectChange and refreshes the evolve/train
 * red dots through UpdateTips. TryOpenView records a requested starting page, which
 * HandleAfterOpenView applies a moment later through initOpenTips. Data events from TrumpMode and
 * GoodsMode rebuild the list or the red dots while the handlers are registered.
 */
using System;
using System.Collections.Generic;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using Com.Game.Module.Trump;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.Role;
using com.game.module.test;
using com.game.Public.UICommon;
using com.game.vo;
using UnityEngine;
using XLua;

namespace Com.Game.Module.Main
{
    [Hotfix(HotfixFlag.Stateless)]
    internal class TrumpNewListView : BaseView<TrumpNewListView>
    {
        /// <summary>
        /// Function toggles; m_EvolveToggle and m_TrainToggle are gated by function ids 347 and
        /// 348, both when shown in Init and when clicked.
        /// </summary>
        UIToggle m_TrumpToggle;
        UIToggle m_EvolveToggle;
        UIToggle m_TrainToggle;

        /// <summary>
        /// Red-dot objects on the evolve and train toggles, driven by UpdateTips for the selected
        /// trump.
        /// </summary>
        GameObject hhhd_Evolve;
        GameObject hhhd_Train;

        public bool isInit;

        #region 幻兽列表
        UIGrid m_TrumpGrid;
        GameObject m_TrumpGridItem;
        /// <summary>
        /// Pool of grid items reused across rebuilds; index 0 is the template item itself, and
        /// extra items are cloned from it on demand.
        /// </summary>
        List<GameObject> m_TrumpGridItemList;
        /// <summary>
        /// Scratch list refilled on each rebuild with unowned trumps that cannot yet be obtained,
        /// so they are drawn after the obtainable ones.
        /// </summary>
        List<SysTrumpVo> unOwnTrump = new List<SysTrumpVo>();
        #endregion

        #region 数据变量
        /// <summary>
        /// Last trump id passed to OnSelectChange; only updated when OnSelectChange is set.
        /// </summary>
        uint m_trumpID;//选中的幻兽ID
        #endregion

        UISprite spr_disTrain;
        UISprite spr_disEvolve;
        /// <summary>
        /// Function toggle last accepted by OnToggleStateChange; a rejected click turns this one
        /// back on.
        /// </summary>
        UIToggle current;
        /// <summary>
        /// Shared with the sub-views through OnSelectChange; UpdateTrumpList re-checks this trump
        /// after a rebuild.
        /// </summary>
        public SysTrumpVo m_CurSelectTrump;
        /// <summary>
        /// Invoked on a new trump selection and again before the panel closes.
        /// </summary>
        public Action OnSelectChange;
        /// <summary>
        /// Requested starting page: 1 for info, 347 for evolve, 348 for train, reset to 0 once
        /// initOpenTips has applied it.
        /// </summary>
        int type;
        int jinjiechenggong;
        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }

        public override int panelID
        {
            get
            {
                return 235;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return false;
            }
        }

        #region 界面
        /// <summary>
        /// Runs before the first open; isInit stays false until HandleAfterOpenView, so the list
        /// build here selects the first item when nothing is preselected.
        /// </summary>
        protected override void Init()
        {
            isInit = false;

            m_TrumpGrid = FindInChild<UIGrid>("trumplist/grid");

            #region 幻兽列表
            m_TrumpGridItem = m_TrumpGrid.gameObject.FindChild("item");
            m_TrumpGridItemList = new List<GameObject>();
            m_TrumpGridItemList.Add(m_TrumpGridItem);
            #endregion

            m_TrumpToggle = FindInChild<UIToggle>("function/grid/item1");
            m_EvolveToggle = FindInChild<UIToggle>("function/grid/item2");
            m_TrainToggle = FindInChild<UIToggle>("function/grid/item3");

            //红点
            #region
            m_EvolveToggle.SetActive(GameConfig.isFuncOpen(347));
            // Locked functions keep their toggle hidden here; unlocked but level-limited ones are
            // handled later by the "dis" sprites and CheckOpenState.
            m_TrainToggle.SetActive(GameConfig.isFuncOpen(348));


            spr_disEvolve = m_EvolveToggle.FindInChild<UISprite>("dis");
            spr_disTrain = m_TrainToggle.FindInChild<UISprite>("dis");

            hhhd_Evolve = m_EvolveToggle.gameObject.FindChild("tips");
            hhhd_Train = m_TrainToggle.gameObject.FindChild("tips");

            hhhd_Evolve.SetActive(false);
            hhhd_Train.SetActive(false);
            #endregion

            // The sub-view singletons are bound to child nodes of this panel before they are
            // closed, so their Open/Close calls act on these nodes.
            Singleton<TrumpNewInfoView>.Instance.gameObject = FindChild("trumpinfo");
            Singleton<TrumpNewEvolveView>.Instance.gameObject = FindChild("trumpevolve");
            Singleton<TrumpNewTrainView>.Instance.gameObject = FindChild("trumptrain");

            Singleton<TrumpNewInfoView>.Instance.CloseView();
            Singleton<TrumpNewEvolveView>.Instance.CloseView();
            Singleton<TrumpNewTrainView>.Instance.CloseView();

            UpdateTrumpList();
            // All three function toggles share one handler, which tells them apart through
            // UIToggle.current.
            m_TrumpToggle.onStateChange = m_EvolveToggle.onStateChange = m_TrainToggle.onStateChange = OnToggleStateChange;
        }


        /// <summary>
        /// 功能切换
        /// </summary>
        private void OnToggleStateChange(bool s)
        {
            // Only reacts to a toggle turning on that differs from the accepted one, so re-firing
            // the active toggle does not reopen its sub-view.
            if (s && current != UIToggle.current)
            {
                if (UIToggle.current == m_TrumpToggle)
                {
                    current = UIToggle.current;
                    Singleton<TrumpNewEvolveView>.Instance.CloseView();
                    Singleton<TrumpNewTrainView>.Instance.CloseView();
                    Singleton<TrumpNewInfoView>.Instance.OpenView();
                }
                else if (UIToggle.current == m_EvolveToggle && OpenLevelLimitManager.CheckOpenState(347, true))
                {
                    current = UIToggle.current;
                    Singleton<TrumpNewInfoView>.Instance.CloseView();
                    Singleton<TrumpNewTrainView>.Instance.CloseView();
                    Singleton<TrumpNewEvolveView>.Instance.OpenView();
                }
                else if (UIToggle.current == m_TrainToggle && OpenLevelLimitManager.CheckOpenState(348, true))
                {
                    current = UIToggle.current;
                    Singleton<TrumpNewInfoView>.Instance.CloseView();
                    Singleton<TrumpNewEvolveView>.Instance.CloseView();
                    Singleton<TrumpNewTrainView>.Instance.OpenView();
                }
                else
                {
                    // Reached when evolve or train fails CheckOpenState; the previous toggle is
                    // switched back on so the display keeps matching the open sub-view.
                    if (current)
                        current.value = true;
                }
            }
        }

        /// <summary>
        /// Default 1 opens the info page; pass 347 or 348 to start on evolve or train.
        /// </summary>
        public void TryOpenView(int type = 1)
        {
            this.type = type;
            OpenView();
        }

        /// <summary>
        /// 取得幻兽列表项
        /// </summary>
        private GameObject GetTrumpGridItem(int index)
        {
            // Indices past the pool clone the template under the grid; lower indices reuse an
            // existing item.
            GameObject item;
            if (index >= m_TrumpGridItemList.Count)
            {
                item = NGUITools.AddChild(m_TrumpGrid.gameObject, m_TrumpGridItem);
                m_TrumpGridItemList.Add(item);
            }
            else
            {
                item = m_TrumpGridItemList[index];
            }
            // Reused items are reactivated in case they were hidden.
            item.SetActive(true);
            return item;
        }

        private void UpdateTrumpListById(uint TrumpId)
        {

        }

        /// <summary>
        /// 刷新幻兽列表
        /// </summary>
        private void UpdateTrumpList()
        {
            int n = 0;

            GameObject item;
            UILabel lab;
            string color;
            UISprite spr;

            #region 刷新拥有的幻兽
            // Owned trumps are copied into a local list so sorting does not reorder the collection
            // held by TrumpMode.
            List<TrumpVo> dataList = new List<TrumpVo>();
            foreach (TrumpVo data in Singleton<TrumpMode>.Instance.AllTrumps)
            {
                dataList.Add(data);
            }
            // Sorted strongest first; see CompareTrumpData for the tie-breaks.
            dataList.Sort(CompareTrumpData);
            foreach (TrumpVo data in dataList)
            {
                item = GetTrumpGridItem(n++);
                // The item name is the trump id as text; OnToggleTrumpChange parses it back and
                // the selection step below finds items by it.
                item.name = data.SysTrump.id.ToString();

                NGUITools.FindInChild<UIToggle>(item).onStateChange = OnToggleTrumpChange;
                #region 名称
                color = GoodsConst.ConvertColorFormat(data.SysTrump.qlty, true);
                lab = NGUITools.FindInChild<UILabel>(item, "lab_name");
                lab.text = string.Format(color, data.SysTrump.name);
                #endregion

                #region 属性
                lab = NGUITools.FindInChild<UILabel>(item, "lab_txt");
                lab.text = string.Format(LanguageManager.GetWord("TrumpNewListView_100"), data.pTrump.fightPoint);
                #endregion

                #region 头像
                spr = NGUITools.FindInChild<UISprite>(item, "icon");
                // Owned trumps show the head picture for their current resGrade; unowned ones
                // always use index 0.
                spr.atlas = Singleton<ItemManager>.Instance.GetAtlasFromeIconId(data.SysTrump.head_pic[data.resGrade]);
                spr.spriteName = data.SysTrump.head_pic[data.resGrade].ToString();
                spr.IsGray = false;
                #endregion

                UISprite pzk = NGUITools.FindInChild<UISprite>(item, "pzk");

                UISprite effectbg = NGUITools.FindInChild<UISprite>(item, "effectbg");
                {
                    UIAtlas atlas= Singleton<AtlasManager>.Instance.GetAtlas("common");
                    effectbg.atlas = atlas;
                    pzk.atlas = atlas;
                }
               
                pzk.spriteName = UIUtils.getItemFrameNameByColor(data.SysTrump.qlty);
                effectbg.spriteName = UIUtils.getItemFrameNameByColor2(data.SysTrump.qlty);
                pzk.IsGray = false;
                #region 红点处理
                // An owned item gets a red dot when it can evolve, train or be reborn.
                NGUITools.FindChild(item, "tips").SetActive(TrumpLogic.CanEvolve(data.pTrump) || TrumpLogic.CanTrain(data.pTrump) || TrumpLogic.CanReborn(data.pTrump));
                #endregion
                // While TrumpView asks for a highlight, the first owned trump in sorted order that
                // can evolve or upgrade becomes the selection and the flag is cleared, so later
                // items do not override it.
                if (Singleton<TrumpView>.Instance.isPointShow)
                {
                    if (TrumpLogic.CanEvolve(data.pTrump) || TrumpLogic.CanUpgradeOrTopoTips(data.pTrump))
                    {
                        Singleton<TrumpView>.Instance.isPointShow = false;
                        m_CurSelectTrump = data.SysTrump;
                    }
                }
            }
            #endregion

            #region 刷新未拥有的幻兽
            // Unowned trumps fall into three groups: hidden by display config (skipped),
            // obtainable now (grayed, red dot on), and the rest (grayed, red dot off, placed
            // last).
            unOwnTrump.Clear();
            foreach (SysTrumpVo data in TrumpLogic.SysTrumps)
            {
                if (GameConfig.IsDisplayClose(data.id, DisplayCloseType.Pet)) { continue; }
                if (TrumpLogic.IsOwn(data)) { continue; }
                // Obtainable trumps are drawn right after the owned ones; the others wait in
                // unOwnTrump.
                if (TrumpLogic.CanOwn(data))
                {
                    item = GetTrumpGridItem(n++);
                    item.name = data.id.ToString();
                    NGUITools.FindInChild<UIToggle>(item).onStateChange = OnToggleTrumpChange;
                    #region 名称
                    color = GoodsConst.ConvertColorFormat(data.qlty, true);
                    lab = NGUITools.FindInChild<UILabel>(item, "lab_name");
                    lab.text = string.Format(color, data.name);
                    #endregion

                    #region 属性
                    float total = 0;
                    TrumpVo ownData = Singleton<TrumpMode>.Instance.GetTrumpByTrumpId(data.id);
                    // Unowned trumps have no fight point, so the label shows the sum of the second
                    // value of the first four att entries, truncated; for example 10.5 + 20 + 30 +
                    // 40.2 = 100.7 is shown as 100.
                    for (int i = 0; i < 4; i++)
                    {
                        total += data.att[i][1];
                    }
                    lab = NGUITools.FindInChild<UILabel>(item, "lab_txt");
                    lab.text = string.Format(LanguageManager.GetWord("TrumpNewListView_100"), (int)total);
                    #endregion

                    #region 头像
                    spr = NGUITools.FindInChild<UISprite>(item, "icon");

                    spr.atlas = Singleton<ItemManager>.Instance.GetAtlasFromeIconId(data.head_pic[0]);
                    spr.spriteName = data.head_pic[0].ToString();
                    spr.IsGray = true;
                    #endregion

                    UISprite pzk = NGUITools.FindInChild<UISprite>(item, "pzk");
                    UISprite effectbg = NGUITools.FindInChild<UISprite>(item, "effectbg");
                    effectbg.spriteName = UIUtils.getItemFrameNameByColor2(data.qlty);
                    pzk.atlas = Singleton<AtlasManager>.Instance.GetAtlas("common");
                    pzk.spriteName = UIUtils.getItemFrameNameByColor(data.qlty);
                    pzk.IsGray = true;
                    #region 红点处理
                    // Every obtainable but unowned trump always shows the red dot.
                    NGUITools.FindChild(item, "tips").SetActive(true);
                    #endregion
                }
                else
                {
                    // Deferred so these trumps follow all obtainable ones in the grid.
                    unOwnTrump.Add(data);
                }
            }
            #region 刷新未拥有的幻兽
            foreach (SysTrumpVo data in unOwnTrump)
            {
                item = GetTrumpGridItem(n++);
                item.name = data.id.ToString();
                NGUITools.FindInChild<UIToggle>(item).onStateChange = OnToggleTrumpChange;
                #region 名称
                color = GoodsConst.ConvertColorFormat(data.qlty, true);
                lab = NGUITools.FindInChild<UILabel>(item, "lab_name");
                lab.text = string.Format(color, data.name);
                #endregion

                #region 属性
                float total = 0;
                TrumpVo ownData = Singleton<TrumpMode>.Instance.GetTrumpByTrumpId(data.id);
                for (int i = 0; i < 4; i++)
                {
                    total += data.att[i][1];
                }
                lab = NGUITools.FindInChild<UILabel>(item, "lab_txt");
                lab.text = string.Format(LanguageManager.GetWord("TrumpNewListView_100"), (int)total);
                #endregion

                #region 头像
                spr = NGUITools.FindInChild<UISprite>(item, "icon");

                spr.atlas = Singleton<ItemManager>.Instance.GetAtlasFromeIconId(data.head_pic[0]);
                spr.spriteName = data.head_pic[0].ToString();
                spr.IsGray = true;
                #endregion

                UISprite pzk = NGUITools.FindInChild<UISprite>(item, "pzk");

                UISprite effectbg = NGUITools.FindInChild<UISprite>(item, "effectbg");
                // Trumps that cannot be obtained use a fixed effect frame instead of the
                // quality-based one.
                effectbg.spriteName = "frame_item_W1";
                pzk.atlas = Singleton<AtlasManager>.Instance.GetAtlas("common");
                pzk.spriteName = UIUtils.getItemFrameNameByColor(data.qlty);
                pzk.IsGray = true;
                #region 红点处理
                NGUITools.FindChild(item, "tips").SetActive(false);
                #endregion
            }
            #endregion
            #endregion


            // Lays out the grid after items were added or reactivated.
            m_TrumpGrid.Reposition();


            // An existing selection, or one picked by the TrumpView highlight, is re-checked by
            // its id name; only the very first build with no selection falls back to item 0.
            if (m_CurSelectTrump != null)
            {
                NGUITools.FindInChild<UIToggle>(m_TrumpGrid.gameObject, m_CurSelectTrump.id.ToString()).value = true;

                UpdateTips();
            }
            else if (!isInit)
            {
                // GetTrumpGridItem(0) always returns the template item, so this works even when no
                // trump data exists.
                NGUITools.FindInChild<UIToggle>(GetTrumpGridItem(0)).value = true;
            }
        }

        /// <summary>
        /// 幻兽状态改变时
        /// </summary>
        private void OnToggleTrumpChange(bool s)
        {
            if (s)
            {
                // The toggle's object name holds the trump id set in UpdateTrumpList.
                int trumpID = int.Parse(UIToggle.current.gameObject.name);
                m_CurSelectTrump = TrumpLogic.SysTrumps.Find(o => { return o.id == trumpID; });
                if (OnSelectChange != null)
                {
                    //打开的状态
                    if (m_trumpID == trumpID && m_TrumpToggle.value == false)
                    {
                        //什么都不用做
                    }
                    else
                    {
                        // Skipped only when the same trump is picked again while the info toggle
                        // is off, so an open evolve or train page is not refreshed for an
                        // unchanged trump.
                        OnSelectChange();
                    }
                    m_trumpID = (uint)trumpID;
                }

                UpdateTips();
            }
        }

        public override void CloseView()
        {
            base.CloseView();
        }

        ///清理内部数据
        public override void Clear()
        {
            // Sub-views are closed before their data is cleared.
            Singleton<TrumpNewEvolveView>.Instance.CloseView();
            Singleton<TrumpNewTrainView>.Instance.CloseView();
            Singleton<TrumpNewInfoView>.Instance.CloseView();
            Singleton<TrumpNewEvolveView>.Instance.Clear();
            Singleton<TrumpNewTrainView>.Instance.Clear();
            Singleton<TrumpNewInfoView>.Instance.Clear();
            base.Clear();
        }

        protected override void HandleAfterOpenView()
        {
            if (!isInit || type != 0)
            {
                // The starting page is chosen a moment after the first open or any open that
                // requests a type, not here. type from
                // TryOpenView picks evolve (347) or train (348) when they are unlocked, and falls
                // back to info otherwise.
                vp_Timer.In(0.1f, initOpenTips);
            }
            isInit = true;
            // The "dis" sprites show on the train and evolve toggles while their functions are
            // still locked, and are re-evaluated on every open.
            NGUITools.SetActive(spr_disTrain, !OpenLevelLimitManager.CheckOpenState(348, false));
            NGUITools.SetActive(spr_disEvolve, !OpenLevelLimitManager.CheckOpenState(347, false));

        }

        private void initOpenTips()
        {
            // Types other than 1, 347 and 348 leave the toggles as they are.
            switch (type)
            {
                case 348:
                    {
                        if (OpenLevelLimitManager.CheckOpenState(348, false))
                        {
                            m_TrainToggle.value = true;
                        }
                        else
                        {
                            m_TrumpToggle.value = true;
                        }

                        break;
                    }
                case 347:
                    {
                        if (OpenLevelLimitManager.CheckOpenState(347, false))
                        {
                            m_EvolveToggle.value = true;
                        }
                        else
                        {
                            m_TrumpToggle.value = true;
                        }
                        break;
                    }
                case 1:
                    {
                        m_TrumpToggle.value = true;
                        break;
                    }
            }
            // Resetting type means a later open without a requested page skips initOpenTips,
            // because isInit is true by then.
            type = 0;
        }

        protected override void HandleBeforeCloseView()
        {
            // Gives the listener a last notification before the panel closes.
            if (OnSelectChange != null)
            {
                OnSelectChange();
            }
        }

        #endregion
        public override void RegisterUpdateHandler()
        {
            Singleton<TrumpMode>.Instance.dataUpdated += DataUpdated;
            Singleton<GoodsMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<TrumpMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<GoodsMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            // Trump list updates rebuild the grid; evolve or train updates refresh the toggle red
            // dots.
            if (sender == Singleton<TrumpMode>.Instance)
            {
                if (code == TrumpMode.UPDATE_TRUMP_ADVANCE_INFO)
                {
                }
                else if (code == TrumpMode.TrumpList)
                {
                    UpdateTrumpList();
                }
                else if (code == TrumpMode.UPDATE_TRUMP_EVOLVE || code == TrumpMode.UPDATE_TRUMP_TRAIN)
                {
                    UpdateTips();
                }
                // Kept apart from the chain above, so a train update both refreshes the red dots
                // and rebuilds the list, whose fight points and red dots may have changed.
                if (code == TrumpMode.UPDATE_TRUMP_TRAIN)
                {
                    UpdateTrumpList();
                }
            }
            else if (sender == Singleton<GoodsMode>.Instance)
            {
                // Goods changes can change what can evolve, train or be obtained, so both the list
                // and the toggle red dots are refreshed.
                if (code == Singleton<GoodsMode>.Instance.UPDATE_GOODS)
                {
                    UpdateTrumpList();
                    UpdateTips();
                }
            }
        }

        public void UpdateTips()
        {
            
            // Reads the id of m_CurSelectTrump; an unowned selection has no TrumpVo, so both red
            // dots are cleared.
            var trumpVo = Singleton<TrumpMode>.Instance.GetTrumpByTrumpId(m_CurSelectTrump.id);

            if (trumpVo != null)
            {
                hhhd_Evolve.SetActive(TrumpLogic.CanEvolve(trumpVo.pTrump));
                hhhd_Train.SetActive(TrumpLogic.CanTrain(trumpVo.pTrump) || TrumpLogic.CanReborn(trumpVo.pTrump));
            }
            else
            {
                hhhd_Evolve.SetActive(false);
                hhhd_Train.SetActive(false);
            }
            
        }

        private int CompareTrumpData(TrumpVo md1, TrumpVo md2)
        {
            int result;
            // Arguments are swapped to sort descending by fight point, then by sumTrain, then by
            // trumpId; for fight points 500 and 300 the first call gives 300.CompareTo(500) = -1,
            // so the 500 trump comes first.
            result = md2.pTrump.fightPoint.CompareTo(md1.pTrump.fightPoint);
            if (result != 0)
            {
                return result;
            }
            result = md2.sumTrain.CompareTo(md1.sumTrain);
            if (result != 0)
            {
                return result;
            }
            result = md2.pTrump.trumpId.CompareTo(md1.pTrump.trumpId);
            return result;
        }
    }
}
