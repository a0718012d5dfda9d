/*
 * Shows the player's damage and reward percentages during a random-boss battle, keeping both
 * labels hidden until data arrives. The view subscribes to BossRandomMode's parameterized update
 * event. When an update with code 6 arrives, it treats the parameter as a damage message, fills
 * both labels and shows them.
 */
namespace com.game.module.SummonBoss
{
    using com.game.module.test;
    using Com.Game.Module.SummonBoss;
    using Proto;

    public class BossRandomBattleView : BaseView<BossRandomBattleView>
    {
        private UILabel lab_myHUrt;
        private UILabel lab_rewardRate;

        protected override void Init()
        {
            this.lab_myHUrt = base.FindInChild<UILabel>("lab_myHUrt");
            this.lab_rewardRate = base.FindInChild<UILabel>("lab_rewardRate");
            NGUITools.SetActive(this.lab_rewardRate, false);
            NGUITools.SetActive(this.lab_myHUrt, false);
        }

        /// <summary>
        /// The labels are hidden again on every open, so an earlier fight's values stay hidden
        /// until a new update arrives.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            NGUITools.SetActive(this.lab_rewardRate, false);
            NGUITools.SetActive(this.lab_myHUrt, false);
        }

        private void OnDataUpdatedWithParam(object sender, int code, object param)
        {
            // Code 6 is the code BossRandomControl raises for damage messages; this handler
            // ignores every other code.
            if (code == 6)
            {
                SummonBossDamageInfoMsg_47_7 tmsg = param as SummonBossDamageInfoMsg_47_7;
                // Both rates are divided by 100, so a damageRate of 1234 is shown as 12.34%.
                this.lab_myHUrt.text = LanguageManager.GetWord("BossRandomBattleView_100") + tmsg.damageRate / 100f + "%"; //伤害比：
                this.lab_rewardRate.text = LanguageManager.GetWord("BossRandomBattleView_200") + tmsg.awardRate / 100f + "%"; //奖励比：
                NGUITools.SetActive(this.lab_myHUrt, true);
                NGUITools.SetActive(this.lab_rewardRate, true);
            }
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<BossRandomMode>.Instance.dataUpdatedWithParam += new DataUpateHandlerWithParam(this.OnDataUpdatedWithParam);
        }

        public override void CancelUpdateHandler()
        {
            // Removing a newly built delegate works because delegates for the same method on the
            // same instance compare equal.
            Singleton<BossRandomMode>.Instance.dataUpdatedWithParam -= new DataUpateHandlerWithParam(this.OnDataUpdatedWithParam);
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }
    }
}
