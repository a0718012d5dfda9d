/*
 * Builds a tabbed panel: a grid of cloned buttons, one for each pay-ranking entry, activity and
 * Haoli entry it keeps, plus an area that shows the sub-view for the selected button. Init binds
 * the PayTopList, InvestPlanView, ActivitiesView and HaoliView singletons to child objects and
 * hides them. HandleAfterOpenView then clones a hidden template button into the grid for entries
 * read from InvestPlanMode. Each clone's toggle calls onToggleChange, which closes the sub-view in
 * oldOpenView and opens the one whose button list holds the toggle. InvestPlanMode update events
 * refresh the hhhd child on activity and Haoli buttons.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using PCustomDataType;
using com.game.vo;
using com.game.Public.Message;
using com.game.data;
using com.game.module.DailyGoal;
using com.game.manager;
using com.game.module.test;

namespace com.game.module.InvestPlan
{
	/// <summary>
	/// 投资 界面
	/// </summary>
public class InvestPlanMainView : BaseView<InvestPlanMainView>
{

        /// <summary>
        /// Only the Investplan value is tested here: it stops the activity and Haoli builders from
        /// preselecting their first button.
        /// </summary>
        public enum OpenType
        {
            Investplan,
            Activities,
            Haoli,
            MouthCard,
            ZSWJX,
        }

        /// <summary>
        /// 关闭按钮
        /// </summary>
        Button btn_close;
	    /// <summary>
	    /// 充返
	    /// </summary>
	    public UIToggle btn_invest;

	    /// <summary>
	    /// 按钮
	    /// </summary>
	    UIGrid grid;

	    /// <summary>
	    /// Pay-ranking clones are named by their index in ListPayRank, not by an id, so
	    /// onToggleChange parses the name with int.Parse and passes that index to PayTopList.
	    /// </summary>
	    List<GameObject> labPayTopListToggle;

	    List<GameObject> labPlanToggle;

	    /// <summary>
	    /// Activity clones are named by activity id. SetActivitiesTips walks this list, and
	    /// onToggleChange checks membership here to pick ActivitiesView.
	    /// </summary>
	    List<GameObject> labAcivitieToggle;

	    /// <summary>
	    /// Haoli clones are named by Haoli id. SetHaoliTips walks this list, and onToggleChange
	    /// checks membership here to pick HaoliView.
	    /// </summary>
	    List<GameObject> labHaoliToggle;

        OpenType openType;

	    UILabel labTitle;

        /// <summary>
        /// Becomes true once a builder has switched a button on. HandleAfterOpenView clears it, so
        /// each open lets the builders preselect at most one button.
        /// </summary>
        bool setToggle;

        /// <summary>
        /// Sub-view opened by the last toggle. It is closed before the next one opens, so switching
        /// buttons replaces the shown sub-view instead of stacking them.
        /// </summary>
        IView oldOpenView;

        public override string url
        {
            get { return "UI/InvestPlan/InvestPlanView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override bool IsShowMoney
        {
            get
            {
                return true;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        public override void Destroy()
        {
            Singleton<InvestPlanView>.Instance.Clear();
            Singleton<ActivitiesView>.Instance.Clear();
            Singleton<HaoliView>.Instance.Clear();
        }
	    protected override void Init()
	    {
	        // The lists start empty here, and the builders in HandleAfterOpenView only append to
	        // them.
	        labPayTopListToggle = new List<GameObject>();
            labAcivitieToggle = new List<GameObject>();
            labHaoliToggle = new List<GameObject>();
            labPlanToggle = new List<GameObject>();
            btn_close = NGUITools.FindInChild<Button>(gameObject, "btn_close");
            grid = NGUITools.FindInChild<UIGrid>(gameObject, "function/grid");
            // Hidden template for every grid button. Clones copy its inactive state and its
            // disabled hhhd child, so each builder activates its clone and the tips methods set
            // hhhd afterwards.
            btn_invest = NGUITools.FindInChild<UIToggle>(grid.gameObject, "0btn_tz");
            NGUITools.SetActive(NGUITools.FindInChild<UISprite>(btn_invest.gameObject, "hhhd"), false);
            btn_invest.SetActive(false);
            // Each sub-view singleton takes its root from a child of this view and starts hidden
            // until onToggleChange opens it.
            Singleton<PayTopList>.Instance.gameObject = FindChild("payTopList");
            Singleton<PayTopList>.Instance.gameObject.SetActive(false);
	        Singleton<InvestPlanView>.Instance.gameObject = FindChild("investplan");
            Singleton<InvestPlanView>.Instance.gameObject.SetActive(false);
            Singleton<ActivitiesView>.Instance.gameObject = FindChild("activities");
            Singleton<ActivitiesView>.Instance.gameObject.SetActive(false);
            Singleton<HaoliView>.Instance.gameObject = FindChild("haoli");
            Singleton<HaoliView>.Instance.gameObject.SetActive(false);

            labTitle = NGUITools.FindInChild<UILabel>(gameObject, "biaoti/title_bg/title");
            labTitle.text = LanguageManager.GetWord("InvestPlanMainView_100");


        }

	    void InitPayTopListToggle()
	    {

            var listPayRankActivity  = Singleton<InvestPlanMode>.Instance.ListPayRank;
            // SysHoliday record 4 supplies the type_id of the pay-ranking activity, and the loop
            // leaves that entry out of the grid.
            uint hodilayPayId = BaseDataMgr.instance.GetDataById<SysHoliday>(4u).type_id;                 //充值排行

	        for (int i = 0; i < listPayRankActivity.Count; i++)
	        {
                if (listPayRankActivity[i].id == hodilayPayId)                                          //过滤充值排行
                    continue;

	            var go = NGUITools.AddChild(grid.gameObject, btn_invest.gameObject);
                // The name is the loop index, so skipped entries leave gaps. With three entries
                // where entry 1 matches hodilayPayId, the buttons are named 0 and 2, and
                // PayTopList receives 0 or 2 as the index into ListPayRank.
                go.name = i.ToString();
                labPayTopListToggle.Add(go);

                NGUITools.FindInChild<UILabel>(go, "name").text = listPayRankActivity[i].name;
                var label = NGUITools.FindInChild<UILabel>(go, "hightlight/nameselect");
	            label.text = listPayRankActivity[i].name;

                go.SetActive(true);
                var toggle = go.GetComponent<UIToggle>();
                toggle.onStateChange = onToggleChange;

                // This builder runs first and ignores openType, so if it produces any button, that
                // first button is the one switched on here.
                if (!setToggle)
                {
                    setToggle = true;
                    toggle.value = true;
                }
	        }
	    }


        void InitPlanToggle()
        {
            int count = BaseDataMgr.instance.GetDicByType<SysInvestmentVo>().Values.Count;
            uint orignalCount = 1001;
            List<uint> positionlist = new List<uint>();                 //排序id集合
            List<uint> tempPositionlist = new List<uint>();             //临时排序id集合 用于操作


            //填充排序序列
            for (uint i = orignalCount; i < count * orignalCount; i+=1000)
            {
                var info = BaseDataMgr.instance.GetDataById<SysInvestmentVo>(i);
                if (info != null)
                {
                    if (info.price[0][0] == 1 )
                    {
                        positionlist.Add(i);
                    }
                    else
                    {
                        tempPositionlist.Add(i);
                    }
                }
            }

            positionlist.AddRange(tempPositionlist);
            tempPositionlist.Clear();

            for (int i = 0; i < positionlist.Count; i++)
            {
                var info = BaseDataMgr.instance.GetDataById<SysInvestmentVo>(positionlist[i]);
                if (info != null)
                {
                    var go = NGUITools.AddChild(grid.gameObject, btn_invest.gameObject);
                    go.name = info.id.ToString();

                    var textLab = NGUITools.FindInChild<UILabel>(go, "name");
                    textLab.text = info.title;
                    var label = NGUITools.FindInChild<UILabel>(go, "hightlight/nameselect");
                    label.text = info.title;

                    go.SetActive(true);
                    var toggle = go.GetComponent<UIToggle>();
                    toggle.onStateChange = onToggleChange;

                    if (!setToggle)
                    {
                        setToggle = true;
                        toggle.value = true;
                    }

                    labPlanToggle.Add(go);  
                }
            }


            List<GameObject> tempList = new List<GameObject>();
            for (int i = 0; i < labPlanToggle.Count; i++)
            {
                var info = BaseDataMgr.instance.GetDataById<SysInvestmentVo>(uint.Parse(labPlanToggle[i].name));
                if (info.group == 3)
                {
                    if (Singleton<InvestPlanMode>.Instance.HastPlanRewardIsOverdue(uint.Parse(labPlanToggle[i].name)))
                    {
                        labPlanToggle[i].SetActive(false);
                        tempList.Add(labPlanToggle[i]);
                    }
                }
                else
                {
                    if (Singleton<InvestPlanMode>.Instance.HastPlanRewardGetAll(uint.Parse(labPlanToggle[i].name)))
                    {
                        labPlanToggle[i].SetActive(false);
                        tempList.Add(labPlanToggle[i]);
                    }
                }

            }

            listRemoveElement(labPlanToggle,tempList);
            SetPlanTips();
        }

        void listRemoveElement(List<GameObject> list,List<GameObject> listOverdues)
        {
            foreach (var element in listOverdues)
            {
                if (list.Contains(element))
                {
                    list.Remove(element);
                }
            }
        }


        void InitActivitiesToggle()
	    {
            // SysHoliday record 2 gives the id of the activity that is excluded from this grid.
            uint payId = BaseDataMgr.instance.GetDataById<SysHoliday>(2u).type_id;

            if (Singleton<InvestPlanMode>.Instance.ActivitiesData != null)
	        {
                foreach (var item in Singleton<InvestPlanMode>.Instance.ActivitiesData)
                {
                    //过滤每日充值
                    if (item.id == payId)
                        continue;

                    // In TW_CHECK mode the activity whose id, as text, equals DAILY_GOAL_MRXF_ID
                    // is also skipped. For example, id 200 becomes "200" and matches.
                    if (GameConfig.FuncMode == FUNCTION_MODE.TW_CHECK
                        && (item.id.ToString() == DAILY_GOAL_MRXF_ID))
                        continue;


	                var go = NGUITools.AddChild(grid.gameObject, btn_invest.gameObject);
	                // The name is the activity id, which onToggleChange and SetActivitiesTips
	                // parse back with ushort.Parse. An id above 65535 makes that parse throw an
	                // OverflowException.
	                go.name = item.id.ToString();

                    var textLab = NGUITools.FindInChild<UILabel>(go, "name");
                    textLab.text = item.tag;
                    var label = NGUITools.FindInChild<UILabel>(go, "hightlight/nameselect");
                    label.text = item.tag;

                    go.SetActive(true);
                    var toggle = go.GetComponent<UIToggle>();
	                toggle.onStateChange = onToggleChange;

	                // Unlike the pay-ranking builder, this one preselects only when no earlier
	                // button was switched on and openType is not Investplan.
	                if (!setToggle && openType != OpenType.Investplan)
	                {
	                    setToggle = true;
                        toggle.value = true;
	                }

                    labAcivitieToggle.Add(go);
	            }
	        }
            // Runs after the list is filled, so every activity button built here gets its hhhd
            // state set on open.
            SetActivitiesTips();
	    }

	    void InitHaoliToggle()
	    {
            // The check is on HaoliInfo, the list the loop walks.
            if (Singleton<InvestPlanMode>.Instance.HaoliInfo != null)
	        {
                foreach (var item in Singleton<InvestPlanMode>.Instance.HaoliInfo)
                {
                    var go = NGUITools.AddChild(grid.gameObject, btn_invest.gameObject);
                    go.name = item.id.ToString();

                    var textLab = NGUITools.FindInChild<UILabel>(go, "name");
                    textLab.text = item.tag;
                    var label = NGUITools.FindInChild<UILabel>(go, "hightlight/nameselect");
                    label.text = item.tag;

                    go.SetActive(true);
                    var toggle = go.GetComponent<UIToggle>();
                    toggle.onStateChange = onToggleChange;

                    // Uses the same preselection rule as the activity builder. Because activities
                    // are built first, a Haoli button is picked here only when nothing before it
                    // was switched on.
                    if (!setToggle && openType != OpenType.Investplan)
                    {
                        setToggle = true;
                        toggle.value = true;
                    }

                    labHaoliToggle.Add(go);
	            }
	        }
            SetHaoliTips();
	    }

        void SetPlanTips()
        {
        }

        void SetActivitiesTips()
        {
            foreach (var item in labAcivitieToggle)
            {
                // Shows hhhd when CheckActivityTips returns true for the id parsed from the button
                // name. Each clone has hhhd because the template carries it.
                NGUITools.FindChild(item, "hhhd").SetActive(Singleton<InvestPlanMode>.Instance.CheckActivityTips(ushort.Parse(item.name)));
            }
        }

        /// <summary>
        /// Works like SetActivitiesTips but uses CheckHaoliTips. It is public, so it can be called
        /// from outside this view as well as from DataUpdated.
        /// </summary>
        public void SetHaoliTips()
        {
            foreach (var item in labHaoliToggle)
            {
                NGUITools.FindChild(item, "hhhd").SetActive(Singleton<InvestPlanMode>.Instance.CheckHaoliTips(ushort.Parse(item.name)));
            }
        }

        protected override void HandleAfterOpenView()
        {
            btn_close.onClick = onCloseClick;

            // Cleared before the builders run, so preselection starts fresh on every open.
            setToggle = false;

            // The fixed call order, pay ranking then activities then Haoli, sets the grid order
            // and decides which builder gets the first chance to preselect.
            InitPayTopListToggle();
	        InitActivitiesToggle();
	        InitHaoliToggle();


            // After building, the first activity button, or the first Haoli button if there are no
            // activities, is switched on whatever openType is and whatever the pay-ranking builder
            // chose. The builders' choice stands only when both lists are empty.
            if (labAcivitieToggle.Count > 0)
            {
                labAcivitieToggle[0].GetComponent<UIToggle>().value = true;
            }
            else if (labHaoliToggle.Count > 0)
            {
                labHaoliToggle[0].GetComponent<UIToggle>().value = true;
            }

        }

        public override void RegisterUpdateHandler()
        {
            // Listens to both models. CancelUpdateHandler removes the same two handlers, so the
            // view stops receiving updates once it is cancelled.
            Singleton<InvestPlanMode>.Instance.dataUpdated += DataUpdated;
            Singleton<DailyGoalMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<InvestPlanMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<DailyGoalMode>.Instance.dataUpdated -= DataUpdated;
        }

        public static string DAILY_GOAL_ZSWJX_ID = "18";
        /// <summary>
        /// Compared as a string with activity ids in InitActivitiesToggle.
        /// </summary>
        public static string DAILY_GOAL_MRXF_ID = "200";

        public override void DataUpdated(object sender, int code)
        {
            // Only events raised by the InvestPlanMode singleton are handled. Events from other
            // senders, and codes other than the three tested below, change nothing.
            if (sender == Singleton<InvestPlanMode>.Instance)
            {
                if (code == Singleton<InvestPlanMode>.Instance.UPDATE_ACTIVITIES_REWARD)
                {
                    SetActivitiesTips();
                }
                else if (code == Singleton<InvestPlanMode>.Instance.UPDATE_HAOLI_REWARD)
                {
                    SetHaoliTips();
                }
                else if (code == Singleton<InvestPlanMode>.Instance.UPDATE_INVEST_INFO)
                {
                    SetPlanTips();
                }
            }
        }

        protected override void HandleBeforeCloseView()
        {
            // Closes every sub-view singleton, including PayTopList and MouthCardView, without
            // checking which one is open.
            Singleton<PayTopList>.Instance.CloseView();
	        Singleton<InvestPlanView>.Instance.CloseView();
	        Singleton<ActivitiesView>.Instance.CloseView();
	        Singleton<HaoliView>.Instance.CloseView();
            Singleton<MouthCardView>.Instance.CloseView();
        }

	    void onCloseClick(GameObject go)
	    {
	        CloseView();
	    }

	    void onToggleChange(bool state)
	    {
            // Acts only when a toggle turns on, so the toggle being switched off during a change
            // is ignored.
            if(state)
            {
                if (oldOpenView != null)
                {
                    oldOpenView.CloseView();
                    oldOpenView = null;
                }

                // UIToggle.current is the toggle raising this event. Which list holds its
                // gameObject picks the sub-view, and the lists are checked in this order.
                if (labPayTopListToggle.Contains(UIToggle.current.gameObject))
                {
                    // Pay-ranking names are indexes, so they are parsed with int.Parse. The other
                    // branches parse ids as ushort.
                    Singleton<PayTopList>.Instance.OpenView(int.Parse(UIToggle.current.gameObject.name));
                    oldOpenView = Singleton<PayTopList>.Instance;
                }
                else if (labPlanToggle.Contains(UIToggle.current.gameObject))
                {
                    Singleton<InvestPlanView>.Instance.OpenView(ushort.Parse(UIToggle.current.name));
                    oldOpenView = Singleton<InvestPlanView>.Instance;
                }
                else if (labAcivitieToggle.Contains(UIToggle.current.gameObject))
                {
                    Singleton<ActivitiesView>.Instance.OpenView(ushort.Parse(UIToggle.current.name));
                    oldOpenView = Singleton<ActivitiesView>.Instance;
                }
                else if (labHaoliToggle.Contains(UIToggle.current.gameObject))
                {
                    Singleton<HaoliView>.Instance.OpenView(ushort.Parse(UIToggle.current.name));
                    oldOpenView = Singleton<HaoliView>.Instance;
                }
            }
	    }

        public void OpenView(OpenType openType)
        {
            // Stored before base.OpenView so the builders read the requested type when they decide
            // whether to preselect.
            this.openType = openType;
            base.OpenView();
        }

    }

}
