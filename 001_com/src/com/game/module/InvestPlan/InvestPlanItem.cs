/*
 * Drives one row of the investment plan list. Init binds the row to its GameObject, hides it and
 * looks up its child widgets, so it must run before SePlanInfo. SePlanInfo writes the condition
 * and progress text, picks the button or claimed marker from hasGet, fills the reward slot and
 * shows the row. A click sends the claim request and opens a waiting view tied to the button,
 * which the claim reply closes.
 */
using com.game.module.test;
using com.game.Public.Message;
using UnityEngine;
using com.u3d.bases.display.character;
using Com.Game.Module.Manager;
using Com.Game.Module.Waiting;

namespace com.game.module.InvestPlan
{
    public class InvestPlanItem
    {
        public GameObject guildGameObejct;

        public PlanVo planInfo;

        private UILabel labCondition;
        private UILabel labInfo;
        private Button btnGet;

        private UISprite hasGet;
        private ItemContainer rewardContainer;

        public void Init(GameObject obj)
        {
            this.guildGameObejct = obj;
            // Kept hidden until SePlanInfo has data to show.
            this.guildGameObejct.SetActive(false);
            this.initView();
        }

        private void initView()
        {
            this.btnGet = guildGameObejct.FindInChild<Button>("btn_quxiao");
            this.labCondition = guildGameObejct.FindInChild<UILabel>("condition");
            this.labInfo = guildGameObejct.FindInChild<UILabel>("info");
            this.hasGet = guildGameObejct.FindInChild<UISprite>("hasget");

            var reward = guildGameObejct.FindChild("reward");
            // AddMissingComponent reuses an existing ItemContainer, and the slot is first set to
            // an empty icon with count 0.
            rewardContainer = reward.AddMissingComponent<ItemContainer>();
            rewardContainer.initContainer();
            Singleton<ItemManager>.Instance.InitItem(rewardContainer, Singleton<ItemManager>.Instance.EMPTY_ICON, 0);
        }

        /// <summary>
        /// 把数据塞到Item中
        /// </summary>
        public void SePlanInfo(PlanVo planInfo)
        {
            this.planInfo = planInfo;

            string conditionNumStr = string.Empty;
            // Progress is appended only when the plan has been bought and plan is below need.
            // Example: plan 3, need 10 gives "[FED600](3/10)[-]" in NGUI color markup. Inside this
            // branch plan is always below need, so colorBegin is always "[FED600]".
            if (Singleton<InvestPlanView>.Instance.hasBuy)
            {
                if (planInfo.plan < planInfo.need)
                {
                    string tempNum = "(" + planInfo.plan + "/" + planInfo.need + ")";

                    string colorBegin = (planInfo.plan >= planInfo.need) ? "[09C600]" : "[FED600]";

                    conditionNumStr = colorBegin + tempNum + "[-]";
                }
            }
            this.labCondition.text = planInfo.des_b + conditionNumStr;
            this.labInfo.text = planInfo.des_a;

            // 0 hides both the button and the claimed marker, 1 shows the claim button, and any
            // other value shows only the claimed marker.
            switch (planInfo.hasGet)
            {
                case 0:  //未达成
                    NGUITools.SetActive(hasGet, false);
                    btnGet.SetActive(false);
                    break;
                case 1:  //可领取奖励
                    NGUITools.SetActive(hasGet, false);
                    btnGet.label.text = LanguageManager.GetWord("InvestPlanItem_400");

                    btnGet.SetActive(true);
                    break;
                default:
                    btnGet.SetActive(false);
                    NGUITools.SetActive(hasGet, true);
                    break;
            }
            //物品数量
            rewardContainer.SetActive(true);
            rewardContainer.setTipsActive(true);
            // Shows the reward goods by rewardId, with its count written from planInfo.num.
            rewardContainer.setGoods(planInfo.rewardId, 0u, true, 0);
            rewardContainer.updateGoodsSprite(true);
            rewardContainer.setItemCount(planInfo.num, true, false);

            this.guildGameObejct.SetActive(true);
            // onClick is assigned, not added, so calling SePlanInfo again does not stack handlers.
            this.btnGet.onClick = GetOnClick;
        }

        private void GetOnClick(GameObject go)
        {
            Singleton<InvestPlanNewView>.Instance.isOperation = true;
            // The claim is sent with the stored planId, so SePlanInfo must have run before any
            // click.
            Singleton<InvestPlanControl>.Instance.GetInvestPlanReward(this.planInfo.planId);

            // The waiting view is opened for the button and is closed when the claim reply
            // arrives.
            Singleton<WaitingView>.Instance.DelayOpenView(btnGet);
            Singleton<InvestPlanView>.Instance.getingReward = true;
        }
    }
}
