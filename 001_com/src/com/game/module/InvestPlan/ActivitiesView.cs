/*
 * Shows one pay activity chosen by id: its time span, its description, a progress value, a
 * shortcut button into the shop or payment screen, and one ActivitiesItem row per reward tier.
 * OpenView(id) stores the id and then either opens the view or refills it directly.
 * HandleAfterOpenView finds the activity in InvestPlanMode.ActivitiesData, fills the header by
 * activity type, and reuses or clones grid children for the rows. Rows are kept by tier index, so
 * DataUpdated, subscribed to InvestPlanMode.dataUpdated, can pass a reward update to the matching
 * row's RewardOk.
 */
using com.game.module.test;
using PCustomDataType;
using System;
using System.Collections.Generic;
using UnityEngine;
using Com.Game.Module.Waiting;
using Com.Game.Module.CommonNewItemsAlert;
using com.game.utils;

namespace com.game.module.InvestPlan
{
    public class ActivitiesView : BaseView<ActivitiesView>
    {
        /// <summary>
        /// activityInfo.type is cast to this enum, both for the header switch and when rows are
        /// built.
        /// </summary>
        public enum ActivitiesType
        {
            LeiJiChongZhi = 1, //累计充值
            DanBiChongZhi = 2, //单笔充值
            LeiJiXiaoFei = 3,  //累计消费
            MeiRiLeiJiXiaoFei = 4,  //每日累计消费
            MeiRiLeiJiChongZhi = 5,  //每日累计充值
            LianXuChongZhi = 6, //连续充值
            MeiRiDanBiChongZhi = 7, //每日单笔充值
            DanBiChongZhiChongFu = 8,//单笔充值可重复
            MeiRiDanBiChongZhiChongFu = 9 ,//每日单笔充值可重复
        }

        /// <summary>
        /// Set by OpenView(ushort) before the view fills itself, and compared with RewardId so that
        /// reward updates for other activities are ignored.
        /// </summary>
        ushort activitiesId;
        PPayActivityInfo activityInfo;

        UILabel labDesc;
        UILabel labTime;
        UILabel labValue;
        Button btnGoTo;

        UIGrid grid;
        GameObject itemMode;

        /// <summary>
        /// Keyed by each tier's data.index, not by its grid position.
        /// </summary>
        Dictionary<byte, ActivitiesItem> items;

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
            items = new Dictionary<byte, ActivitiesItem>();

            labDesc = FindInChild<UILabel>("info");
            labTime = FindInChild<UILabel>("time");
            labValue = FindInChild<UILabel>("value");
            btnGoTo = FindInChild<Button>("btn_go");
            grid = FindInChild<UIGrid>("items/grid");
            // Child 0 of the grid is both the first row and the template cloned for extra rows.
            itemMode = FindChild("items/grid/0");

            // Each grid Reposition calls the scroll view's ResetPosition, so a refilled list
            // starts from its reset scroll position.
            grid.onReposition = FindInChild<UIScrollView>("items").ResetPosition;
        }

        protected override void HandleAfterOpenView()
        {
            // The clear is needed because Dictionary.Add throws on a duplicate key when the same
            // tiers are added again on a refill.
            items.Clear();
            // Linear search by id; if no entry matches, activityInfo keeps the entry from the
            // previous fill.
            foreach (PPayActivityInfo tmpInfo in Singleton<InvestPlanMode>.Instance.ActivitiesData)
            {
                if (tmpInfo.id == activitiesId)
                {
                    activityInfo = tmpInfo;
                    break;
                }
            }


            // When both times are 0, word ActivitiesView_1400 takes the place of a date range;
            // otherwise start and end go through TimeUtil.GetTimemmddHhmm and are joined by a
            // dash.
            if (activityInfo.startTime == 0 && activityInfo.endTime == 0)
            {
                labTime.text = LanguageManager.GetWord("ActivitiesView_100") + LanguageManager.GetWord("ActivitiesView_1400");
            }
            else
            {
                labTime.text = LanguageManager.GetWord("ActivitiesView_100") + TimeUtil.GetTimemmddHhmm(activityInfo.startTime) + "—" + TimeUtil.GetTimemmddHhmm(activityInfo.endTime);
            }

            // In the TW_CHECK function mode a description containing the substring VIP is hidden,
            // though its text is still assigned; in every other mode the description is shown.
            if (GameConfig.FuncMode == FUNCTION_MODE.TW_CHECK)
            {
                labDesc.text = activityInfo.desc;
                if (activityInfo.desc.IndexOf("VIP") != -1)
                {
                    labDesc.SetActive(false);
                }
                else
                {
                    labDesc.SetActive(true);
                }
            }
            else
            {
                labDesc.SetActive(true);
                labDesc.text = activityInfo.desc;
            }
            // Each type sets the value label, the button caption and the click target. The two
            // spending types open MallShopView on the SPECIAL store, and every other listed type
            // opens the MallMainView payment page. A type with no case here keeps the header left
            // by the previous activity.
            switch ((ActivitiesType)activityInfo.type)
            {
                case ActivitiesType.DanBiChongZhi:
                case ActivitiesType.MeiRiDanBiChongZhi:
                    // The two single-payment types show no progress value.
                    labValue.text = null;
                    btnGoTo.label.text = LanguageManager.GetWord("ActivitiesView_200");
                    btnGoTo.onClick = delegate(GameObject obj)
                    {
                        Mall.MallMainView.Instance.OpenView(Mall.MallMainView.OpenType.Pay);
                    };
                    break;
                case ActivitiesType.LeiJiChongZhi:
                    labValue.text = LanguageManager.GetWord("ActivitiesView_300") + activityInfo.value;
                    btnGoTo.label.text = LanguageManager.GetWord("ActivitiesView_400");
                    btnGoTo.onClick = delegate(GameObject obj)
                    {
                        Mall.MallMainView.Instance.OpenView(Mall.MallMainView.OpenType.Pay);
                    };
                    break;

                case ActivitiesType.LeiJiXiaoFei:
                    labValue.text = LanguageManager.GetWord("ActivitiesView_500") + activityInfo.value;
                    btnGoTo.label.text = LanguageManager.GetWord("ActivitiesView_600");
                    btnGoTo.onClick = delegate(GameObject obj)
                    {
                        Mall.MallShopView.Instance.OpenView(Mall.MallShopView.OpenType.Item, com.game.consts.StoreShopConst.StoreType.SPECIAL);
                    };
                    break;

                case ActivitiesType.MeiRiLeiJiXiaoFei:
                    labValue.text = LanguageManager.GetWord("ActivitiesView_700") + activityInfo.value;
                    btnGoTo.label.text = LanguageManager.GetWord("ActivitiesView_800");
                    btnGoTo.onClick = delegate(GameObject obj)
                    {
                        Mall.MallShopView.Instance.OpenView(Mall.MallShopView.OpenType.Item, com.game.consts.StoreShopConst.StoreType.SPECIAL);
                    };
                    break;

                case ActivitiesType.MeiRiLeiJiChongZhi:
                    labValue.text = LanguageManager.GetWord("ActivitiesView_900") + activityInfo.value;
                    btnGoTo.label.text = LanguageManager.GetWord("ActivitiesView_1000");
                    btnGoTo.onClick = delegate(GameObject obj)
                    {
                        Mall.MallMainView.Instance.OpenView(Mall.MallMainView.OpenType.Pay);
                    };
                    break;

                case ActivitiesType.LianXuChongZhi:
                    // The value sits between two words, so a value of 3 shows ActivitiesView_1100,
                    // then 3, then ActivitiesView_1200.
                    labValue.text = LanguageManager.GetWord("ActivitiesView_1100") + activityInfo.value + LanguageManager.GetWord("ActivitiesView_1200");
                    btnGoTo.label.text = LanguageManager.GetWord("ActivitiesView_1300");
                    btnGoTo.onClick = delegate(GameObject obj)
                    {
                        Mall.MallMainView.Instance.OpenView(Mall.MallMainView.OpenType.Pay);
                    };
                    break;
                case ActivitiesType.DanBiChongZhiChongFu:
                    labValue.text = string.Empty;
                    btnGoTo.label.text = LanguageManager.GetWord("ActivitiesView_1500");
                    btnGoTo.onClick = delegate(GameObject obj)
                    {
                        Mall.MallMainView.Instance.OpenView(Mall.MallMainView.OpenType.Pay);
                    };
                    
                    break;
                case ActivitiesType.MeiRiDanBiChongZhiChongFu:
                    labValue.text = string.Empty;
                    btnGoTo.label.text = LanguageManager.GetWord("ActivitiesView_1600");
                    btnGoTo.onClick = delegate(GameObject obj)
                    {
                        Mall.MallMainView.Instance.OpenView(Mall.MallMainView.OpenType.Pay);
                    };
                   break;
            }


            // Loops over the larger of the tier count and the child count. With 3 tiers and 5
            // children, slots 0 to 2 are filled and slots 3 and 4 are hidden; with 6 tiers and 4
            // children, slots 4 and 5 are cloned.
            int num = Mathf.Max(activityInfo.data.Count, grid.transform.childCount);
            for (int i = 0; i < num; i++)
            {
                if (i >= activityInfo.data.Count)
                {
                    // Extra children are hidden rather than destroyed, so a later activity with
                    // more tiers can reuse them.
                    grid.transform.Find(i.ToString()).gameObject.SetActive(false);
                    continue;
                }
                Transform item = grid.transform.Find(i.ToString());
                if (item == null)
                    item = NGUITools.AddChild(grid.gameObject, itemMode).transform;

                // Renaming the child to its slot number lets Find(i.ToString()) locate the clone
                // on the next fill.
                item.name = i.ToString();
                item.gameObject.SetActive(true);

                // A new ActivitiesItem is built on every fill, binding the widgets of the reused
                // child again.
                items.Add(activityInfo.data[i].index, new ActivitiesItem(item.gameObject, activityInfo.data[i],
                    (ActivitiesType)activityInfo.type, activityInfo.id));
            }

            // Lays out the active rows and, through onReposition, resets the scroll view.
            grid.Reposition();
        }

        /// <summary>
        /// Paired with CancelUpdateHandler, so the view reacts to InvestPlanMode updates only while
        /// it is subscribed.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<InvestPlanMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<InvestPlanMode>.Instance.dataUpdated -= DataUpdated;
        }

        /// <summary>
        /// Acts only on UPDATE_ACTIVITIES_REWARD, only for the activity on display, and only for a
        /// tier index present in items; other codes and indexes are ignored.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            if (code == Singleton<InvestPlanMode>.Instance.UPDATE_ACTIVITIES_REWARD
                && activitiesId == Singleton<InvestPlanMode>.Instance.RewardId && items.ContainsKey(Singleton<InvestPlanMode>.Instance.RewardIndex))
            {
                items[Singleton<InvestPlanMode>.Instance.RewardIndex].RewardOk();
            }
        }

        /// <summary>
        /// When the view is already open, HandleAfterOpenView is called directly, so switching to
        /// another activity id refills the same view.
        /// </summary>
        public void OpenView(ushort id)
        {
            activitiesId = id;
            if (!IsOpened)
                OpenView();
            else
                HandleAfterOpenView();
        }
    }
}
