using System.Text;
using com.game.module.test;
using PCustomDataType;

namespace Com.Game.Module.Copy
{
    /// <summary>
    /// A sweep's result inside the copy window (its object is the parent's child "FastFightView"):
    /// the goods each run gave (CopyPointMode's sweep awards, 8_15).
    /// </summary>
    public class FastFightView : BaseView<FastFightView>
    {
        /// <summary>The goods the sweep is run for, 0 for none.</summary>
        public static uint lockItemId;

        /// <summary>The guild beast prayers before the sweep, to tell what it added.</summary>
        public short oldPrayCount;

        private UILabel labAwards;

        public override void RegisterUpdateHandler()
        {
            Singleton<CopyPointMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<CopyPointMode>.Instance.dataUpdated -= DataUpdated;
        }

        protected override void HandleAfterOpenView()
        {
            ShowAwards();
        }

        public override void DataUpdated(object sender, int code)
        {
            if (code == Singleton<CopyPointMode>.Instance.UPDATE_FAST_FIGHT_AWARDS)
            {
                ShowAwards();
            }
        }

        private void ShowAwards()
        {
            if (labAwards == null)
            {
                labAwards = FindInChild<UILabel>("awards");
            }
            StringBuilder text = new StringBuilder();
            foreach (PDungeonReward reward in Singleton<CopyPointMode>.Instance.FastFightAwards)
            {
                foreach (PGoodsSimple goods in reward.goods)
                {
                    text.Append(goods.id).Append(" x").Append(goods.count).Append('\n');
                }
            }
            labAwards.text = text.ToString();
        }
    }
}
