/*
 * Shows a ranked pay activity. SetData reads holiday config entry 4 for the date range and
 * description. It then picks the record in InvestPlanMode's pay-rank list whose id equals the
 * config's type_id, and fills the minimum-pay label, a per-second countdown and one grid row per
 * rank entry. SetData runs on each Show, and again whenever InvestPlanMode raises its pay-top-list
 * update code while the view is registered. The data field and the countdown timer link SetData to
 * SetCostViewTimeValue, and OnRemove cancels that timer along with the subscription.
 */
using com.game.data;
using com.game.manager;
using com.game.module.InvestPlan;
using com.game.module.SystemData;
using com.game.module.test;
using com.game.utils;
using PCustomDataType;
using System;
using UnityEngine;

namespace com.game.module.HolidayCelebrations
{
    public class CostView : SimpleView
    {
        private UILabel time;
        private UILabel info;
        private UILabel labcostnum;
        private UILabel labdatetime;
        private UIGrid grid;
        private GameObject item;
        /// <summary>
        /// Rank record found by the last SetData. It is null until a record matches, and the
        /// countdown callback returns early while it is null.
        /// </summary>
        private PPayRankActivity data;

        protected override void Init()
        {
            time = FindInChild<UILabel>("time");
            info = FindInChild<UILabel>("tips");
            grid = FindInChild<UIGrid>("scrollView/grid");
            // Each Reposition at the end of SetData also resets the scroll view's position.
            grid.onReposition = FindInChild<UIScrollView>("scrollView").ResetPosition;
            item = FindChild("scrollView/grid/item");
            // The template row is named "item", so it never matches an index name. Rows are clones
            // of it named "0", "1", and so on, and the template itself stays hidden.
            item.SetActive(false);
            labcostnum = FindInChild<UILabel>("costnum");
            labdatetime = FindInChild<UILabel>("datetime");

        }
        public override void Show()
        {
            base.Show();

            SetData();
        }
        protected override void OnRegiest()
        {
            Singleton<InvestPlanMode>.Instance.dataUpdated += UpdateHandler;
        }
        protected override void OnRemove()
        {
            Singleton<InvestPlanMode>.Instance.dataUpdated -= UpdateHandler;

            vp_Timer.CancelAll("SetCostViewTimeValue");
        }
        private void UpdateHandler(object sender, int code)
        {
            if (code == Singleton<InvestPlanMode>.Instance.UPDATE_PAYTOPLIST)
            {
                SetData();
            }
        }

        // 设置界面
        public void SetData()
        {
            SysHoliday sys_data = BaseDataMgr.instance.GetDataById<SysHoliday>(4);
            // time[0] and time[1] each hold year, month, day, hour, minute and second, for the
            // start and the end of the event.
            uint st_time = TimeUtil.ConvertDateTimeInt(new System.DateTime(sys_data.time[0][0], sys_data.time[0][1], sys_data.time[0][2], sys_data.time[0][3], sys_data.time[0][4], sys_data.time[0][5]));
            uint et_time = TimeUtil.ConvertDateTimeInt(new System.DateTime(sys_data.time[1][0], sys_data.time[1][1], sys_data.time[1][2], sys_data.time[1][3], sys_data.time[1][4], sys_data.time[1][5]));
            time.text = TimeUtil.GetTimemmddHhmm(st_time) + "—" + TimeUtil.GetTimemmddHhmm(et_time);
            info.text = sys_data.desc;

            uint type = BaseDataMgr.instance.GetDataById<SysHoliday>(4).type_id;
            // If no record has this id, data becomes null and the rest of the view keeps whatever
            // it showed before.
            data = Singleton<InvestPlanMode>.Instance.ListPayRank.Find((o) => { return o.id == type; });

			if (data==null)
			{
				return;
			}

            // The label is filled at once, then any earlier countdown is cancelled so that
            // repeated SetData calls do not stack timers. The new timer ticks every second, with
            // the remaining seconds as its repeat count; for example, an endTime 600 seconds ahead
            // gives 600 ticks.
            SetCostViewTimeValue();
            vp_Timer.CancelAll("SetCostViewTimeValue");
            vp_Timer.In(1, new vp_Timer.Callback(SetCostViewTimeValue), (int)data.endTime - ServerTime.Instance.Timestamp, 1);

            // A zero minimum pay leaves the label empty instead of showing an amount of 0.
            if (data.minPay != 0)
            {
                labcostnum.text = string.Format(LanguageManager.GetWord("CostView_200"), data.minPay);
            }
            else
            {
                labcostnum.text = string.Empty;
            }

            // childCount - 1 leaves out the hidden template, so the loop covers every entry plus
            // every clone left over from a longer list. For example, 3 entries and 5 clones visits
            // 0 to 4, and rows 3 and 4 are hidden.
            for (int i = 0; i < data.list.Count || i < grid.transform.childCount - 1; i++)
            {
                GameObject temp = NGUITools.FindChild(grid.gameObject, i.ToString());
                if (temp == null)
                {
                    temp = NGUITools.AddChild(grid.gameObject, item);
                    temp.name = i.ToString();
                }
                if (i >= data.list.Count)
                {
                    temp.SetActive(false);
                    continue;
                }

                PPayRankRole data_i = data.list[i];
                // Only the first reward of each entry is shown.
                ItemContainer itemcontainer = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(temp, "item"));
                itemcontainer = itemcontainer.initContainer();
                itemcontainer.setGoods(data.list[i].reward[0].id, 0, true);
                itemcontainer.setItemCount(data.list[i].reward[0].count, true);
                itemcontainer.SetBind(data.list[i].reward[0].bind);
                itemcontainer.updateGoodsSprite(true);

                UILabel name = NGUITools.FindInChild<UILabel>(temp, "name");
                UILabel desc = NGUITools.FindInChild<UILabel>(temp, "tips/desc");
                UILabel num = NGUITools.FindInChild<UILabel>(temp, "num");
                UISprite diam = NGUITools.FindInChild<UISprite>(temp, "diam");

                num.text = data_i.payDiam.ToString();

                // An entry with no name shows placeholder text, and its paid amount and diamond
                // icon are hidden.
                if (string.IsNullOrEmpty(data_i.name))
                {
                    NGUITools.SetActive(diam, false);
                    NGUITools.SetActive(num, false);
                    name.text = LanguageManager.GetWord("PayTopList_300");
                }
                else
                {
                    NGUITools.SetActive(diam, true);
                    NGUITools.SetActive(num, true);
                    name.text = data_i.name;
                }

                desc.text = string.Format(LanguageManager.GetWord("CostView_100"), data_i.rank);

                temp.SetActive(true);
            }
            grid.Reposition();
        }

        // 设置时间
        private void SetCostViewTimeValue()
        {
            if (data == null)
            {
                return;
            }
            // Remaining seconds are clamped at zero, so a finished event shows the ended text
            // instead of a negative countdown.
            int temp_time = (int)data.endTime - ServerTime.Instance.Timestamp;
            if (temp_time < 0)
            {
                temp_time = 0;
            }
            string time_text = TimeUtil.GetTimeDdHhmmss(temp_time);
            if (temp_time == 0)
            {
                labdatetime.text = LanguageManager.GetWord("CostView_400");
            }
            else
            {
                labdatetime.text = string.Format(LanguageManager.GetWord("CostView_300"), time_text);
            }
        }
    }
}
