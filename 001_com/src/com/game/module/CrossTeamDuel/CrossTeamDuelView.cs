/*
 * Entry panel for the duel activity. Init reads the daily activity record keyed by panelID for the
 * title and time text. Each open shows the tenTimes/maxTenTimes counter and enables the solo and
 * team buttons from IsStart. A solo click starts a match, and a team click creates a team under
 * the same id. Both clicks open the waiting view over both buttons. CrossTeamDuelMode's
 * dataUpdatedWithParam codes 1 and 2 refresh the buttons and the counter.
 */
using UnityEngine;
using com.game.Public.Rules;
using Com.Game.Module.Guild;
using Com.Game.Module.TeamCopy;
using Com.Game.Module.Waiting;
using com.game.data;
using com.game.manager;
using com.game.module.test;

//组队双排赛界面
namespace com.game.module.CrossTeamDuel
{
    internal class CrossTeamDuelView : BaseView<CrossTeamDuelView>
    {
        private Button btn_one;
        private Button btn_team;
        private UILabel labJifen;
        private UILabel labTime;
        private UILabel labTitle;

        public override string url
        {
            get { return "UI/CrossTeamDuel/CrossTeamDuelView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        /// <summary>
        /// Serves both as the rules window key and as the daily activity data id.
        /// </summary>
        public override int panelID
        {
            get { return 219; }
        }

        public override ViewType viewType
        {
            get { return ViewType.CityView; }
        }

        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = o =>
            {
                CloseView();
            };
            FindInChild<Button>("rule").onClick = o =>
            {
                RulesView.instance.ShowWindow(panelID);
            };
            btn_one = FindInChild<Button>("btn_one");
            btn_one.onClick = OnOneClick;
            btn_team = FindInChild<Button>("btn_team");
            btn_team.onClick = OnTeamClick;
            labJifen = FindInChild<UILabel>("jifen");
            labTime = FindInChild<UILabel>("time");
            labTitle = FindInChild<UILabel>("panelBG/title");
            // Read only in Init, so the title and time are not refreshed by HandleAfterOpenView.
            var data = BaseDataMgr.instance.GetDataById<SysDailyActivityVo>((uint)panelID);
            labTime.text = data.info;
            labTitle.text = data.name;
        }

        protected override void HandleAfterOpenView()
        {
            SetInfo();
            SetBtnState();
        }

        private void OnTeamClick(GameObject go)
        {
            // Refreshes guild member info, asks whether inviting is allowed, then creates the
            // team, using the same id as the solo match.
            GuildMode.Instance.CheckMemberInfos();
            TeamCopyMode.Instance.RequestCanInvite(96203);
            TeamCopyMode.Instance.CreateTeam(96203);
            // Both buttons are passed so that either entry is covered while waiting.
            WaitingView.Instance.DelayOpenView(btn_one, btn_team);
        }

        private void OnOneClick(GameObject go)
        {
            TeamCopyMode.Instance.Match(1, 96203);
            WaitingView.Instance.DelayOpenView(btn_one, btn_team);
        }

        private void SetBtnState()
        {
            // Both entry buttons follow the same IsStart flag.
            btn_one.isEnabled = CrossTeamDuelMode.Instance.IsStart;
            btn_team.isEnabled = CrossTeamDuelMode.Instance.IsStart;
        }

        private void SetInfo()
        {
            if (CrossTeamDuelMode.Instance.duelInfo == null)
            {
                return;
            }

            // For example, tenTimes 3 and maxTenTimes 10 show "3/10". With no duelInfo the label
            // is left as it was.
            labJifen.text = CrossTeamDuelMode.Instance.duelInfo.tenTimes + "/" + CrossTeamDuelMode.Instance.duelInfo.maxTenTimes;
        }

        public override void RegisterUpdateHandler()
        {
            CrossTeamDuelMode.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
        }

        public override void CancelUpdateHandler()
        {
            CrossTeamDuelMode.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
        }

        private void DataUpdatedWithParam(object sender, int code, object param)
        {
            // The param argument is not used: code 1 refreshes the buttons, code 2 refreshes the
            // counter, and other codes are ignored.
            if (code == 1)
            {
                SetBtnState();
            }
            else if (code == 2)
            {
                SetInfo();
            }
        }
    }
}
