/*
 * Shows the reward window for a summon-boss round. OpenView must be called with the round message,
 * because it stores the message before the base view opens. HandleAfterOpenView reads that message
 * once the view is up. It activates slots Award0 to AwardN-1, one per reward, fills each with the
 * item's icon, count, bind flag and name, and writes the player's damage. Clicking the mask closes
 * the window. Destroy drops the cached label references.
 */
namespace Com.Game.Module.SummonBoss
{
    using com.game.manager;
    using com.game.module.test;
    using Com.Game.Module.Manager;
    using Proto;
    using System;
    using System.Runtime.CompilerServices;
    using UnityEngine;

    public class SummonBossRewardView : BaseView<SummonBossRewardView>
    {
        private SummonBossRoundRewardMsg_47_3 rewardMsg;
        private UILabel labDamage;
        private UILabel labItemName;

        public override void Destroy()
        {
            base.Destroy();
            this.labItemName = null;
            this.labDamage = null;
        }

        protected override void Init()
        {
            // The mask covers the background, so a click anywhere outside the window closes it.
            base.FindInChild<Button>("mask").onClick = obj => this.CloseView();
            this.labDamage = base.FindInChild<UILabel>("window/body/Damage/Value");
        }

        protected override void HandleAfterOpenView()
        {
            if (this.rewardMsg.reward.Count > 0)
            {
                for (int i = 0; i < this.rewardMsg.reward.Count; i++)
                {
                    base.FindChild("window/body/Award" + i).SetActive(true);
                    // With one or two rewards, every active slot is moved 65 units to the right.
                    // For example, two rewards shift both Award0 and Award1.
                    if (this.rewardMsg.reward.Count <= 2)
                    {
                        Vector3 localPosition = base.FindChild("window/body/Award" + i).transform.localPosition;
                        localPosition.x += 65f;
                        base.FindChild("window/body/Award" + i).transform.localPosition = localPosition;
                    }
                    // AddMissingComponent reuses an existing ItemContainer on the slot, so
                    // reopening does not stack components.
                    ItemContainer container = NGUITools.AddMissingComponent<ItemContainer>(base.FindChild("window/body/Award" + i + "/item")).initContainer();
                    // Resets the slot to the empty icon before the real goods, count and bind
                    // state are applied.
                    Singleton<ItemManager>.Instance.InitItem(container, Singleton<ItemManager>.Instance.EMPTY_ICON, 0);
                    container.setGoods(this.rewardMsg.reward[i].id, 0, true, 0);
                    container.setItemCount(this.rewardMsg.reward[i].count, true, false);
                    container.SetBind(this.rewardMsg.reward[i].bind);
                    container.updateGoodsSprite(true);
                    this.FindInChild<UILabel>("window/body/Award" + i + "/itemName").text = BaseDataMgr.instance.getGoodsVo(this.rewardMsg.reward[i].id).name;
                }
            }
            // Damage is shown even when the reward list is empty.
            this.labDamage.text = this.rewardMsg.myDamge.ToString();
        }

        public void OpenView(SummonBossRoundRewardMsg_47_3 msg)
        {
            this.rewardMsg = msg;
            base.OpenView();
        }

        public override string url
        {
            get
            {
                return "UI/SummonBoss/SummonBossRewardView.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        public override ViewType viewType
        {
            get
            {
                return ViewType.CityView;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }
    }
}
