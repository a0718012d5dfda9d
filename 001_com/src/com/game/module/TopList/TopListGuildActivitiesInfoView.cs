/*
 * Shows the reward rows and countdown for a single activity ID; TopListActivitiesView opens it for
 * the guild tab. OpenView(uint) stores the ID before the base open. HandleAfterOpenView, code 110
 * while m_IsShowActivity is set, and code 111 whose param equals the stored ID all redraw through
 * UpdateInfo. UpdateInfo copies the activity into m_RankInfo, which Update reads once per second
 * to refresh the countdown. Row objects are pooled in m_ItemList and grown from the grid's first
 * child.
 */
using System.Collections.Generic;
using PCustomDataType;
using UnityEngine;
using com.game.module.test;
using com.game.consts;
using com.game.utils;
namespace Com.Game.Module.TopList
{
    class TopListGuildActivitiesInfoView : BaseView<TopListGuildActivitiesInfoView>
    {
        public override ViewLayer layerType
        { get { return ViewLayer.NoneLayer; } }
        public override bool isDestroy
        {
            get
            {
                return false;
            }
        }
        /// <summary>
        /// The activity ID this panel shows. It stays 0 until OpenView(uint) sets it.
        /// </summary>
        private uint m_RainID = 0;
        private List<TopListActivitiesInfoView.TopActivitiesItemObj> m_ItemList = new List<TopListActivitiesInfoView.TopActivitiesItemObj>();
        private UIGrid m_ItemListGrid;
        private UILabel lab_time;
        private UILabel lab_look;
        private int m_GuideID;
        protected override void Init()
        {
            lab_time = FindInChild<UILabel>("lab_time");
            lab_look = FindInChild<UILabel>("lab_look");
            m_ItemList.Clear();
            m_ItemListGrid = FindInChild<UIGrid>("scrollview/grid");
            // Four rows are pre-built, reusing existing grid children and cloning child 0 for the
            // rest, so the grid needs at least one child.
            for (int i = 0; i < 4; i++)
            {
                TopListActivitiesInfoView.TopActivitiesItemObj item = new TopListActivitiesInfoView.TopActivitiesItemObj();
                if (i < m_ItemListGrid.transform.childCount)
                {
                    item.Init(m_ItemListGrid.transform.GetChild(i).gameObject);
                }
                else
                {
                    item.Init(NGUITools.AddChild(m_ItemListGrid.gameObject, m_ItemListGrid.transform.GetChild(0).gameObject));
                }
                m_ItemList.Add(item);
            }
            m_ItemListGrid.Reposition();
        }
        
        /// <summary>
        /// 注册事件
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<RankMode>.Instance.dataUpdatedWithParam += RankDataUpdatedWithParam;
            Singleton<RankMode>.Instance.dataUpdated += RankDataUpdated;
        }
        /// <summary>
        /// 取消事件
        /// </summary>
        public override void CancelUpdateHandler()
        {
            Singleton<RankMode>.Instance.dataUpdatedWithParam -= RankDataUpdatedWithParam;
            Singleton<RankMode>.Instance.dataUpdated -= RankDataUpdated;
        }
        /// <summary>
        /// 数据刷新协议
        /// </summary>
        public void RankDataUpdated(object sender, int code)
        {
            if (code == 110)
            {
                if (Singleton<RankMode>.Instance.m_IsShowActivity)
                {
                    UpdateInfo();
                }
            }
        }
        /// <summary>
        /// 数据刷新协议
        /// </summary>
        public void RankDataUpdatedWithParam(object sender, int code, object param)
        {
            if (code == 111)
            {
                // The cast requires param to be a boxed uint; any other boxed type throws
                // InvalidCastException.
                if (m_RainID == (uint)param)
                {
                    UpdateInfo();
                }
            }
        }
        public void OpenView(uint id)
        {
            m_RainID = id; base.OpenView();
        }

        protected override void HandleAfterOpenView()
        {
            UpdateInfo();
            base.HandleAfterOpenView();
        }
        private PRankActivity m_RankInfo;
        private void UpdateTime()
        {
            if (m_RankInfo == null)
            {
                return;
            }
            // State 0 shows fixed text in place of the countdown.
            if (m_RankInfo.state==0)
            {
                lab_time.text = LanguageManager.GetWord("TopListGuildActivitiesInfoView_500");
            }
            else
            {
                // Remaining seconds are restTime plus RankMode.GetTime minus realtimeSinceStartup.
                // For example, 3600 + 100 - 160 gives 3540.
                lab_time.text = string.Format(LanguageManager.GetWord("TopListGuildActivitiesInfoView_100"),
                        TimeUtil.GetCountdown((int)(((float)m_RankInfo.restTime + Singleton<RankMode>.Instance.GetTime - Time.realtimeSinceStartup))));
            }
            
        }
        float nextTime;
        public override void Update()
        {
            // The countdown is redrawn at most once per second. nextTime starts at 0, so the first
            // Update redraws immediately.
            if (Time.time > nextTime)
            {
                nextTime = Time.time + 1;
                UpdateTime();
            }
        }
        void UpdateInfo()
        {
            // An unknown ID leaves m_RankInfo and the current rows unchanged.
            if (Singleton<RankMode>.Instance.m_AcitivitysDic.ContainsKey(m_RainID))
            {
                m_RankInfo = Singleton<RankMode>.Instance.m_AcitivitysDic[m_RainID];
                UpdateTime();
                int index = 0;
                // All pooled rows are hidden first, and GetItemObj re-shows only the rows used
                // this pass.
                EnabledItemObj();

                // Each rank reward takes two rows, the normal reward and the extra reward, both
                // titled with pos. Three rank rewards fill rows 0 to 5, the goal row is 6, and the
                // pool grows from 4 to 7.
                for (int i = 0; i < m_RankInfo.rankReward.Count; i++)
                {
                    TopListActivitiesInfoView.TopActivitiesItemObj item = GetItemObj(index);
                    item.lab_title.text = ColorConst.Color1Text(string.Format(LanguageManager.GetWord("TopListGuildActivitiesInfoView_200"), "[00d124]", m_RankInfo.rankReward[i].pos));
                    item.setBtn(false, 0);
                    item.SetRewardList(m_RankInfo.rankReward[i].reward);
                    item.m_gameobject.SetActive(true);

                    index++;

                    item = GetItemObj(index);
                    item.lab_title.text = ColorConst.Color1Text(string.Format(LanguageManager.GetWord("TopListGuildActivitiesInfoView_300"), "[00d124]", m_RankInfo.rankReward[i].pos));
                    item.setBtn(false, 0);
                    item.SetRewardList(m_RankInfo.rankReward[i].rewardExtra);
                    item.m_gameobject.SetActive(true);

                    index++;
                }

                // One goal row is written when goalReward has entries, showing the whole goal reward
                // list.
                if (m_RankInfo.goalReward.Count > 0)
                {
                    TopListActivitiesInfoView.TopActivitiesItemObj item = GetItemObj(index);
                    item.lab_title.text = string.Format(LanguageManager.GetWord("TopListGuildActivitiesInfoView_400"), m_RankInfo.goalName, m_RankInfo.condition);
                    item.lab_title.color = ColorConst.GREEN_COLOR;
                    // Only the goal row has an active button, and goalState sets its state. Rank
                    // rows pass false and 0.
                    item.setBtn(true, m_RankInfo.goalState);
                    item.btn_reward.onClick = (obj) =>
                    {
                        // The field is read at click time, so the request uses whatever ID the
                        // panel holds when the button is clicked.
                        Singleton<RankControl>.Instance.Send20_4(m_RainID);
                    };
                    item.SetRewardList(m_RankInfo.goalReward);
                    item.m_gameobject.SetActive(true);
                    index++;
                }
                m_ItemListGrid.Reposition();
            }
        }
        TopListActivitiesInfoView.TopActivitiesItemObj GetItemObj(int index)
        {
            // Callers request indexes in increasing order from 0, so adding one clone per call
            // keeps index within the list.
            if (index >= m_ItemList.Count)
            {
                TopListActivitiesInfoView.TopActivitiesItemObj t = new TopListActivitiesInfoView.TopActivitiesItemObj();
                t.Init(NGUITools.AddChild(m_ItemListGrid.gameObject, m_ItemListGrid.transform.GetChild(0).gameObject));
                m_ItemList.Add(t);
            }
            m_ItemList[index].m_gameobject.SetActive(true);
            return m_ItemList[index];
        }
        void EnabledItemObj()
        {
            for (int i = 0; i < m_ItemList.Count; i++)
            {
                m_ItemList[i].m_gameobject.SetActive(false);
            }
        }
    }
}
