/*
 * Hosts the guild slay panel. It wires three toggles that switch between the fight, rank and
 * reward sub-views, each of which gets its root object from this panel's children. Opening the
 * panel asks the control for battle info and panel info and shows the guild name. While open, it
 * requests the boss's HP once a minute. It fills the player's rank, damage and badge whenever the
 * mode reports update code 4, and it closes every sub-view before the panel itself closes.
 */
using com.game.data;
using com.game.module.test;
using DataUpateHandlerWithParam = com.game.module.test.DataUpateHandlerWithParam;
using com.game.vo;

using UnityEngine;
namespace com.game.module.GuildSlay
{
    internal class GuildSlayView : BaseView<GuildSlayView>
    {
        private UIToggle ckb_fight;

        private UIToggle ckb_rank;

        private UIToggle ckb_reward;

        private Button btn_pr;

        private UnityEngine.GameObject bottom;

        private UILabel guildName;

        private UILabel labAtt;

        private UILabel labRank;

        private UnityEngine.GameObject badge;

        /// <summary>
        /// Real-time deadline for the next boss HP request. It starts at 0, so the first Update
        /// sends a request at once.
        /// </summary>
        private float nextUpdateTime;

        public override string url
        {
            get
            {
                return "UI/GuildSlay/GuildSlayView.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        public override int panelID
        {
            get
            {
                return 241;
            }
        }

        protected override void Init()
        {
            this.FindInChild<Button>("btn_close").onClick = delegate (GameObject o)
            {
                this.CloseView();
            };
            this.ckb_fight = this.FindInChild<UIToggle>("function/ckb_fight");
            this.ckb_fight.onStateChange = new UIToggle.OnStateChange(this.OnFight);
            this.ckb_rank = this.FindInChild<UIToggle>("function/ckb_rank");
            this.ckb_rank.onStateChange = new UIToggle.OnStateChange(this.OnRank);
            this.ckb_reward = this.FindInChild<UIToggle>("function/ckb_reward");
            this.ckb_reward.onStateChange = new UIToggle.OnStateChange(this.OnReward);
            this.bottom = this.FindChild("bottom");
            this.guildName = this.FindInChild<UILabel>("bottom/guildName");
            this.labAtt = this.FindInChild<UILabel>("bottom/att");
            this.labRank = this.FindInChild<UILabel>("bottom/rank");
            this.btn_pr = this.FindInChild<Button>("bottom/btn_pr");
            this.btn_pr.onClick = new UIWidgetContainer.VoidDelegate(this.OnPrClick);
            this.badge = this.FindChild("bottom/badge");
            // The sub-view singletons are given their root objects here, so they must not be
            // opened before Init has run.
            Singleton<GuildSlayFightView>.Instance.gameObject = this.FindChild("fight");
            Singleton<GuildSlayRankView>.Instance.gameObject = this.FindChild("rank");
            Singleton<GuildSlayRewardView>.Instance.gameObject = this.FindChild("reward");
            // Opens the fight page by default when the panel is built.
            Singleton<GuildSlayFightView>.Instance.OpenView();
        }

        private void OnPrClick(UnityEngine.GameObject go)
        {
            Singleton<GuildSlayPersonalRankView>.Instance.OpenView();
        }

        protected override void HandleAfterOpenView()
        {
            // Both requests go out each time the panel opens; the results come back through the
            // mode's update events.
            Singleton<GuildSlayControl>.Instance.GetBattleInfo();
            Singleton<GuildSlayControl>.Instance.GetInfo();
            this.guildName.text = MeVo.instance.guildName;
        }

        public override void Update()
        {
            if (Time.realtimeSinceStartup > this.nextUpdateTime)
            {
                // Uses real time since startup, so the one-minute poll is not affected by the time
                // scale.
                this.nextUpdateTime = Time.realtimeSinceStartup + 60f;
                Singleton<GuildSlayControl>.Instance.GetBossHp();
            }
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<GuildSlayMode>.Instance.dataUpdatedWithParam += new DataUpateHandlerWithParam(this.DataUpdatedWithParam);
        }

        public override void CancelUpdateHandler()
        {
            // Removing a new delegate for the same method and target unsubscribes this handler,
            // because delegates compare by method and target.
            Singleton<GuildSlayMode>.Instance.dataUpdatedWithParam -= new DataUpateHandlerWithParam(this.DataUpdatedWithParam);
        }

        private void DataUpdatedWithParam(object sender, int code, object param)
        {
            // Code 4 carries the player's rank message; other codes are ignored by this view.
            if (code == 4)
            {
                Proto.GuildSlayMyRankInfoMsg_98_3 guildSlayMyRankInfoMsg_98_ = (Proto.GuildSlayMyRankInfoMsg_98_3)param;
                this.labRank.text = guildSlayMyRankInfoMsg_98_.rank.ToString();
                this.labAtt.text = guildSlayMyRankInfoMsg_98_.damage.ToString();
                Singleton<GuildSlayMode>.Instance.SetGuildBadge(this.badge, guildSlayMyRankInfoMsg_98_.badge);
            }
        }

        private void OnReward(bool state)
        {
            if (state)
            {
                // Switching to a tab refreshes the player's rank info before showing that page;
                // switching away closes it.
                Singleton<GuildSlayControl>.Instance.GetMyRankInfo();
                Singleton<GuildSlayRewardView>.Instance.OpenView();
            }
            else
            {
                Singleton<GuildSlayRewardView>.Instance.CloseView();
            }
        }

        private void OnRank(bool state)
        {
            if (state)
            {
                Singleton<GuildSlayControl>.Instance.GetMyRankInfo();
                Singleton<GuildSlayRankView>.Instance.OpenView();
            }
            else
            {
                Singleton<GuildSlayRankView>.Instance.CloseView();
            }
        }

        public void OnFight(bool state)
        {
            if (state)
            {
                Singleton<GuildSlayControl>.Instance.GetMyRankInfo();
                Singleton<GuildSlayFightView>.Instance.OpenView();
            }
            else
            {
                Singleton<GuildSlayFightView>.Instance.CloseView();
            }
        }

        public void ShowBottom(bool isShow)
        {
            this.bottom.SetActive(isShow);
        }

        protected override void HandleBeforeCloseView()
        {
            // Closes all three sub-views whether or not they are open, so no page stays open after
            // the panel closes.
            Singleton<GuildSlayFightView>.Instance.CloseView();
            Singleton<GuildSlayRankView>.Instance.CloseView();
            Singleton<GuildSlayRewardView>.Instance.CloseView();
        }
    }
}
