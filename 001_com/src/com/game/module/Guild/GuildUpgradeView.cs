/*
 * Shows the guild upgrade popup: the guild's current level, the gold and guild fund that level's
 * config row requires, and an upgrade button. UpdateInfo reads the player's guild from GuildMode
 * and the SysGuildLevelVo row keyed by that level, fills the labels, and enables the button only
 * when every requirement is met. It runs when the view opens and again whenever GuildMode raises
 * dataUpdated with UPDATE_GUILD_INFO. Clicking upgrade shows the waiting view and sends the
 * level-up request through GuildMode.
 */
using com.game.module.test;
using UnityEngine;
using Com.Game.Module.Waiting;
using Proto;
using com.game.vo;
using com.game.Public.Message;
using com.game.manager;
using com.game.data;
using com.game.sound;

namespace Com.Game.Module.Guild
{
    public class GuildUpgradeView : BaseView<GuildUpgradeView>
    {
        private UILabel labLevel;
        private UILabel labGold;
        private UILabel labFund;
        private Button btnUpgrade;

        private Button btnClose;

        public GuildUpgradeView()
        {
        }

        public override string url
        {
            get { return "UI/Guild/GuildUpgrade.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.TopUILabyer; }
        }

	    public override ShowTweenType isShowTween
	    {
		    get { return ShowTweenType.SCALE; }
	    }

        public override bool isDestroy
        {
            get { return true; }
        }

        protected override void Init()
        {
            labLevel = FindInChild<UILabel>("tanchuang1/level/value");
            labGold = FindInChild<UILabel>("tanchuang1/gold/value");
            labFund = FindInChild<UILabel>("tanchuang1/fund/value");
            btnUpgrade = FindInChild<Button>("tanchuang1/btn_queding");

            btnClose = FindInChild<Button>("tanchuang1/btn_close");
			btnClose.onClick = (go) =>
            {
				CloseView();
            };

            this.btnUpgrade.onClick = UpgradeOnClick;
        }

        protected override void HandleAfterOpenView()
        {
            UpdateInfo();
        }

        public override void RegisterUpdateHandler()
        {
            // Paired with CancelUpdateHandler; both use the same method group, so the -= in
            // CancelUpdateHandler removes exactly this subscription.
            Singleton<GuildMode>.Instance.dataUpdated += UpdateLevelUpHandle;
        }

		public override void CancelUpdateHandler()
        {
            Singleton<GuildMode>.Instance.dataUpdated -= UpdateLevelUpHandle;
        }

        // 更新升级条件
        private void UpdateLevelUpHandle(object sender, int type)
        {
            if (Singleton<GuildMode>.Instance.UPDATE_GUILD_INFO == type)
            {
                UpdateInfo();
            }
        }

        private void UpdateInfo()
        {
            var curGuild = Singleton<GuildMode>.Instance.GetGuildItem(MeVo.instance.guildId);
            // If the player's guild is not found, the method returns early, so labels and button
            // keep whatever state they had.
            if (curGuild == null)
            {
                return;
            }

            labLevel.text = curGuild.info.lvl + "";

            // The cost row is chosen by the guild's current level, e.g. a level 3 guild reads the
            // row with id 3 for both need_gold and need_fund.
            var neededGold = BaseDataMgr.instance.GetDataById<SysGuildLevelVo>((uint)curGuild.info.lvl);
            labGold.text = neededGold.need_gold + "";
            // Fund is shown as owned/required, e.g. "300/500".
            labFund.text = string.Format("{0}/{1}", curGuild.other.fund, neededGold.need_fund);

            // The button needs all three conditions: the player is president, has enough gold and
            // the guild has enough fund; e.g. gold 900 against need_gold 1000 disables it.
            if (Singleton<GuildMode>.Instance.CheckPresident() == true && MeVo.instance.gold >= (ulong)neededGold.need_gold && curGuild.other.fund >= neededGold.need_fund)
            {
                btnUpgrade.isEnabled = true;
            }
            else
            {
                btnUpgrade.isEnabled = false;
            }
            // The colours ignore the president check, so a non-president with enough resources
            // sees white labels but a disabled button.
            labGold.color = (MeVo.instance.gold < (ulong)neededGold.need_gold) ? Color.red : Color.white;
            labFund.color = (curGuild.other.fund < neededGold.need_fund) ? Color.red : Color.white;
        }

        void UpgradeOnClick(GameObject go)
        {
            // The waiting view is opened with the button before the request is sent.
            Singleton<WaitingView>.Instance.DelayOpenView(btnUpgrade);
            Singleton<GuildMode>.Instance.GuildLevelUp();
        }
    }
}
