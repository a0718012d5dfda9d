/*
 * Shows a three-slot team room built from TeamCopyMode.Instance.TeamInfo.list. The leader sees the
 * match button and others see the quit button. Filled slots show the member and open their info
 * when clicked, and empty slots open the invite view. Both the close and quit buttons ask for
 * confirmation before leaving the team and closing. Refreshes come from the dataUpdated events of
 * CrossTeamDuelMode and TeamCopyMode, which are subscribed in RegisterUpdateHandler and removed in
 * CancelUpdateHandler.
 */
using UnityEngine;
using System.Collections.Generic;
using Com.Game.Module.Role;
using Com.Game.Module.TeamCopy;
using Com.Game.Module.Waiting;
using Proto;
using Com.Game.Module.Manager;
using com.game.Public.Confirm;
using com.game.module.RoleReborn;
using com.game.module.test;

//组队双排赛房间
namespace com.game.module.CrossTeamDuel
{
    internal class CrossTeamDuelStartView : BaseView<CrossTeamDuelStartView>
    {
        private Button btn_match;
        private Button btn_quit;
        /// <summary>
        /// Slot objects "juese1" to "juese3" in order, so index i displays TeamInfo.list[i].
        /// </summary>
        private List<GameObject> teams;

        public override string url
        {
            get { return "UI/CrossTeamDuel/CrossTeamDuelStartView.assetbundle"; }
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
            // The close button goes through the same confirmation as the quit button, so closing
            // the room also leaves the team once confirmed.
            FindInChild<Button>("btn_close").onClick = go =>
            {
                this.QuitTeam();
            };
            btn_match = FindInChild<Button>("btn_match");
            btn_match.onClick = OnMatch;
            btn_quit = FindInChild<Button>("btn_quit");
            btn_quit.onClick = go =>
            {
                this.QuitTeam();
            };

            teams = new List<GameObject>();
            // The loop starts at 1 to match the child names, so teams[0] is "juese1".
            for (int i = 1; i <= 3; i++)
            {
                GameObject team = FindChild("juese" + i);
                teams.Add(team);
            }
        }

        protected override void HandleAfterOpenView()
        {
            UpdateTeamList();
        }

        private void InviteTeammate(GameObject go)
        {
            TeamCopySelectView.Instance.OpenView(LanguageManager.GetWord("CrossTeamDuelStartView_100"));
        }

        private void SelectTeammate(ulong roleId)
        {
            OtherInfoView.Instance.OpenView(roleId);
        }

        private void OnMatch(GameObject go)
        {
            // Requests a match for the current team's mapId, which relies on TeamInfo being set.
            TeamCopyMode.Instance.Match(2, TeamCopyMode.Instance.TeamInfo.mapId);
            WaitingView.Instance.DelayOpenView(btn_match);
        }

        private void QuitTeam()
        {
            // ConfirmQuit is the OK callback; the cancel callback is null, so cancelling leaves
            // the team and view unchanged.
            ConfirmMgr.Instance.ShowCommonAlert(LanguageManager.GetWord("TeamCopyMatchView_200"), "OK_CANCEL", ConfirmQuit, LanguageManager.GetWord("ConfirmView.Ok"), null, LanguageManager.GetWord("ConfirmView.Cancel"));
        }

        private void ConfirmQuit()
        {
            // The team is left first and the view is closed after.
            TeamCopyMode.Instance.QuitTeam();
            CloseView();
        }

        private void UpdateTeamList()
        {
            // With no team info the buttons and slots keep whatever state they last had.
            if (TeamCopyMode.Instance.TeamInfo == null)
            {
                return;
            }

            // Exactly one of the match and quit buttons is visible, depending on leadership.
            btn_match.SetActive(TeamCopyMode.Instance.IsLeader);
            btn_quit.SetActive(!TeamCopyMode.Instance.IsLeader);

            for (int i = 0; i < teams.Count; i++)
            {
                UpdateTeammate(i);
            }
        }

        private void UpdateTeammate(int i)
        {
            GameObject team = teams[i];
            // For example, if the list has 2 members, slots 0 and 1 are filled and slot 2 is
            // empty.
            bool teammateExist = TeamCopyMode.Instance.TeamInfo.list.Count > i;

            Button kick = team.FindInChild<Button>("btn_kick");
            UILabel name = team.FindInChild<UILabel>("name");
            UILabel zhanli = team.FindInChild<UILabel>("zhanli");
            GameObject reborn = team.FindChild("reborn");
            GameObject unReborn = team.FindChild("noReborn");
            UISprite head = team.FindInChild<UISprite>("touxiang");
            // Some slots may have no kick button, so it is null-checked here and below.
            if (kick != null)
            {
                kick.SetActive(teammateExist && TeamCopyMode.Instance.IsLeader);
            }
            name.SetActive(teammateExist);
            zhanli.SetActive(teammateExist);
            reborn.SetActive(teammateExist);
            unReborn.SetActive(teammateExist);
            head.SetActive(teammateExist);

            if (teammateExist)
            {
                // The member is captured per call, so each slot's click handlers use that slot's
                // own id.
                PCustomDataType.PTeamMember teamMember = TeamCopyMode.Instance.TeamInfo.list[i];

                if (kick != null)
                {
                    kick.onClick = go =>
                    {
                        TeamCopyMode.Instance.KickOther(teamMember.id);
                    };
                }

                name.text = teamMember.name;
                // The power label is blanked rather than filled.
                zhanli.text = null;
                // The level display is split across the reborn and noReborn objects, using white
                // text.
                RoleRebornControl.Instance.setLvView((int)teamMember.lvl, reborn, unReborn, "[FFFFFF]");

                head.atlas = AtlasManager.Instance.GetAtlas("CommonIcon");
                head.spriteName = RoleMode.Instance.GetPlayerHeadSpriteName(teamMember.job);

                // onClick is assigned rather than added, so each refresh replaces the slot's
                // previous handler.
                team.GetComponent<Button>().onClick = o =>
                {
                    SelectTeammate(teamMember.id);
                };
            }
            else
            {
                team.GetComponent<Button>().onClick = InviteTeammate;
            }
        }

        public override void RegisterUpdateHandler()
        {
            // Both sources feed one handler, which tells them apart by sender.
            CrossTeamDuelMode.Instance.dataUpdated += DataUpdated;
            TeamCopyMode.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            CrossTeamDuelMode.Instance.dataUpdated -= DataUpdated;
            TeamCopyMode.Instance.dataUpdated -= DataUpdated;
        }

        private void DataUpdated(object sender, int code)
        {
            // Code 4 from CrossTeamDuelMode opens the matching view. Its cancel action checks
            // leadership when clicked: the leader cancels the match and others quit the team.
            if (sender == CrossTeamDuelMode.Instance && code == 4)
            {
                MatchingView.Instance.OpenView(() =>
                {
                    if (TeamCopyMode.Instance.IsLeader)
                    {
                        TeamCopyMode.Instance.CancelMatch();
                    }
                    else
                    {
                        TeamCopyMode.Instance.QuitTeam();
                    }
                    MatchingView.Instance.CloseView();
                });
                MatchingView.Instance.cancelText = TeamCopyMode.Instance.IsLeader ? LanguageManager.GetWord("TeamCopyMatchView_400") : LanguageManager.GetWord("TeamCopyMatchView_500");
            }
            else if (sender == TeamCopyMode.Instance)
            {
                // TeamCopyMode codes are handled as follows: 3 closes the matching view, 4 redraws
                // the slots and 6 closes this room. Other codes are ignored.
                if (code == 3)
                {
                    MatchingView.Instance.CloseView();
                }
                else if (code == 4)
                {
                    UpdateTeamList();
                }
                else if (code == 6)
                {
                    CloseView();
                }
            }
        }
    }
}
