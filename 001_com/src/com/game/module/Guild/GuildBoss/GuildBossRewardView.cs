/*
 * Shows the guild boss reward popup built from a reward message. OpenView stores the message and
 * opens the view. Once the view is open, it fills an item slot with the gold reward and sets
 * labels for damage and remaining entries. Tapping the mask closes it.
 */
using com.game.Public.Message;
using com.u3d.bases.display.character;
using Proto;
using com.game.manager;
using com.game.module.test;

namespace Com.Game.Module.Guild.GuildBoss
{
    public class GuildBossRewardView : BaseView<GuildBossRewardView>
    {
        private UILabel labDamage;

        private UILabel labTime;

        private UILabel labItemName;

        private GuildBossRewardMsg_31_31 rewardMsg;

        private ItemContainer item;

        public override string url
        {
            get { return "UI/Guild/GuildBossRewardView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override ViewType viewType
        {
            get { return ViewType.CityView; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        public override void Destroy()
        {
            base.Destroy();

            // Clears the widget references that Init fills in, after the base teardown has run.
            item = null;
            labItemName = null;
            labTime = null;
            labDamage = null;
        }

        protected override void Init()
        {
            FindInChild<Button>("mask").onClick = obj => { CloseView(); };
            // The item slot is created on the Award/item child if it does not already exist, then
            // initialised.
            item = NGUITools.AddMissingComponent<ItemContainer>(FindChild("window/body/Award/item")).initContainer();
            labItemName = FindInChild<UILabel>("window/body/Award/itemName");
            labDamage = FindInChild<UILabel>("window/body/Damage/Value");
            labTime = FindInChild<UILabel>("window/body/RemainTime/Value");
        }

        protected override void HandleAfterOpenView()
        {
            // The slot always shows goods 900002. Its count comes from goldReward and its name
            // label from the goods data for that id.
            uint goodId = 900002;
            item.setGoods(goodId, 0, true);
            item.setItemCount(rewardMsg.goldReward);
            item.updateGoodsSprite();
            labItemName.text = BaseDataMgr.instance.getGoodsVo(goodId).name;
            labDamage.text = rewardMsg.myDamge.ToString();
            // restEnterTimes is written into the RemainTime label.
            labTime.text = rewardMsg.restEnterTimes.ToString();
        }

        public void OpenView(GuildBossRewardMsg_31_31 msg)
        {
            // The message is stored first so that HandleAfterOpenView has it to read.
            rewardMsg = msg;
            base.OpenView();
        }
    }
}
