/*
 * Builds a tab list of rank activities from RankMode's activity dictionary and sends tab selection
 * to one of two detail panels. Init binds the tab grid, its template item and both panel
 * singletons to children of this view. HandleAfterOpenView requests data with Send20_2, and a
 * later RankMode dataUpdated with code 110 rebuilds the tabs through UpdateFunction.
 * dataUpdatedWithParam with code 111 only refreshes each tab's hhhd marker, which needs hhhdDic to
 * have been filled by UpdateFunction first. The static helpers turn an activity into goal and
 * progress text and map activity IDs to guide IDs or rank view types.
 */
using System.Collections.Generic;
using UnityEngine;
using com.game.module.test;
using com.game.data;
using com.game.manager;
using com.game.consts;
using Assets.Scripts.com.game.consts;
namespace Com.Game.Module.TopList
{
    class TopListActivitiesView : BaseView<TopListActivitiesView>
    {
        public override string url
        {
            get { return "UI/TopList/TopListActivitiesView.assetbundle"; }
        }
        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }
        
        private UIGrid m_FunGrid;
        /// <summary>
        /// Template tab item, cloned into the grid whenever there are more activities than existing
        /// grid children.
        /// </summary>
        private GameObject m_FunItemObj;
        public const uint TOP_LIST_ACTIVITE_LEVEL = 20001;                  //等级冲刺榜ID
        public const uint TOP_LIST_ACTIVITE_FIGHT = 20002;                  //战力冲刺榜ID
        public const uint TOP_LIST_ACTIVITE_CLIMB = 20004;                  //通天塔挑战榜ID
        public const uint TOP_LIST_ACTIVITE_TRUMP = 20021;                  //法宝积分榜ID
        public const uint TOP_LIST_ACTIVITE_WIND = 20022;                  //军械阶段榜ID
        public const uint TOP_LIST_ACTIVITE_MOUNT = 20023;                  //坐骑阶段榜ID
        public const uint TOP_LIST_ACTIVITE_GUILD = 20031;                //仙盟副本挑战榜
        public const uint TOP_LIST_ACTIVITE_SHENBING = 20025;               //神兵积分榜ID
        public const uint TOP_LIST_ACTIVITE_ELF = 20024;                    //精灵积分榜ID
        public const uint TOP_LIST_ACTIVITE_DANCER = 20026;                 //舞娘积分榜ID
        public const uint TOP_LIST_ACTIVITE_HUANLING = 20028;               //幻翎积分榜ID
        public const uint TOP_LIST_ACTIVITE_SPELLBOOK = 20027;              //魔灵幻域积分榜ID
        public const uint TOP_LIST_ACTIVITE_WEDDINGPARTY = 20032;           //千人婚宴积分榜ID
        /// <summary>
        /// Maps each activity ID, cast to int, to its tab's "hhhd" child. It is rebuilt on every
        /// UpdateFunction and cleared on close.
        /// </summary>
        public Dictionary<int, GameObject> hhhdDic = new Dictionary<int, GameObject>();

        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = (go) => { CloseView(); };
            m_FunGrid = FindInChild<UIGrid>("function/grid");
            m_FunItemObj = NGUITools.FindChild(m_FunGrid.gameObject, "item");
            
            // Both detail panels are children of this view's hierarchy, so they are bound here
            // before any tab can open them.
            Singleton<TopListActivitiesInfoView>.Instance.gameObject = FindChild("activities");
            Singleton<TopListGuildActivitiesInfoView>.Instance.gameObject = FindChild("guildActivities");
        }



        /// <summary>
        /// 注册事件
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<RankMode>.Instance.dataUpdated += RankDataUpdated;
            Singleton<RankMode>.Instance.dataUpdatedWithParam += RankDataUpdatedWithParam;
        }
        /// <summary>
        /// 取消事件
        /// </summary>
        public override void CancelUpdateHandler()
        {
            Singleton<RankMode>.Instance.dataUpdated -= RankDataUpdated;
            Singleton<RankMode>.Instance.dataUpdatedWithParam -= RankDataUpdatedWithParam;
        }
        /// <summary>
        /// 数据刷新协议
        /// </summary>
        public void RankDataUpdatedWithParam(object sender, int code, object param = null)
        {
            // Code 111 only refreshes the markers on the existing tabs; the tab list itself is
            // left as built.
            if (code == 111)
            {
                UpdateHHHd();
            }
        }
        /// <summary>
        /// 数据刷新协议
        /// </summary>
        public void RankDataUpdated(object sender, int code)
        {
            if (code == 110)
            {
                // The window closes when activities are no longer shown, and the tabs are not
                // rebuilt afterwards.
                if (!Singleton<RankMode>.Instance.m_IsShowActivity)
                {
                    CloseView();
                    return;
                }
                UpdateFunction();
            }
        }
        protected override void HandleBeforeCloseView()
        {
            // The detail panels live inside this view's hierarchy, so they are closed together
            // with it, and the marker map is emptied.
            hhhdDic.Clear();
            Singleton<TopListActivitiesInfoView>.Instance.CloseView();
            Singleton<TopListGuildActivitiesInfoView>.Instance.CloseView();
            base.HandleBeforeCloseView();
        }
        protected override void HandleAfterOpenView()
        {
            // The marker flag is cleared on every open. The tab data is requested after the base
            // open, and tabs appear only when the reply raises code 110.
            Singleton<RankMode>.Instance.m_IsShowHHHD = false;
            base.HandleAfterOpenView();
            Singleton<RankControl>.Instance.Send20_2();
        }
        void UpdateFunction()
        {
            GameObject grid = m_FunGrid.gameObject;
            // Every existing child is hidden first. Reused children are re-enabled in order below,
            // and any surplus ones stay hidden.
            for (int i = 0; i < grid.transform.childCount; i++)
            {
                grid.transform.GetChild(i).gameObject.SetActive(false);
            }
            int count = 0;

            // The wedding party activity is moved to the front and the rest keep enumeration
            // order. If the dictionary yields 20001, 20032, 20002, the list becomes 20032, 20001,
            // 20002.
            List<uint> acitivityList = new List<uint>();
            foreach (KeyValuePair<uint, PCustomDataType.PRankActivity> item in Singleton<RankMode>.Instance.m_AcitivitysDic)
            {
                if (item.Key == TOP_LIST_ACTIVITE_WEDDINGPARTY)
                {
                    acitivityList.Insert(0, item.Key);
                }
                else
                {
                    acitivityList.Add(item.Key);
                }
            }
            UIToggle toggle = null;
            hhhdDic.Clear();
            foreach (var i in acitivityList)
            {
                PCustomDataType.PRankActivity item = Singleton<RankMode>.Instance.m_AcitivitysDic[i];
                GameObject obj;
                // The child at position count is reused, or the template is cloned. With 3
                // children and 5 activities, children 0 to 2 are reused and two clones are added.
                if (count < grid.transform.childCount)
                {
                    obj = grid.transform.GetChild(count).gameObject;
                }
                else
                {
                    obj = NGUITools.AddChild(grid, m_FunItemObj);
                }
                obj.name = i.ToString();
                // Add cannot meet a duplicate here, because the map was cleared above and the IDs
                // are dictionary keys.
                hhhdDic.Add((int)i, NGUITools.FindChild(obj, "hhhd"));
                obj.SetActive(true);
                UILabel hightlight=NGUITools.FindInChild<UILabel>(obj, "hightlight/name");
                // State 0 appends a localized suffix to the name. The background and highlight
                // labels get the same text.
                string name = item.rankName+(item.state==0?LanguageManager.GetWord("TopListActivitiesView_3800"):string.Empty);
                NGUITools.FindInChild<UILabel>(obj, "background/name").text =name;
                hightlight.text = name;
                // The rank type is copied into a per-iteration local so the toggle handler below
                // captures this tab's value.
                uint rankType = item.rankType;
                // State 2 shows the disable overlay and turns off the collider, so the tab cannot
                // be clicked.
                NGUITools.FindChild(obj, "disable").SetActive(item.state == 2);
                UIToggle tog= NGUITools.FindInChild<UIToggle>(obj);
                tog.GetComponent<BoxCollider>().enabled= !(item.state == 2);
                // The guild tab opens the guild panel and closes the standard one, and every other
                // tab does the reverse. Switching a tab off closes only the panel of its own kind.
                tog.onStateChange = isActive =>
                {
	                if (rankType == TOP_LIST_ACTIVITE_GUILD)
	                {
		                if (isActive)
		                {
			                Singleton<TopListGuildActivitiesInfoView>.Instance.OpenView(rankType);
			                Singleton<TopListActivitiesInfoView>.Instance.CloseView();
		                }
		                else
		                {
			                Singleton<TopListGuildActivitiesInfoView>.Instance.CloseView();
		                }
	                }
	                else if (isActive)
	                {
		                Singleton<TopListActivitiesInfoView>.Instance.OpenView(rankType);
		                Singleton<TopListGuildActivitiesInfoView>.Instance.CloseView();
	                }
	                else
	                {
		                Singleton<TopListActivitiesInfoView>.Instance.CloseView();
	                }
                };
                UIToggle tt = NGUITools.FindInChild<UIToggle>(obj);
                // Each tab's toggle is switched on as it is built, which fires its onStateChange.
                // The first one built is remembered for the timer below.
                tt.value = true;
                if (count == 0)
                {
                    toggle = tt;
                }
                count++;
            }

            UpdateHHHd();

            // A zero-delay timer switches the first tab on again after the loop's assignments.
            // When there are no activities, toggle stays null and nothing happens.
            vp_Timer.In(0f, delegate ()
            {
                if (toggle != null)
                {
                    toggle.value = true;
                }
            });
            // Reposition runs after all activations so that the grid lays out only the active
            // tabs.
            m_FunGrid.Reposition();
        }
        void UpdateHHHd()
        {
            foreach (var item in Singleton<RankMode>.Instance.m_AcitivitysDic)
            {
                // A marker shows only when state is 1 and goalState is 1. Every dictionary key is
                // looked up, so the keys must match those built in UpdateFunction.
                hhhdDic[(int)item.Key].SetActive(item.Value.state==1&&item.Value.goalState==1);
            }
        }
        /// <summary>
        /// Picks a localized goal template by rankType. The six point-style ranks share one
        /// template, and FIGHT and CLIMB share another. CLIMB replaces the condition with the full
        /// name of the SysThroughVo looked up by condition, the wedding party gets fixed text, and
        /// ELF, SPELLBOOK and GUILD fall to the default.
        /// </summary>
        public static string GetActivityGoal(PCustomDataType.PRankActivity info)
        {
            string str = string.Empty;
            switch (info.rankType)
            {
                case TOP_LIST_ACTIVITE_LEVEL:
                    str = string.Format(LanguageManager.GetWord("TopListActivitiesView_2600"), info.goalName, info.condition);
                    break;
                case TOP_LIST_ACTIVITE_TRUMP:
                case TOP_LIST_ACTIVITE_WIND:
                case TOP_LIST_ACTIVITE_MOUNT:
                case TOP_LIST_ACTIVITE_SHENBING:
                case TOP_LIST_ACTIVITE_DANCER:
                case TOP_LIST_ACTIVITE_HUANLING:
                    str = string.Format(LanguageManager.GetWord("TopListActivitiesView_2800"), info.goalName, info.condition);
                    break;
                case TOP_LIST_ACTIVITE_FIGHT:
                    str = string.Format(LanguageManager.GetWord("TopListActivitiesView_2900"), info.goalName, info.condition);
                    break;
                case TOP_LIST_ACTIVITE_CLIMB:
                    SysThroughVo info1 = BaseDataMgr.instance.GetDataById<SysThroughVo>(info.condition);
                    str = string.Format(LanguageManager.GetWord("TopListActivitiesView_2900"), info.goalName, Singleton<ClimbTower.ClimbTowerMode>.Instance.GetFullName(info1));
                    break;
                case TOP_LIST_ACTIVITE_WEDDINGPARTY:
                    str = LanguageManager.GetWord("TopListActivitiesView_3700");
                    break;
                default:
                    str = string.Format(LanguageManager.GetWord("TopListActivitiesView_2700"), info.goalName, info.condition);
                    break;
            }
            return str;
        }
        /// <summary>
        /// Only WIND, MOUNT and CLIMB produce text, and only when CheckOpenState passes for the
        /// same ID that OpenActivityGuideID uses for them. Any other type, or a closed feature,
        /// returns an empty string.
        /// </summary>
        public static string GetActivityInfo(PCustomDataType.PRankActivity info)
        {
            string info1 = string.Empty;
            switch (info.rankType)
            {
                case TOP_LIST_ACTIVITE_WIND:
                    if (OpenLevelLimitManager.CheckOpenState(65, false))
                    {
                        info1 = string.Format(LanguageManager.GetWord("TopListActivitiesView_3100"), info.curValue, ColorConst.GreenText(LanguageManager.GetWord("TopListActivitiesView_3200")));
                    }
                    break;
                case TOP_LIST_ACTIVITE_MOUNT:
                    if (OpenLevelLimitManager.CheckOpenState(287, false))
                    {
                        info1 = string.Format(LanguageManager.GetWord("TopListActivitiesView_3300"), info.curValue, ColorConst.GreenText(LanguageManager.GetWord("TopListActivitiesView_3400")));
                    }
                    break;
                case TOP_LIST_ACTIVITE_CLIMB:
                    if (OpenLevelLimitManager.CheckOpenState(19, false))
                    {
                        string name = null;
                        // A curValue of 0 uses a localized fallback word instead of looking up a
                        // SysThroughVo with ID 0.
                        if (info.curValue == 0)
                        {
                            name = LanguageManager.GetWord("TopListActivitiesView_3900");
                        }
                        else
                        {
                            SysThroughVo through = BaseDataMgr.instance.GetDataById<SysThroughVo>(info.curValue);
                            name = Singleton<ClimbTower.ClimbTowerMode>.Instance.GetFullName(through);
                        }
                        info1 = string.Format(LanguageManager.GetWord("TopListActivitiesView_3500"), name, ColorConst.GreenText(LanguageManager.GetWord("TopListActivitiesView_3600")));
                    }
                    break;
            }
            return info1;
        }

        public static void OpenActivityGuideID(uint id)
        {
            // IDs other than WIND, MOUNT and CLIMB leave guide at 0, which is still passed to
            // openByUIGuideID2.
            int guide = 0;
            switch (id)
            {
                case TOP_LIST_ACTIVITE_WIND:        //军械阶段榜
                    guide = 65;
                    break;
                case TOP_LIST_ACTIVITE_MOUNT:       //坐骑阶段榜
                    guide = 287;
                    break;
                case TOP_LIST_ACTIVITE_CLIMB:       //通天塔挑战榜
                    guide = 19;
                    break;
            }
            UIGuideConst.openByUIGuideID2(guide, null);
        }

        public static void OpenActivityRank(uint id)
        {
            // For every listed ID the byte equals the activity ID minus 20000; for example, 20023
            // maps to 23. An unlisted ID leaves 0 and opens TopListView with 0.
            byte rankType = 0;
            switch (id)
            {
                case TOP_LIST_ACTIVITE_LEVEL:
                    rankType = 1;
                    break;
                case TOP_LIST_ACTIVITE_FIGHT:
                    rankType = 2;
                    break;
                case TOP_LIST_ACTIVITE_WIND:
                    rankType = 22;
                    break;
                case TOP_LIST_ACTIVITE_MOUNT:
                    rankType = 23;
                    break;
                case TOP_LIST_ACTIVITE_GUILD:
                    rankType = 31; 
                    break;
                case TOP_LIST_ACTIVITE_CLIMB:
                    rankType = 4;
                    break;
                case TOP_LIST_ACTIVITE_TRUMP:
                    rankType = 21;
                    break;
                case TOP_LIST_ACTIVITE_SHENBING:
                    rankType = 25;
                    break;
                case TOP_LIST_ACTIVITE_ELF:
                    rankType = 24;
                    break;
                case TOP_LIST_ACTIVITE_DANCER:
                    rankType = 26;
                    break;
                case TOP_LIST_ACTIVITE_HUANLING:
                    rankType = 28;
                    break;
                case TOP_LIST_ACTIVITE_SPELLBOOK:
                    rankType = 27;
                    break;
                case TOP_LIST_ACTIVITE_WEDDINGPARTY:
                    rankType = 32;
                    break;
            }
            // Type 32, the wedding party, opens LoverTopListView instead of the general rank view.
            if (rankType == 32)
            {
                Singleton<LoverTopListView>.Instance.OpenView();
            }
            else
            {
                Singleton<TopListView>.Instance.OpenView(rankType, false);
            }
        }
    }
}
