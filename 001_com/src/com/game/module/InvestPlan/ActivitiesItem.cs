/*
 * Builds one reward row of a top-up or spending activity list from a PPayData entry. The
 * constructor binds the row's child widgets and sets, from data.state and the activity type,
 * whether the claim button, the hasget marker or the email note shows. It fills the condition and
 * value labels and up to four reward slots. Clicking the claim button sends a reward request for
 * this entry. ActivitiesView later calls RewardOk on the matching row when the reward update
 * arrives.
 */
using System;
using System.Linq;
using UnityEngine;
using Com.Game.Module;
using PCustomDataType;
using com.game.module.test;
using com.game.utils;

namespace com.game.module.InvestPlan
{
    public class ActivitiesItem
    {
        private GameObject item;
        private GameObject hasget;
        private UILabel email;
        private PPayData data;
        private Button btnGet;
        private UILabel labCondition;
        private UILabel labValue;

        /// <summary>
        /// Kept so RewardOk can handle the two repeatable types differently from the rest.
        /// </summary>
        private ActivitiesView.ActivitiesType activitiesType;

        /// <summary>
        /// obj must contain children named hasget, email, btn_get, condition, value and item0 to
        /// item3; id is the activity id sent with the claim request.
        /// </summary>
        public ActivitiesItem(GameObject obj, PPayData data, ActivitiesView.ActivitiesType activitiesType, uint id)
        {
            this.data = data;
            this.activitiesType = activitiesType;

            item = obj;
            hasget = item.FindChild("hasget");
            // State 2 shows the hasget marker and state 1 shows the claim button; any other state
            // shows neither, though state 0 may still show the email note below.
            hasget.SetActive(data.state == 2);
            email = item.FindInChild<UILabel>("email");
            email.SetActive(false);
            btnGet = item.FindInChild<Button>("btn_get");
            btnGet.SetActive(data.state == 1);

            // The closure captures id and data.index, so each row asks only for its own entry; the
            // row's look changes later in RewardOk, not on click.
            btnGet.onClick = delegate(GameObject obj1)
            {
                InvestPlanControl.Instance.GetActivitiesReward(id, data.index);
            };

            labCondition = item.FindInChild<UILabel>("condition");
            labValue = item.FindInChild<UILabel>("value");

            // Each case picks its own language keys, and labValue is data.value followed by a
            // suffix word, so a value of 100 shows 100 then that word. A type with no case here
            // leaves the labels as they were.
            switch (activitiesType)
            {
                case ActivitiesView.ActivitiesType.DanBiChongZhi:
                    labCondition.text = LanguageManager.GetWord("ActivitiesItem_100");
                    labValue.text = data.value+LanguageManager.GetWord("ActivitiesItem_200");
                    email.text = LanguageManager.GetWord("ActivitiesItem_1500");
                    // Of the non-repeatable types, only these two single-payment types show the
                    // email note, and only while state is 0.
                    email.SetActive(data.state == 0);
                    break;
                case ActivitiesView.ActivitiesType.MeiRiDanBiChongZhi:
                    labCondition.text = LanguageManager.GetWord("ActivitiesItem_100");
                    labValue.text = data.value+LanguageManager.GetWord("ActivitiesItem_200");
                    email.text = LanguageManager.GetWord("ActivitiesItem_300");
                    email.SetActive(data.state == 0);
                    break;
                case ActivitiesView.ActivitiesType.LeiJiChongZhi:
                    labCondition.text = LanguageManager.GetWord("ActivitiesItem_400");
                    labValue.text = data.value+LanguageManager.GetWord("ActivitiesItem_500");
                    break;
                case ActivitiesView.ActivitiesType.LeiJiXiaoFei:
                    labCondition.text = LanguageManager.GetWord("ActivitiesItem_600");
                    labValue.text = data.value+LanguageManager.GetWord("ActivitiesItem_700");
                    break;
                case ActivitiesView.ActivitiesType.MeiRiLeiJiXiaoFei:
                    labCondition.text = LanguageManager.GetWord("ActivitiesItem_800");
                    labValue.text = data.value + LanguageManager.GetWord("ActivitiesItem_900");
                    break;
                case ActivitiesView.ActivitiesType.MeiRiLeiJiChongZhi:
                    labCondition.text = LanguageManager.GetWord("ActivitiesItem_1000");
                    labValue.text = data.value + LanguageManager.GetWord("ActivitiesItem_1100");
                    break;
                case ActivitiesView.ActivitiesType.LianXuChongZhi:
                    labCondition.text = LanguageManager.GetWord("ActivitiesItem_1200");
                    labValue.text = data.value + LanguageManager.GetWord("ActivitiesItem_1300");
                    break;
                case ActivitiesView.ActivitiesType.DanBiChongZhiChongFu:
                    labCondition.text = LanguageManager.GetWord("ActivitiesItem_1600");
                    // Repeatable types format the amount with StringUtils.ShowMoney instead of
                    // appending a suffix, casting data.value to int first.
                    labValue.text = StringUtils.ShowMoney((int)data.value);

                    // The first format argument is word ActivitiesItem_1800 when limitTimes is 0;
                    // otherwise it is limitTimes plus a suffix word, so limitTimes 3 gives 3
                    // followed by ActivitiesItem_1900. The second argument is data.times.
                    email.text = string.Format(LanguageManager.GetWord("ActivitiesItem_1700"), data.limitTimes == 0 ? LanguageManager.GetWord("ActivitiesItem_1800") : data.limitTimes + LanguageManager.GetWord("ActivitiesItem_1900"), data.times);
                    email.SetActive(true);
                    // Repeatable rows never show the hasget marker, overriding the state check
                    // made in the constructor's first lines.
                    hasget.SetActive(false);
                   
                    break;

                case ActivitiesView.ActivitiesType.MeiRiDanBiChongZhiChongFu:
                    labCondition.text = LanguageManager.GetWord("ActivitiesItem_2000");
                    labValue.text = StringUtils.ShowMoney((int)data.value);

                    email.text = string.Format(LanguageManager.GetWord("ActivitiesItem_2100"), data.limitTimes == 0 ? LanguageManager.GetWord("ActivitiesItem_2200") : data.limitTimes + LanguageManager.GetWord("ActivitiesItem_2300"), data.times);
                    email.SetActive(true);
                    hasget.SetActive(false);
                    break;
            }
            

            // The row has exactly four reward slots: with 2 rewards, item0 and item1 are filled
            // and item2 and item3 are hidden, and any reward past the fourth is not shown.
            for (int i = 0; i < 4; i++)
            {
                ItemContainer tmpItem = item.FindChild("item" + i).AddMissingComponent<ItemContainer>().initContainer();
                if (i < data.reward.Count)
                {
                    tmpItem.setGoods(data.reward[i].id, 0, true, 0);
                    tmpItem.SetBind(data.reward[i].bind);
                    tmpItem.updateGoodsSprite();

                    tmpItem.setItemCount(data.reward[i].count);
                }
                tmpItem.SetActive(i < data.reward.Count);
            }

        }

        /// <summary>
        /// Called by ActivitiesView.DataUpdated when the reward update for this row's index
        /// arrives.
        /// </summary>
        public void RewardOk()
        {
            // For repeatable types this only hides the claim button and the marker, and it shows
            // no item popup.
            if (activitiesType == ActivitiesView.ActivitiesType.DanBiChongZhiChongFu || activitiesType == ActivitiesView.ActivitiesType.MeiRiDanBiChongZhiChongFu)
            {
                btnGet.SetActive(false);
                hasget.SetActive(false);
                return;
            }
            hasget.SetActive(true);
            btnGet.SetActive(false);
            // Each reward is queued into the shared new-items alert, and addComplete is called
            // once after all of them are queued.
            for (int i = 0; i < data.reward.Count; i++)
            {
                Singleton<Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.addOneGoods(data.reward[i].id, 
                    data.reward[i].count, data.reward[i].bind, 0);
            }
            Singleton<Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.addComplete(3);
        }
    }
}
