/*
 * Shows a holiday top-up reward. SetData reads holiday config entry 2 for the date range and
 * description. It then finds the InvestPlanMode activity whose id is the config's type_id and
 * whose start and end enclose the current server time, and sets the claim button and reward grid
 * from that activity's first tier. The claim button sends the activity id and tier index to
 * InvestPlanControl. The activity update code reruns SetData, while the reward update code
 * refreshes the button and lists the tier's rewards in the new-items alert. activityInfo is shared
 * by SetData, the button and the handler.
 */
using com.game.data;
using com.game.Public.Message;
using com.game.manager;
using com.game.module.InvestPlan;
using com.game.module.SystemData;
using com.game.module.test;
using com.game.utils;
using PCustomDataType;
using UnityEngine;
using Com.Game.Module.CommonNewItemsAlert;
using com.game.module.Mall;

namespace com.game.module.HolidayCelebrations
{
    public class HPayView : SimpleView
    {
        private UILabel time;
        private UILabel info;
        private PPayActivityInfo activityInfo;
        private UIGrid grid;
        private GameObject item;
        private Button btn_pay;
        private Button btn_get;

        protected override void Init()
        {
            time = FindInChild<UILabel>("time");
            info = FindInChild<UILabel>("tips");
            grid = FindInChild<UIGrid>("itemsgrid");
            item = FindChild("itemsgrid/0");
            item.SetActive(false);

            btn_pay = FindInChild<Button>("btn_pay");
            btn_pay.onClick = (o) =>
                {
                    Singleton<MallMainView>.Instance.OpenView(MallMainView.OpenType.Pay);
                };
            btn_get = FindInChild<Button>("btn_get");
            btn_get.onClick = (obj1) =>
                {
                    if (activityInfo!=null)
                    {
                        // Only the first tier, data[0], is ever claimed.
                        Singleton<InvestPlanControl>.Instance.GetActivitiesReward( activityInfo.id ,activityInfo.data[0].index);
                    }
                };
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
        }
        private void UpdateHandler(object sender, int code)
        {
            if (code == Singleton<InvestPlanMode>.Instance.UPDATE_ACTIVITY)
            {
                SetData();
            }

            else if (code == Singleton<InvestPlanMode>.Instance.UPDATE_ACTIVITIES_REWARD && activityInfo != null)
            {
                // Uses the activityInfo kept by the last SetData rather than searching again. It
                // repeats SetData's button rules, then queues each reward of the first tier in the
                // alert.
                if (activityInfo.data[0].state==2)
                {
                    btn_get.label.text = LanguageManager.GetWord("HPayView_200");
                }
                else
                {
                    btn_get.label.text = LanguageManager.GetWord("HPayView_100");
                }
                btn_get.isEnabled = activityInfo.data[0].state == 1;
                for (int i = 0; i < activityInfo.data[0].reward.Count; i++)
                {
                    Singleton<CommonNewItemsAlertView>.Instance.addOneGoods(activityInfo.data[0].reward[i].id, activityInfo.data[0].reward[i].count, activityInfo.data[0].reward[i].bind, 0);
                }
                Singleton<CommonNewItemsAlertView>.Instance.addComplete(3);
            }
        }

        // 设置界面
        public void SetData()
        {

            SysHoliday sys_data = BaseDataMgr.instance.GetDataById<SysHoliday>(2);
            uint st_time = TimeUtil.ConvertDateTimeInt(new System.DateTime(sys_data.time[0][0], sys_data.time[0][1], sys_data.time[0][2], sys_data.time[0][3], sys_data.time[0][4], sys_data.time[0][5]));
            uint et_time = TimeUtil.ConvertDateTimeInt(new System.DateTime(sys_data.time[1][0], sys_data.time[1][1], sys_data.time[1][2], sys_data.time[1][3], sys_data.time[1][4], sys_data.time[1][5]));
            time.text = TimeUtil.GetTimemmddHhmm(st_time) + "—" + TimeUtil.GetTimemmddHhmm(et_time);
            info.text = sys_data.desc;

            // The window check uses strict comparisons, so an activity does not match at exactly
            // its start or end second. With no match, activityInfo becomes null, and the claim
            // button stops sending requests.
            activityInfo = Singleton<InvestPlanMode>.Instance.ActivitiesData.Find((o) => { return o.id == BaseDataMgr.instance.GetDataById<SysHoliday>(2).type_id
                &&(long)o.startTime < ServerTime.Instance.Timestamp
                && (long)o.endTime > ServerTime.Instance.Timestamp; });

			if (activityInfo==null)
			{
				return;
			}

            // Only state 1 enables the button. State 2 shows the alternate label with the button
            // disabled, and any other state shows the default label, also disabled.
            if (activityInfo.data[0].state == 2)
            {
                btn_get.label.text = LanguageManager.GetWord("HPayView_200");
            }
            else
            {
                btn_get.label.text = LanguageManager.GetWord("HPayView_100");
            }
            btn_get.isEnabled = activityInfo.data[0].state == 1;


            // The template is named "0", so it is reused as the first slot. The loop also runs
            // over all existing children, so slots beyond the current reward count are hidden; for
            // example, 2 rewards and 4 children hides slots 2 and 3.
            for (int i = 0; i < activityInfo.data[0].reward.Count||i<grid.transform.childCount; i++)
            {
                GameObject obj = NGUITools.FindChild(grid.gameObject, i.ToString());
                if (obj == null)
                {
                    obj = NGUITools.AddChild(grid.gameObject, item);
                    obj.name = i.ToString();
                }
                if (i >= activityInfo.data[0].reward.Count)
                {
                    obj.SetActive(false);
                    continue;
                }
                PGoodsSimple simple=activityInfo.data[0].reward[i];
                ItemContainer container = NGUITools.AddMissingComponent<ItemContainer>(obj);
                container=container.initContainer();
                container.setGoods(simple.id, 0, true);
                container.setItemCount(simple.count, true);
                container.SetBind(simple.bind);
                container.updateGoodsSprite(true);
                obj.SetActive(true);
            }
            grid.Reposition();
        }
    }
}
