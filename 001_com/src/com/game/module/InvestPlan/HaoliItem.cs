/*
 * Drives one gift pack row of the HaoliView list from a PSuperGiftData entry. The constructor
 * binds the labels, the buy button and four reward slots once. SetData can then be called again to
 * refill the row, reading the shared HaoliView activityInfo and activityNames. Depending on the
 * activity's buy type and the pack's state, the button either starts a payment through PayView or
 * sends a GetHaoliReward request and shows a waiting overlay. RewardOk queues the pack's rewards
 * in the new-items alert.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Com.Game.Module;
using PCustomDataType;
using com.game.Public.Message;
using Com.Game.Module.CommonNewItemsAlert;
using Com.Game.Module.Waiting;
using com.game.module.test;

namespace com.game.module.InvestPlan
{
    public class HaoliItem
    {
        public GameObject item;

        /// <summary>
        /// Holds the last entry passed to SetData; GetOnClick, GoToPay and RewardOk all read it, so
        /// SetData must run before any of them.
        /// </summary>
        public PSuperGiftData giftData;

        UILabel sellout;
        Button btnGet;
        UILabel labPrice;
        UILabel labNumTip;
        UILabel labName;


        private List<ItemContainer> rewardItems;

        private String productName;

        public HaoliItem(GameObject obj)
        {
            item = obj;
            sellout = item.FindInChild<UILabel>("sellout");
            labPrice = item.FindInChild<UILabel>("value");
            labNumTip = item.FindInChild<UILabel>("numtip");
            labName = item.FindInChild<UILabel>("name");
            btnGet = item.FindInChild<Button>("btn_get");

            // The slots are found once here, so SetData can refill the same four slots without
            // looking them up again.
            rewardItems = new List<ItemContainer>();

            for (int i = 0; i < 4; i++)
            {
                ItemContainer tmpItem = item.FindChild("item" + i).AddMissingComponent<ItemContainer>().initContainer();
                rewardItems.Add(tmpItem);
            }

            btnGet.onClick = GetOnClick;
        }

        public void SetData(PSuperGiftData data)
        {
            item.SetActive(true);
            giftData = data;
            // Activities of type BUY_TYPE_DIAMAND add word HaoliItem_100 after the price, and
            // every other buy type adds HaoliItem_200.
            if (Singleton<HaoliView>.Instance.activityInfo.type == InvestPlanMode.BUY_TYPE_DIAMAND)
            {
                labPrice.text = data.value + LanguageManager.GetWord("HaoliItem_100");
            }
            else
            {
                labPrice.text = data.value + LanguageManager.GetWord("HaoliItem_200");
            }

            // data.index is 1-based, so index 2 reads activityNames[1]; when there are fewer names
            // than the index, word HaoliItem_300 is used instead.
            if (Singleton<HaoliView>.Instance.activityNames.Length >= data.index)
            {
                productName = Singleton<HaoliView>.Instance.activityNames[data.index - 1];
            }
            else
            {
                productName = LanguageManager.GetWord("HaoliItem_300");
            }
            labName.text = productName;

            // Clamped at 0 so that an over-bought pack never shows a negative count: limit 5 and
            // count 7 give 0.
            int leftCnt = Math.Max(0, data.limit - data.count);
            // The arguments are data.vip, the packs left and the limit, so vip 3, limit 5 and
            // count 2 give 3, 3 and 5.
            labNumTip.text = string.Format(LanguageManager.GetWord("HaoliItem_400"), data.vip, leftCnt, data.limit);


            // Sold out once count reaches limit, unless a bought pack still waits to be claimed.
            // When count equals limit the buy button is hidden and the sold-out label is shown.
            if (data.count >= data.limit && data.state == InvestPlanMode.STATE_CAN_BUY)
            {
                sellout.SetActive(true);
                btnGet.SetActive(false);
            }
            else
            {
                sellout.SetActive(false);
                btnGet.SetActive(true);
                // The caption is word HaoliItem_500 while the pack is in STATE_CAN_BUY, and
                // HaoliItem_600 in any other state.
                if (data.state == InvestPlanMode.STATE_CAN_BUY)
                {
                    btnGet.label.text = LanguageManager.GetWord("HaoliItem_500");
                }
                else
                {
                    btnGet.label.text = LanguageManager.GetWord("HaoliItem_600");
                }
            }

            // Slots past the reward count are hidden, and any reward past the fourth is not shown.
            for (int i = 0; i < rewardItems.Count; i++)
            {
                if (data.reward.Count > i)
                {
                    rewardItems[i].SetActive(true);
                    rewardItems[i].setGoods(data.reward[i].id, 0, true, 0);
                    rewardItems[i].setItemCount(data.reward[i].count);
                    rewardItems[i].SetBind(data.reward[i].bind);
                    rewardItems[i].updateGoodsSprite();
                }
                else
                {
                    rewardItems[i].SetActive(false);
                }
            }
        }

        private void GetOnClick(GameObject go)
        {
            // Only a pack in STATE_CAN_BUY under a BUY_TYPE_PAY activity goes to payment; every
            // other combination sends a reward request to the server.
            if (giftData.state == InvestPlanMode.STATE_CAN_BUY)
            {
                if (Singleton<HaoliView>.Instance.activityInfo.type == InvestPlanMode.BUY_TYPE_PAY)
                {
                    // Repeats the sold-out check from SetData and shows error HaoliItem_700
                    // instead of starting a payment.
                    if (giftData.count >= giftData.limit)
                    {
                        MessageManager.ShowError(LanguageManager.GetWord("HaoliItem_700"));
                        return;
                    }
                    GoToPay();

                }
                else
                {
                    InvestPlanControl.Instance.GetHaoliReward(Singleton<HaoliView>.Instance.activityInfo.id, giftData.index);
                    // Opens WaitingView with a delay, passing btnGet, while the request is
                    // pending.
                    Singleton<WaitingView>.Instance.DelayOpenView(btnGet);
                }
            }
            else
            {
                InvestPlanControl.Instance.GetHaoliReward(Singleton<HaoliView>.Instance.activityInfo.id, giftData.index);
                Singleton<WaitingView>.Instance.DelayOpenView(btnGet);
            }

        }

        private void GoToPay()        {
            // The pack value is cast to int and passed as both amount arguments, together with the
            // productName chosen in the last SetData.
            Mall.PayView.Instance.GoToPay((int)giftData.value,(int)giftData.value, "1", productName, false);
        }

        public void RewardOk()
        {
            // Each reward of the last pack given to SetData is queued into the shared new-items
            // alert.
            for (int i = 0; i < giftData.reward.Count; i++)
            {
                Singleton<CommonNewItemsAlertView>.Instance.addOneGoods(giftData.reward[i].id,
                    giftData.reward[i].count, giftData.reward[i].bind, 0);
                Singleton<CommonNewItemsAlertView>.Instance.addComplete(3);
            }
        }

        public void BuyOk()
        {
 
        }
    }
}
