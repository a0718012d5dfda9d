/*
 * Shows one investment plan with its price, description and buy button, and lists every investment
 * row in the same group as that plan in a scrolling grid. HandleAfterOpenView reads the plan row
 * for defaultPlanId, fills the price and description labels and builds _planVos, then calls
 * UpdateGridItems. UpdateGridItems merges the player's records from InvestPlanMode into those
 * entries and binds them to grid items cloned from one template. The same refresh runs again
 * whenever InvestPlanMode reports UPDATE_INVEST_INFO. OpenView(ushort) has to set the plan id
 * before the view opens, because every later step reads it.
 */
using System;
using System.Collections.Generic;
using com.game.data;
using com.game.Public.Message;
using com.game.consts;
using com.game.vo;
using com.game.utils;
using com.game.manager;
using com.game.module.test;
using com.game.module.Mall;
using PCustomDataType;
using UnityEngine;

namespace com.game.module.InvestPlan
{
    class InvestPlanView : BaseView<InvestPlanView>
    {
        public UIScrollView scrollView;
        public UIGrid grid;
        public GameObject baseGridItem;
        /// <summary>
        /// Slot 0 wraps the template item placed in the scene, and clones are appended after it.
        /// The list never shrinks, so surplus items are hidden rather than destroyed.
        /// </summary>
        List<InvestPlanItem> investItemList;
        uint defaultGroupId = 1;
        /// <summary>
        /// The group of this row decides which rows are listed, and the same id is used to look up
        /// the player's purchase records.
        /// </summary>
        ushort defaultPlanId = 1001;
        Button btnBuy;
        UILabel buyCost;
        UISprite icon_lingshi;
        UILabel lblDes;
        UILabel labDescDown;
        SysInvestmentVo investVo;
        List<PlanVo> _planVos;
        /// <summary>
        /// When true, the next UpdateGridItems skips grid.Reposition so the scroll offset is kept;
        /// the flag is cleared after each refresh.
        /// </summary>
        public bool getingReward = false;
        /// <summary>
        /// True when the first column of the first price row is 1. It selects real-money payment
        /// through PayView instead of an in-game purchase, and it also picks the price format and
        /// the button texts.
        /// </summary>
        protected bool isPayOrBuy = false;
        public bool hasBuy = false;

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        public override bool isDestroy
        {
            get
            {
                return false;
            }
        }

        protected override void Init()
        {
            scrollView = gameObject.FindInChild<UIScrollView>("scrollView");
            grid = gameObject.FindInChild<UIGrid>("scrollView/grid");
            baseGridItem = gameObject.FindChild("scrollView/grid/item");
            investItemList = new List<InvestPlanItem>();
            var item = new InvestPlanItem();
            item.Init(baseGridItem);
            investItemList.Add(item);

            labDescDown = FindInChild<UILabel>("head/infodown");

            btnBuy = FindInChild<Button>("head/btn_queding");
            btnBuy.onClick += onBuyClicked;
            buyCost = FindInChild<UILabel>("head/lingshi");
            icon_lingshi = FindInChild<UISprite>("head/icon_lingshi");
            lblDes = FindInChild<UILabel>("head/info");

            // Every grid reposition also snaps the scroll view back to its start.
            grid.onReposition = scrollView.ResetPosition;
        }

        /// <summary>
        /// A price table with one row returns that row's third column whatever the mode. Otherwise
        /// the first row whose second column equals GameConfig.Money_Pay_MODE wins, and 0 is
        /// returned if none matches. For {{1,2,600},{1,3,680}} with mode 3 the result is 680.
        /// </summary>
        private int GetPriceByPayMode(int[][] src)
        {
            if (src.Length == 1)
            {
                return src[0][2];
            }
            for (int i = 0; i < src.Length; i++)
            {
                if (src[i][1] == GameConfig.Money_Pay_MODE)
                    return src[i][2];
            }
            return 0;
        }

        protected override void HandleAfterOpenView()
        {
            investVo = BaseDataMgr.instance.GetDataById<SysInvestmentVo>(defaultPlanId);

            if (investVo == null)
                return;

            isPayOrBuy = investVo.price[0][0] == 1;
            if (isPayOrBuy)
            {
                icon_lingshi.SetActive(false);
                buyCost.text = StringUtils.showRMB((uint)GetPriceByPayMode(investVo.price));
            }
            else
            {
                icon_lingshi.SetActive(true);
                buyCost.text = GetPriceByPayMode(investVo.price).ToString();
            }

            // In TW_CHECK mode the whole remark goes on one line and the lower label is hidden.
            // Otherwise the remark is split on '|': "A|B" gives "A" above and "B" below, and "A"
            // alone leaves the lower label empty.
            if (GameConfig.FuncMode == FUNCTION_MODE.TW_CHECK)
            {
                lblDes.maxLineCount = 1;
                lblDes.text = investVo.remark;
                labDescDown.SetActive(false);
            }
            else
            {
                var tempA = investVo.remark.Split('|');
                lblDes.SetActive(true);
                lblDes.text = tempA[0];
                labDescDown.SetActive(true);
                if (tempA.Length > 1)
                    labDescDown.text = tempA[1];
                else
                    labDescDown.text = string.Empty;
            }
            // init plan

            _planVos = new List<PlanVo>();

            // The current plan's own row matches its group too, so it is listed as well. The order
            // follows the dictionary's enumeration.
            var allPlanVos = BaseDataMgr.instance.GetDicByType<SysInvestmentVo>().Values;
            foreach (SysInvestmentVo item in allPlanVos)
            {
                if (investVo.group != item.group)
                    continue;

                var planVo = new PlanVo();
                planVo.planId = (ushort)item.id;
                planVo.des_a = item.desc_a;
                planVo.des_b = item.desc_b;
                // int.Parse throws a FormatException if need is not a plain integer.
                planVo.need = int.Parse(item.need);
                var goods = StringUtils.GetArrayStringToInt(item.goods);
                // When goods parses to fewer than two numbers, rewardId and num keep their
                // defaults.
                if (goods.Length >= 2)
                {
                    planVo.rewardId = (uint)goods[0];
                    planVo.num = (uint)goods[1];
                }
                _planVos.Add(planVo);
            }


            UpdateGridItems();
            getingReward = false;
        }

        public void OpenView(ushort id)
        {
            defaultPlanId = id;
            OpenView();
        }

        /// <summary>
        /// Players below vip_limit are refused, except in TW_CHECK mode where the VIP check is
        /// skipped.
        /// </summary>
        void onBuyClicked(GameObject go)
        {
            if (MeVo.instance.vip < investVo.vip_limit && GameConfig.FuncMode != FUNCTION_MODE.TW_CHECK)
            {
                MessageManager.ShowError(LanguageManager.GetWord("InvestPlanView_700"));
                return;
            }
            if (isPayOrBuy)
            {
                var payGold = GetPriceByPayMode(investVo.price);

                Singleton<PayView>.Instance.GoToPay(payGold, payGold, "1", investVo.title, true);
            }
            else
            {
                // In-game purchase goes through InvestPlanControl; the grid refreshes when
                // InvestPlanMode later raises UPDATE_INVEST_INFO.
                Singleton<InvestPlanControl>.Instance.BuyInvestPlan(defaultPlanId);
            }
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<InvestPlanMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<InvestPlanMode>.Instance.dataUpdated -= DataUpdated;
        }

        protected override void HandleBeforeCloseView()
        {
        }

        public override void DataUpdated(object sender, int code)
        {
            // All other update codes are ignored.
            if(code == Singleton<InvestPlanMode>.Instance.UPDATE_INVEST_INFO)
            {
                UpdateGridItems();
            }
        }
        void UpdateGridItems()
        {
            // Any record stored for the plan counts as bought. The button then shows the "bought"
            // text and is disabled; otherwise it stays enabled.
            hasBuy = false;
            var allPlanVos = Singleton<InvestPlanMode>.Instance.getListPlanById(defaultPlanId);
            if (allPlanVos != null && allPlanVos.Count > 0)
            {
                hasBuy = true;
                btnBuy.label.text = isPayOrBuy ? LanguageManager.GetWord("InvestPlanView_800") : LanguageManager.GetWord("InvestPlanView_400");
                NGUITools.SetButtonEnabled(btnBuy, false);
            }
            else
            {
                btnBuy.label.text = isPayOrBuy ? LanguageManager.GetWord("InvestPlanView_900") : LanguageManager.GetWord("InvestPlanView_500");
                NGUITools.SetButtonEnabled(btnBuy, true);
            }

            var itemNum = investItemList.Count;
            var resultNum = _planVos.Count;

            // create more items
            for (int i = 0; i < resultNum - itemNum; i++)
            {
                var newItem = UnityEngine.Object.Instantiate(baseGridItem) as GameObject;
                newItem.gameObject.name = baseGridItem.gameObject.name;
                newItem.transform.parent = baseGridItem.transform.parent.transform;
                newItem.transform.localPosition = Vector3.zero;
                newItem.transform.localRotation = Quaternion.identity;
                newItem.transform.localScale = Vector3.one;
                NGUITools.SetLayer(newItem, LayerMask.NameToLayer("NGUI"));
                var oneItem = new InvestPlanItem();
                oneItem.Init(newItem);
                investItemList.Add(oneItem);
            }

            if (hasBuy)
            {
                // update plan item state
                for (int i = 0; i < _planVos.Count; i++)
                {
                    foreach (var item in allPlanVos)
                    {
                        if (_planVos[i].planId == item.id)
                        {
                            _planVos[i].hasGet = item.state;
                            _planVos[i].plan = item.n;
                        }
                    }
                }
            }
            
            // set data
            for (int i = 0; i < investItemList.Count; i++)
            {
                // Items past the plan count are hidden.
                if (i < resultNum)
                {
                    investItemList[i].SePlanInfo(_planVos[i]);
                }
                else
                {
                    investItemList[i].guildGameObejct.SetActive(false);
                }
            }
            if (!getingReward)
                grid.Reposition();
            getingReward = false;
        }
    }
}
