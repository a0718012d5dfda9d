/*
 * Shows the investment-plan window: a side menu with one toggle per plan row in the
 * SysInvestmentVo data and, for the selected plan, its price, buy button, reward totals and a
 * scrolling list of reward rows. Opening the view runs InitPlanToggle, which builds the menu and
 * picks a default plan; selecting a toggle runs UpdateData, which fills the header and then calls
 * UpdateGridItems to merge server state from InvestPlanMode into PlanVo rows and bind them to
 * pooled InvestPlanItem widgets. defaultPlanId holds the current selection that these refresh
 * methods read. DataUpdated reacts to model updates, and TweenOpenView with AutoCloseView animates
 * the window out of and back into a main-screen button.
 */
using System.Collections.Generic;
using Com.Game.Module.Manager;
using Com.Game.Module.Waiting;
using com.game.module.test;
using UnityEngine;
using System.Runtime.InteropServices;
using System.Linq;
using com.game.data;
using com.game.Public.Message;
using System;
using com.game.module.main;
using com.game.manager;
using com.game.module.Mall;
using com.game.vo;
using com.game.utils;
using com.game.Public.Confirm;
using PCustomDataType;

namespace com.game.module.InvestPlan
{
    class InvestPlanNewView : BaseView<InvestPlanNewView>
    {
        // 滚动面板
        public UIScrollView scrollView;

        // 内容表
        public UIGrid grid;

        // 功能菜单栏
        public UIGrid functionGrid;

        /// <summary>
        /// Template row under the grid; it is also the first pooled InvestPlanItem, and further
        /// rows are instantiated from it.
        /// </summary>
        public GameObject baseGridItem;

        //可领取选项
        private List<InvestPlanItem> investItemList;

        //初始化默认值
        uint defaultGroupId = (uint)1;
        /// <summary>
        /// Id of the plan whose details are shown; set by InitPlanToggle, onToggleChange and
        /// indirectly by DataUpdated, and read by UpdateData, UpdateGridItems and the buy callback.
        /// </summary>
        private uint defaultPlanId;

        //购买按钮
        Button btnBuy;

        //购买花费
        UILabel buyCost;

        //描述下
        UILabel labDescDown;

        private SysInvestmentVo investVo;

        /// <summary>
        /// Reward rows for every data entry sharing the selected plan's group, rebuilt on each
        /// UpdateData and re-sorted in UpdateGridItems.
        /// </summary>
        private List<PlanVo> _planVos;

        //是否在领取道具过程中
        public bool getingReward;

        //是否为充值购买还是钻石购买
        private bool isPayOrBuy;

        //投资菜单的唯一出口
        public UIToggle btn_invest;

        //功能列表的选项集合
        List<GameObject> labPlanToggle;

        private GameObject texture1;
        private GameObject texture2;

        UILabel lab_buycondition;

        UILabel lab_diam;
        UILabel lab_diam_bind;
        UILabel lab_mojing;
        UILabel lab_gold;
        UILabel lab_diamAndbind1;
        UILabel lab_diamAndbind2;
        GameObject diamAndbind;

        /// <summary>
        /// Set once the user has clicked a toggle or the buy button; AutoCloseView only plays its
        /// close animation while this is still false.
        /// </summary>
        public bool isOperation;

        //判断是否点击过功能列表的选项
        private bool IsInit = true;

        //遮罩
        private UISprite mask;

        //价格图标
        private UISprite costIcon;

        /// <summary>
        /// True when the server already lists entries for the selected plan, which the view treats
        /// as purchased.
        /// </summary>
        public bool hasBuy;

        //动效判断
        private bool isTween;

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override string url
        {
            get { return "UI/InvestPlan/InvestPlanNewView.assetbundle"; }
        }

        public override ViewType viewType
        {
            get { return ViewType.NormalView; }
        }

        public override int panelID
        {
            get { return 357; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        protected override void Init()
        {
            mask = FindInChild<UISprite>("mask");
            this.diamAndbind = this.FindChild("investplan/head/moneytype/diamAnddiam_bind");
            lab_diam = FindInChild<UILabel>("investplan/head/moneytype/diam");
            lab_diam_bind = FindInChild<UILabel>("investplan/head/moneytype/diam_bind");
            lab_mojing = FindInChild<UILabel>("investplan/head/moneytype/mojing");
            lab_gold = FindInChild<UILabel>("investplan/head/moneytype/gold");
            lab_diamAndbind1 = FindInChild<UILabel>("investplan/head/moneytype/diamAnddiam_bind/diamnum");
            lab_diamAndbind2 = FindInChild<UILabel>("investplan/head/moneytype/diamAnddiam_bind/bindnum");
            texture1 = FindChild("investplan/head/bg/Texture1");
            texture2 = FindChild("investplan/head/bg/Texture2");
            texture2.SetActive(false);
            lab_buycondition = FindInChild<UILabel>("investplan/head/buycondition");

            FindInChild<Button>("btn_close").onClick = delegate (GameObject o)
            {
                CloseView();
            };

            functionGrid = FindInChild<UIGrid>("function/grid");
            // Recentres the menu's scroll view whenever the toggle grid repositions, so hiding
            // finished plans does not leave gaps.
            functionGrid.onReposition = FindInChild<UIScrollView>("function").ResetPosition;
            // Template toggle; InitPlanToggle clones it once per plan, so it stays hidden itself.
            btn_invest = FindInChild<UIToggle>("function/grid/0btn_tz");

            //小红点加在每一个投资
            NGUITools.SetActive(NGUITools.FindInChild<UISprite>(btn_invest.gameObject, "hhhd"), false);
            btn_invest.SetActive(false);
            labPlanToggle = new List<GameObject>();

            scrollView = NGUITools.FindInChild<UIScrollView>(gameObject, "investplan/scrollView");
            grid = NGUITools.FindInChild<UIGrid>(gameObject, "investplan/scrollView/grid");
            baseGridItem = NGUITools.FindChild(gameObject, "investplan/scrollView/grid/item");
            investItemList = new List<InvestPlanItem>();

            // The row already in the prefab becomes pool entry zero, so UpdateGridItems only
            // instantiates the rows beyond the first.
            InvestPlanItem tmpItem = new InvestPlanItem();
            tmpItem.Init(baseGridItem);
            investItemList.Add(tmpItem);
            labDescDown = FindInChild<UILabel>("investplan/head/infodown");
            btnBuy = FindInChild<Button>("investplan/head/btn_queding");
            btnBuy.onClick += onBuyClicked;
            buyCost = FindInChild<UILabel>("investplan/head/lingshi");
            costIcon = FindInChild<UISprite>("investplan/head/lingshi/icon");

            // Keeps the reward list scrolled back into range after every reposition.
            grid.onReposition = scrollView.ResetPosition;
        }

        //根据充值钻石支付的模式 获取对应的价格
        private int GetPriceByPayMode(int[][] src)
        {
            // A single price entry is used whatever its mode; otherwise the entry whose second
            // field equals GameConfig.Money_Pay_MODE wins, and with no match the price is 0.
            // Example: {{1,2,30},{1,5,45}} with pay mode 5 gives 45.
            if (src.Length == 1)
                return src[0][2];
            else
            {
                for (int i = 0; i < src.Length; i++)
                {
                    if (src[i][1] == GameConfig.Money_Pay_MODE)
                        return src[i][2];
                }
            }
            return default(int);
        }

        protected override void HandleAfterOpenView()
        {

            // Only set by TweenOpenView, so a plain OpenView skips the grow-out-of-the-button
            // animation.
            if (isTween)
            {
                isTween = false;
                //置于顶层屏蔽
                Singleton<TopMaskView>.Instance.OpenView(gameObject);
                //遮罩
                mask.alpha = 0;
                //设置动画为0
                gameObject.transform.localScale = new UnityEngine.Vector3(0, 0, 0);
                //SetParent
                gameObject.transform.SetParent(Singleton<MainTopRightView>.Instance.btn_Newtouzi.transform);
                gameObject.transform.localPosition = new Vector3(0, 0, gameObject.transform.localPosition.z);

                //缩放动画
                vp_Timer.In(0.4f, () =>
                {
                    // Transform.SetParent keeps the world position by default, so the local
                    // position here is the button's spot in the root space, and the tween below
                    // moves it from there to the centre.
                    gameObject.transform.SetParent(ViewTree.go.transform);
                    var x = gameObject.transform.localPosition;
                    var tweenPosition = TweenUtils.AddTweenPositionComponent(gameObject, new Vector3(x.x, x.y, x.z), new Vector3(0, 0, x.z), 0.5f);
                    // One-shot callback: once the move ends, the mask is shown again and the input
                    // blocker opened above is released.
                    EventDelegate.Add(tweenPosition.onFinished, () =>
                    {
                        mask.alpha = 1;
                        Singleton<TopMaskView>.Instance.CloseView(gameObject);
                    }, true);
                    var tweenScale = TweenUtils.AddTweenScaleComponent(gameObject, new Vector3(0, 0, 0), new Vector3(1, 1, 1), 0.5f);
                });
            }
            // Resets the flags so the automatic default selection made in InitPlanToggle is not
            // counted as a user operation.
            IsInit = true;
            isOperation = false;
            InitPlanToggle();
        }

        public override void RegisterUpdateHandler()
        {
            InvestPlanMode.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            InvestPlanMode.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            // Only the model's investment-info update is handled; other senders and codes are
            // ignored.
            if (sender == (object)InvestPlanMode.Instance && code == InvestPlanMode.Instance.UPDATE_INVEST_INFO)
            {
                SetPlanTips();

                //判断第一个投资表现是否有可以领取的奖励
                bool hasReward = InvestPlanMode.Instance.HasInvestPlanReward(defaultPlanId);
                // If the shown plan still has a claimable reward, it is simply redrawn; otherwise
                // the first menu plan with one is selected, whose toggle handler runs UpdateData
                // and redraws the list.
                if (hasReward)
                    UpdateGridItems();
                else
                {
                    bool didUpdate = false;
                    foreach (GameObject go in labPlanToggle)
                    {
                        // Toggle object names are the plan ids written in InitPlanToggle, so
                        // parsing the name recovers the id.
                        hasReward = InvestPlanMode.Instance.HasInvestPlanReward(uint.Parse(go.name));
                        if (hasReward)
                        {
                            didUpdate = true;
                            go.GetComponent<UIToggle>().value = true;
                            break;
                        }
                    }

                    if (!didUpdate)
                        UpdateGridItems();
                }

            }
        }

        //初始化投资菜单的选项
        private void InitPlanToggle()
        {
            //获取data表的行数
            int num = BaseDataMgr.instance.GetDicByType<SysInvestmentVo>().Values.Count;
            // Plan ids are expected at 1001, 2001, 3001 and so on; the loop stops below count ×
            // 1001, so with 3 rows it visits 1001, 2001 and 3001 (3001 < 3003). Missing ids are
            // skipped by the null check.
            uint defaultID = 1001;
            List<uint> sortGroup = new List<uint>();
            List<uint> planIdList = new List<uint>();
            List<SysInvestmentVo> useGroup = new List<SysInvestmentVo>();

            for (uint i = defaultID; i < num * defaultID; i += 1000)
            {
                SysInvestmentVo investData = BaseDataMgr.instance.GetDataById<SysInvestmentVo>(i);
                if (investData != null)
                {
                    // Plans whose first price entry has mode 1 are bought by recharge and go into
                    // useGroup; all others keep their id order in planIdList.
                    if (investData.price[0][0] == 1)
                        useGroup.Add(investData);
                    else
                        planIdList.Add(i);
                }
            }
          

            //体验投资优先
            useGroup.Sort(delegate (SysInvestmentVo l, SysInvestmentVo r)
            {
                return l.vip_limit.CompareTo(r.vip_limit);
            });

            for (int i = 0; i < useGroup.Count; i++)
            {
                sortGroup.Add((uint)useGroup[i].id);
            }

            sortGroup.AddRange(planIdList);
            planIdList.Clear();
            for (int i = 0; i < sortGroup.Count; i++)
            {
                SysInvestmentVo planItemData = BaseDataMgr.instance.GetDataById<SysInvestmentVo>(sortGroup[i]);
                if (planItemData != null)
                {
                    //增加功能选项
                    GameObject newPlanItem = NGUITools.AddChild(functionGrid.gameObject, btn_invest.gameObject);
                    newPlanItem.name = planItemData.id.ToString();
                    UILabel planName = NGUITools.FindInChild<UILabel>(newPlanItem, "name");
                    planName.text = planItemData.title;
                    UILabel planNameselect = NGUITools.FindInChild<UILabel>(newPlanItem, "hightlight/nameselect");
                    planNameselect.text = planItemData.title;

                        newPlanItem.SetActive(true);
                        UIToggle btn = newPlanItem.GetComponent<UIToggle>();
                        btn.onStateChange = onToggleChange;
                        labPlanToggle.Add(newPlanItem);
                }
            }

            List<GameObject> listToggle = new List<GameObject>();
            //检验选择哪一个默认功能
            List<int> canNotBuyPlan = new List<int>();
            //将该功能菜单的所有内容都领取过的计入已经完成的功能list
            for (int i = 0; i < labPlanToggle.Count; i++)
            {
                SysInvestmentVo planItem =
                    BaseDataMgr.instance.GetDataById<SysInvestmentVo>(uint.Parse(labPlanToggle[i].name));

                // Plans whose rewards have all been claimed are hidden and collected so they can
                // be dropped from labPlanToggle after the loop.
                if (InvestPlanMode.Instance.HastPlanRewardGetAll(uint.Parse(labPlanToggle[i].name)))
                {
                    labPlanToggle[i].SetActive(false);
                    listToggle.Add(labPlanToggle[i]);
                    continue;
                }

                // Plans with a claimable reward are remembered, in menu order, so the first of
                // them can be preselected.
                bool ret = InvestPlanMode.Instance.HasInvestPlanReward((uint)planItem.id);
                if (ret)
                {
                    canNotBuyPlan.Add(planItem.id);
                }


            }

            //最后重新排列可见的选项内容
            functionGrid.Reposition();
            //将已经完成的功能选项在list中移除
            listRemoveElement(labPlanToggle, listToggle);

            bool Isfirst = true;
            //如果检测到项目中有已经完成但没有领取的内容，将默认功能转向该功能，如果没有反之选择第一个功能
            if (canNotBuyPlan.Count > 0)
            {
                // Selects the first plan with a claimable reward and unselects the rest; if
                // labPlanToggle is empty, defaultPlanId keeps its previous value.
                foreach (GameObject item in labPlanToggle)
                {
                    if (uint.Parse(item.name) == canNotBuyPlan[0])
                    {
                        defaultPlanId = uint.Parse(item.name);
                        item.GetComponent<UIToggle>().value = true;
                        continue;
                    }
                    item.GetComponent<UIToggle>().value = false;
                }

            }
            else
            {
                // With no claimable rewards anywhere, the first remaining plan in menu order is
                // selected.
                foreach (GameObject item in labPlanToggle)
                {
                    if (Isfirst)
                    {
                        Isfirst = false;
                        defaultPlanId = uint.Parse(item.name);
                        item.GetComponent<UIToggle>().value = true;
                    }
                    else
                    {
                        item.GetComponent<UIToggle>().value = false;
                    }
                }
            }

            //提示红点
            SetPlanTips();
        }


        //清除已经完成的功能toggle
        private void listRemoveElement(List<GameObject> list, List<GameObject> listOverdues)
        {
            // Removes each finished toggle from the menu list; the hidden objects themselves stay
            // under the grid.
            foreach (GameObject elem in listOverdues)
            {
                if (list.Contains(elem))
                {
                    list.Remove(elem);
                }
            }
        }

        /// <summary>
        /// 是否提示上
        /// </summary>
        private void SetPlanTips()
        {
            foreach (GameObject item in labPlanToggle)
            {
                // Shows the toggle's hhhd dot whenever its plan has a reward ready to claim.
                NGUITools.FindChild(item, "hhhd").SetActive(InvestPlanMode.Instance.HasInvestPlanReward((uint)ushort.Parse(item.name)));
            }
        }

        /// <summary>
        /// Reacts only to a toggle turning on. The first selection after opening just clears
        /// IsInit; any later one also marks isOperation, which stops AutoCloseView.
        /// </summary>
        void onToggleChange(bool state)
        {
            if (state)
            {
                if (!IsInit)
                    isOperation = true;
                IsInit = false;

                // UIToggle.current is the toggle firing the event, whose name is its plan id.
                defaultPlanId = ushort.Parse(UIToggle.current.name);
                UpdateData();
            }
        }

        private void UpdateData()
        {
            investVo = BaseDataMgr.instance.GetDataById<SysInvestmentVo>(defaultPlanId);
            if (investVo == null)
                return;

            // A VIP limit of 0 means no purchase condition is shown.
            if (investVo.vip_limit > 0)
            {
                lab_buycondition.text = LanguageManager.GetWord("InvestPlanNewView_100") + investVo.vip_limit;
            }
            else
            {
                lab_buycondition.text = string.Empty;
            }               

            //购买方式
            isPayOrBuy = investVo.price[0][0] == 1;
            if (isPayOrBuy)
            {
                buyCost.text = StringUtils.showRMB((uint)GetPriceByPayMode(investVo.price));
                NGUITools.SetActive(costIcon, false);
            }
            else
            {
                buyCost.text = GetPriceByPayMode(investVo.price).ToString();
                NGUITools.SetActive(costIcon, true);
                costIcon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("common");
                costIcon.spriteName = "icon_ls_1";
            }
            

            //下部提示
            if (GameConfig.FuncMode == FUNCTION_MODE.TW_CHECK)
            {
                NGUITools.SetActive(labDescDown, false);
            }
            else
            {
                string[] useName = investVo.remark.Split('|');
                NGUITools.SetActive(labDescDown, true);
                if (useName.Length>1)
                {
                    labDescDown.text = useName[1];
                }
                else
                {
                    labDescDown.text = string.Empty;
                }
            }   


            _planVos = new List<PlanVo>();
            Dictionary<uint, object>.ValueCollection allTags = BaseDataMgr.instance.GetDicByType<SysInvestmentVo>().Values;

            Dictionary<int, int> values = new Dictionary<int, int>();

            // Every data row in the same group as the selected plan becomes one reward row; its
            // goods string supplies a reward id and amount, which are also summed per reward id
            // for the header.
            foreach (SysInvestmentVo rItem in allTags)
            {
                if (investVo.group != rItem.group)
                    continue;

                PlanVo plv = new PlanVo();
                plv.planId = (ushort)rItem.id;
                plv.des_a = rItem.desc_a;
                plv.des_b = rItem.desc_b;
                // Int32.Parse throws if a row's need field is not a plain integer.
                plv.need = Int32.Parse(rItem.need);
                int[] reward = StringUtils.GetArrayStringToInt(rItem.goods);
                // Rows whose goods yield fewer than two numbers keep a zero reward and are left
                // out of the totals.
                if (reward.Length >= 2)
                {
                    if (!values.ContainsKey(reward[0]))
                        values.Add(reward[0], reward[1]);
                    else
                        values[reward[0]] += reward[1];

                    plv.rewardId = (uint)reward[0];
                    plv.num = (uint)reward[1];
                }
                _planVos.Add(plv);
            }
            // All header reward labels are hidden first, so only the ones matching this group's
            // totals are shown again.
            NGUITools.SetActive(lab_diam, false);
            NGUITools.SetActive(lab_diam_bind, false);
            NGUITools.SetActive(lab_mojing, false);
            NGUITools.SetActive(lab_gold, false);
            diamAndbind.SetActive(false);

            // With two or more distinct reward ids, only the combined widget is used, filled from
            // keys 900001 and 900002. Example: goods 900001,100 and 900001,50 and 900002,30 give
            // {900001:150, 900002:30}, so the combined widget shows 150 and 30.
            if (values.Count > 1)
            {
                diamAndbind.SetActive(true);
                foreach (KeyValuePair<int, int> im in values)
                {
                    switch ((uint)im.Key)
                    {
                        case 900001:
                            lab_diamAndbind1.text = im.Value.ToString();
                            break;
                        case 900002:
                            lab_diamAndbind2.text = im.Value.ToString();
                            break;
                    }
                }
            }
            else
            {
                // With a single reward id, only the label matching that id is shown with its
                // total.
                foreach (KeyValuePair<int, int> im in values)
                {
                    switch ((uint)im.Key)
                    {
                        case 900001:
                            NGUITools.SetActive(lab_diam, true);
                            lab_diam.text = im.Value.ToString();
                            break;
                        case 900002:
                            NGUITools.SetActive(lab_diam_bind, true);
                            lab_diam_bind.text = im.Value.ToString();
                            break;
                        case 900004:
                            NGUITools.SetActive(lab_mojing, true);
                            lab_mojing.text = im.Value.ToString();
                            break;
                        case 900003:
                            NGUITools.SetActive(lab_gold, true);
                            lab_gold.text = im.Value.ToString();
                            break;
                    }
                }
            }

            UpdateGridItems();
            // UpdateGridItems has already cleared this flag; clearing it again leaves it false
            // after any UpdateData.
            getingReward = false;

        }


        public void OpenView()
        {
            base.OpenView();
        }


        private void onBuyClicked(GameObject go)
        {
            isOperation = true;

            // Players below the plan's VIP limit get an error instead of buying, except in
            // TW_CHECK mode, where the check is skipped.
            if (MeVo.instance.vip < investVo.vip_limit && GameConfig.FuncMode != FUNCTION_MODE.TW_CHECK)
            {
                MessageManager.ShowError(LanguageManager.GetWord("InvestPlanView_700"));
                return;
            }

            if (isPayOrBuy)
            {
                //充值购买
                int pay = GetPriceByPayMode(investVo.price);
                // Recharge plans go straight to the pay view with the resolved price and the plan
                // title.
                Singleton<PayView>.Instance.GoToPay(pay, pay, "1", investVo.title);
            }
            else
            {
                // 钻石购买
                string tip = LanguageManager.GetWord("InvestPlanNewView_200");
                int cost = GetPriceByPayMode(investVo.price);
                string content = string.Format(tip, cost.ToString());
                // Other plans first show a confirmation with the cost filled into the text; only
                // confirming sends the purchase request for the selected plan id.
                ConfirmMgr.Instance.ShowCommonAlert2(content, string.Empty, delegate ()
                {
                    //购买投资
                    Singleton<InvestPlanControl>.Instance.BuyInvestPlan((ushort)defaultPlanId);
                });
            }
        }


        protected override void HandleBeforeCloseView()
        {

        }

        //更新该功能菜单可购买内容
        private void UpdateGridItems()
        {
            // A non-empty server list for the plan marks it as bought: the button is disabled and
            // shows the bought text for its price mode.
            List<PInvestment> listInvestment = InvestPlanMode.Instance.getListPlanById(defaultPlanId);
            if (listInvestment != null && listInvestment.Count > 0)
            {
                hasBuy = true;
                btnBuy.label.text = isPayOrBuy ? LanguageManager.GetWord("InvestPlanView_800") : LanguageManager.GetWord("InvestPlanView_400");
                btnBuy.isEnabled = false;
            }
            else
            {
                hasBuy = false;
                btnBuy.label.text = isPayOrBuy ? LanguageManager.GetWord("InvestPlanView_900") : LanguageManager.GetWord("InvestPlanView_500");
                btnBuy.isEnabled = true;
            }

            var itemLimit = investItemList.Count;
            var countItem = _planVos.Count;

            //将初始化的对象的清单补齐
            for (int i = 0; i < countItem - itemLimit; i++)
            {
                GameObject go = UnityEngine.Object.Instantiate(baseGridItem) as GameObject;
                go.gameObject.name = baseGridItem.gameObject.name;
                go.transform.parent = baseGridItem.transform.parent;
                go.transform.localPosition = Vector3.zero;
                go.transform.localRotation = Quaternion.identity;
                go.transform.localScale = Vector3.one;
                NGUITools.SetLayer(go, LayerMask.NameToLayer("NGUI"));

                InvestPlanItem investPlanGoods = new InvestPlanItem();
                investPlanGoods.Init(go);
                
                investItemList.Add(investPlanGoods);
            }

            //确认该功能选项的池子内容完成状态
            for (int j = 0; j < _planVos.Count; j++)
            {
                // Without a purchase no server state is merged, so rows keep their default hasGet
                // and plan of 0.
                if (hasBuy)
                {
                    foreach (PInvestment cheackItem in listInvestment)
                    {
                        if (_planVos[j].planId == cheackItem.id)
                        {
                            _planVos[j].hasGet = cheackItem.state;
                            _planVos[j].plan = cheackItem.n;
                        }
                    }                   
                }
            }

            //该功能选项中的内容按照状态，完成状态和ID给内容排序
            _planVos.Sort(delegate (PlanVo PlanVo1, PlanVo PlanVo2)
            {
                int hasget1 = PlanVo1.hasGet;
                int hasget2 = PlanVo2.hasGet;
                if (PlanVo1.hasGet == 1)
                {
                    hasget1 = -1;
                }
                if (PlanVo2.hasGet == 1)
                {
                    hasget2 = -1;
                }
                var hasget = hasget1.CompareTo(hasget2);
                if (hasget != 0) return hasget;
                return PlanVo1.planId.CompareTo(PlanVo2.planId);
            });

            // The first countItem widgets get the sorted rows; spare pooled widgets from a larger
            // group are hidden.
            for (int i = 0; i < investItemList.Count; i++)
            {
                if (i < countItem)
                {
                    investItemList[i].SePlanInfo(_planVos[i]);
                }
                else
                {
                    investItemList[i].guildGameObejct.SetActive(false);
                }

            }

            // While getingReward is set the grid is not repositioned, so the list keeps its
            // layout; the flag is then cleared for the next refresh.
            if (!getingReward)
                grid.Reposition();

            getingReward = false;

        }
        //返回后会出现的动效
        public void AutoCloseView()
        {
            // Runs only when the window is open and the user has not clicked a toggle or the buy
            // button since it opened.
            if (!isOperation && IsOpened)
            {
                //置于顶层屏蔽
                Singleton<TopMaskView>.Instance.OpenView(gameObject);
                //遮罩
                mask.alpha = 0;
                //设置动画为0
                gameObject.transform.localScale = new UnityEngine.Vector3(0, 0, 0);
                //SetParent
                gameObject.transform.SetParent(Singleton<MainTopRightView>.Instance.btn_Newtouzi.transform);

                var x = gameObject.transform.localPosition;
                //缩放动画
                var tweenPosition = TweenUtils.AddTweenPositionComponent(gameObject, new Vector3(x.x, x.y, x.z), new Vector3(0, 0, x.z), 0.5f);
                // When the 0.5 s shrink-and-move back onto the button ends, the input blocker is
                // released and the view closes.
                EventDelegate.Add(tweenPosition.onFinished, () =>
                {
                    Singleton<TopMaskView>.Instance.CloseView(gameObject);
                    CloseView();
                }, true);

                var tweenScale = TweenUtils.AddTweenScaleComponent(gameObject, new Vector3(1, 1, 1), new Vector3(0, 0, 0), 0.5f);
                // After one second the view is closed if it is still open, covering the case where
                // the tween callback has not closed it.
                vp_Timer.In(1, () =>
                {
                    if (Singleton<InvestPlanNewView>.Instance.IsOpened)
                        Singleton<InvestPlanNewView>.Instance.CloseView();
                });
            }

        }
        /// <summary>
        /// Sets isTween before opening so HandleAfterOpenView plays the grow-from-button animation
        /// once.
        /// </summary>
        public void TweenOpenView()
        {
            isTween = true;
            base.OpenView();
        }
    }

    /// <summary>
    /// One reward row of a plan group: data from SysInvestmentVo plus the hasGet state and plan
    /// value copied from the server's PInvestment entry with the same id.
    /// </summary>
    public class PlanVo
    {
        public ushort planId;
        public int need;
        public int plan;
        public uint rewardId;
        public uint num;
        public byte hasGet;
        public string des_a;
        public string des_b;
    }
}
