/*
 * Shows the panel that closes a world boss fight. OpenView stores the server reward message, and
 * HandleAfterOpenView then fills a fixed reward item with its count, the player's total damage and
 * the remaining tries from BossMode. Tapping the mask leaves the copy and closes the view. A
 * MapMode update with code 40000 also closes it.
 */
using com.game.manager;
using com.game.module.test;
using com.game.vo;
using UnityEngine;

namespace Com.Game.Module.Boss
{
    public class BossRewardView : BaseView<BossRewardView>
    {
        /// <summary>
        /// Set by OpenView before the base open runs, because HandleAfterOpenView reads it; a later
        /// OpenView call replaces it.
        /// </summary>
        private Proto.WorldBossRewardMsg_22_5 rewardMsg;
        private UILabel labDamage;
        private UILabel labTime;
        private UILabel labItemName;
        private ItemContainer item;

        public override string url
        {
            get { return "UI/Boss/WorldBossRewardView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        protected override void Init()
        {
            FindInChild<UIWidgetContainer>("mask").onClick = (obj) =>
            {
                // How the copy is left depends on HP at click time: above zero asks the copy to
                // quit, while zero or less returns to town through the fail view's revive.
                if(MeVo.instance.CurHp>0)
                    Singleton<Copy.CopyMode>.Instance.ApplyQuitCopy();
                else
                    Singleton<Copy.CopyFailView>.Instance.ReviveReturnCity();
                CloseView();
            };
            item = NGUITools.AddMissingComponent<ItemContainer>(FindChild("window/body/Award/item")).initContainer();
            labItemName = FindInChild<UILabel>("window/body/Award/itemName");
            labDamage = FindInChild<UILabel>("window/body/Damage/Value");
            labTime = FindInChild<UILabel>("window/body/RemainTime/Value");
        }

        protected override void HandleAfterOpenView()
        {
            // The reward item id is fixed here; only its count comes from the message, as
            // expReward.
            uint id = 900004;
            item.setGoods(id);
            item.setItemCount(rewardMsg.expReward);
            item.updateGoodsSprite();
            labItemName.text = BaseDataMgr.instance.getGoodsVo(id).name;
            labDamage.text = rewardMsg.myTotalDamge.ToString();
            labTime.text = Singleton<BossMode>.Instance.RestTimes.ToString();
        }

        public void OpenView(Proto.WorldBossRewardMsg_22_5 msg)
        {
            rewardMsg = msg;
            // Must come after the assignment above, since opening leads to HandleAfterOpenView,
            // which reads rewardMsg.
            base.OpenView();
        }

        public override void RegisterUpdateHandler()
        {
            base.RegisterUpdateHandler();
            Singleton<com.game.module.map.MapMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            base.CancelUpdateHandler();
            Singleton<com.game.module.map.MapMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            base.DataUpdated(sender, code);
            if (code == 40000)
                CloseView();
        }
    }
}
