/*
 * Shows one recharge ranking activity, chosen by an index that OpenView(int) stores before opening
 * the view. After the view opens it asks InvestPlanControl for ranking data and renders whatever
 * InvestPlanMode already holds. When the mode raises UPDATE_PAYTOPLIST through dataUpdated, the
 * view renders again. Rendering sets the go-to button by activity type, fills the time, desc and
 * own-diamond labels, and reuses grid rows named by their index, adding or hiding rows to match
 * the entry count. The player's own rank comes from matching their id against the listed entries.
 */
using System;
using System.Linq;
using com.game.module.test;
using UnityEngine;
using PCustomDataType;

namespace com.game.module.InvestPlan
{
    //充值榜界面
    class PayTopList : BaseView<PayTopList>
    {
        UILabel labDesc;    //描述
        UILabel labTime;    //活动时间
        UILabel labCount;   //充值数量
        UILabel labRanking; //排名
        Button btnGoTo;     //直接前往充值
        UIGrid grid;        //排行grid
        /// <summary>
        /// Template row found at "items/grid/0". New rows are cloned from it, and because it is
        /// named "0" it is also reused as the first row.
        /// </summary>
        GameObject itemMode;   //排名条目模型
        /// <summary>
        /// Defaults to 0 when the view is opened through the parameterless OpenView.
        /// </summary>
        private int index;  //打开活动索引

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        public override bool isDestroy
        {
            get { return false; }
        }

        protected override void Init()
        {
            labDesc = FindInChild<UILabel>("info");
            labTime = FindInChild<UILabel>("time");
            labCount = FindInChild<UILabel>("count");
            labRanking = FindInChild<UILabel>("ranking");
            btnGoTo = FindInChild<Button>("btn_go");
            grid = FindInChild<UIGrid>("items/grid");
            itemMode = FindChild("items/grid/0");
            // Resets the scroll view each time the grid repositions, so the list position is
            // refreshed after rows are added or hidden.
            grid.onReposition = FindInChild<UIScrollView>("items").ResetPosition;
        }

        protected override void HandleAfterOpenView()
        {
            // UpdateView renders the data the mode holds now; when newer data arrives, DataUpdated
            // renders again.
            Singleton<InvestPlanControl>.Instance.GetPayTopListInfo();
            UpdateView();
        }

        private void UpdateView()
        {
            // Leaves the view unchanged when the list is not loaded or the index is out of range.
            // For example, index 2 with two activities returns here.
            if (Singleton<InvestPlanMode>.Instance.ListPayRank.Count <= index)
            {
                return;
            }

            PPayRankActivity rankInfo = Singleton<InvestPlanMode>.Instance.ListPayRank[index];
            //btnGoTo事件与文本初始化
            if (rankInfo.type == 1)
            {
                btnGoTo.onClick = o =>
                {
                    Singleton<Mall.MallMainView>.Instance.OpenView(Mall.MallMainView.OpenType.Pay);
                };
                btnGoTo.label.text = LanguageManager.GetWord("PayTopList_700");
            }
            else if (rankInfo.type == 2)
            {
                btnGoTo.onClick = o =>
                {
                    Singleton<Mall.MallShopView>.Instance.OpenView(Mall.MallShopView.OpenType.Item, consts.StoreShopConst.StoreType.TYPE_UP);
                };
                btnGoTo.label.text = LanguageManager.GetWord("PayTopList_800");
            }


            labDesc.text = rankInfo.desc;
            //判断时间是否为0，为0表示全程开放
            if (rankInfo.startTime == 0 && rankInfo.endTime == 0)
            {
                labTime.text = LanguageManager.GetWord("PayTopList_600");
            }
            else
            {
                labTime.text = string.Format(LanguageManager.GetWord("PayTopList_100"), utils.TimeUtil.GetTimemmddHhmm(rankInfo.startTime), utils.TimeUtil.GetTimemmddHhmm(rankInfo.endTime));
            }

            labCount.text = rankInfo.myDiam.ToString();//充值数量
            // Stays 0 when the player's id is not among the listed entries.
            int ranking = 0;
            int nDataLen = rankInfo.list.Count;
            int nChildLen = grid.transform.childCount;

            // Loops to the larger of the entry count and the child count. With 3 entries and 5
            // rows, rows 3 and 4 are hidden. With 5 entries and 3 rows, rows 3 and 4 are cloned.
            for (int i = 0, end = Mathf.Max(nDataLen, nChildLen); i < end; i++)
            {
                if (nDataLen <= i)
                {
                    // Relies on the rows being named "0" to "n-1" with no gaps.
                    grid.transform.Find(i.ToString()).gameObject.SetActive(false);
                    continue;
                }
                PCustomDataType.PPayRankRole rankData = rankInfo.list[i];
                Transform transform = grid.transform.Find(i.ToString());
                if (transform == null)
                {
                    // The clone is renamed to its index on the next line so that later Find calls
                    // by name locate it.
                    transform = NGUITools.AddChild(grid.gameObject, itemMode).transform;
                }
                transform.name = i.ToString();
                transform.gameObject.SetActive(true);
                initItem(transform.gameObject, rankData);
                if(rankData.id == vo.MeVo.instance.Id)
                {
                    ranking = rankData.rank;
                }
            }
            //设置我的排名
            labRanking.text = ranking > 0 ? ranking.ToString() : rankInfo.list.Count + "+";
        }
        //初始化排名条目
        private void initItem(GameObject obj, PPayRankRole prr)
        {
            NGUITools.FindInChild<UILabel>(obj, "ranking").text = string.Format(LanguageManager.GetWord("PayTopList_200"), prr.rank);
            //服务器
            UILabel serverLabel = NGUITools.FindInChild<UILabel>(obj, "server");
            //角色名字
            UILabel nameLabel = NGUITools.FindInChild<UILabel>(obj, "name");
            //角色钻石数量
            UILabel countLabel = NGUITools.FindInChild<UILabel>(obj, "count");
            // An entry with no name is shown as a placeholder text, with the server and diamond
            // labels hidden. Rows with a name turn both labels back on, so reused rows stay
            // correct.
            if (string.IsNullOrEmpty(prr.name))
            {
                NGUITools.SetActive(serverLabel, false);
                nameLabel.text = LanguageManager.GetWord("PayTopList_300");
                NGUITools.SetActive(countLabel, false);
            }
            else
            {
                serverLabel.text = Singleton<Com.Game.Module.Role.RoleMode>.Instance.GetServerName(prr.serverId);
                nameLabel.text = prr.name;
                countLabel.text = prr.payDiam.ToString();
                NGUITools.SetActive(serverLabel, true);
                NGUITools.SetActive(countLabel, true);
            }
            NGUITools.FindInChild<UILabel>(obj, "full").text = string.Format(LanguageManager.GetWord("PayTopList_500"), prr.addMin);
            //排名奖励初始化
            for (int i = 0; i < 3; i++)
            {
                ItemContainer itemContainer = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(obj, "item" + i)).initContainer();
                if (i < prr.reward.Count)
                {
                    itemContainer.setGoods(prr.reward[i].id, 0u, true, 0);
                    itemContainer.SetBind(prr.reward[i].bind);
                    itemContainer.updateGoodsSprite(true);
                    itemContainer.setItemCount(prr.reward[i].count, true, false);
                }
                itemContainer.SetActive(i < prr.reward.Count);
            }

            //额外奖励
            if (prr.addReward.Count > 0)
            {
                ItemContainer addContainer = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(obj, "item3")).initContainer();
                addContainer.setGoods(prr.addReward[0].id, 0u, true, 0);
                addContainer.SetBind(prr.addReward[0].bind);
                addContainer.updateGoodsSprite(true);
                addContainer.setItemCount(prr.addReward[0].count, true, false);
            }
        }


        public override void RegisterUpdateHandler()
        {
            Singleton<InvestPlanMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            // Removes the handler added in RegisterUpdateHandler.
            Singleton<InvestPlanMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            // Other update codes from the mode are ignored.
            if (code == Singleton<InvestPlanMode>.Instance.UPDATE_PAYTOPLIST)
            {
                UpdateView();
            }
        }
        public void OpenView(int index)
        {
            // The index is stored before opening because HandleAfterOpenView reads it.
            this.index = index;
            OpenView();
        }
    }
}
