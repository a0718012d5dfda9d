/*
 * Shows the player's team panel: member rows, an experience bonus label and two follow buttons
 * whose actions and captions depend on whether the local player leads. TeamMode drives it through
 * dataUpdatedWithParam. Code 4 carries a PTeam that rebuilds the panel, and code 6 carries a uint
 * bonus. UpdateMyTeam works out the leader flag that both button handlers read. UpdateTeamList
 * reuses the grid children found in Init as a row pool, clones the first row when more rows are
 * needed and hides rows left over.
 */
using System.Collections.Generic;
using PCustomDataType;
using com.game.data;
using com.game.manager;
using com.game.module.RoleReborn;
using com.game.module.Team;
using com.game.module.test;
using com.game.vo;
using UnityEngine;

namespace com.game.module.main
{
    class MainTeam : BaseView<MainTeam>
    {
        /// <summary>
        /// Row pool: starts as the grid's existing children and only grows; any clone copies entry
        /// 0, so the grid needs at least one child.
        /// </summary>
        private List<GameObject> teamListObj = new List<GameObject>();

        private UIGrid table;

        private GameObject none;
        private UILabel labExp;
        private Button btn_cf;
        private Button btn_rmcf;
        private UILabel labCf;
        private UILabel labRmCf;

        /// <summary>
        /// Set by UpdateMyTeam from the member with pos 1; it stays false until a team has been
        /// shown.
        /// </summary>
        private bool meIsLeader;
        /// <summary>
        /// Only a scratch holder for the map row of the member being drawn.
        /// </summary>
        private SysMapVo mapVo;

        protected override void Init()
        {
            table = FindInChild<UIGrid>("members");
            none = FindChild("none");
            labExp = FindInChild<UILabel>("expAdd");
            FindInChild<UIWidgetContainer>("bg").onClick = (go) =>
            {
                TeamView.Instance.OpenView(0);
            };
            btn_cf = FindInChild<Button>("btn_cf");
            btn_cf.onClick = OnCf;
            btn_rmcf = FindInChild<Button>("btn_rmcf");
            btn_rmcf.onClick = OnRmcf;
            labCf = FindInChild<UILabel>("btn_cf/label");
            labRmCf = FindInChild<UILabel>("btn_rmcf/label");
            foreach (Transform child in table.transform)
            {
                teamListObj.Add(child.gameObject);
            }
        }
        /// <summary>
        /// A leader cancels follow for the team. A member with MeIsLeave set calls OutTeam(0) and
        /// clears the flag. Any other member stops following and calls OutTeam(1).
        /// </summary>
        private void OnRmcf(GameObject go)
        {
            if (meIsLeader)
                TeamControl.Instance.CallOffFollow();
            else if (TeamMode.Instance.MeIsLeave)
            {
                TeamControl.Instance.OutTeam(0);
                TeamMode.Instance.MeIsLeave = false;
                labRmCf.text = LanguageManager.GetWord("MainTeam_400");
            }
            else
            {
                TeamControl.Instance.ExitFollow();
                TeamControl.Instance.OutTeam(1);
                labRmCf.text = LanguageManager.GetWord("MainTeam_300");
            }
        }
        private void OnCf(GameObject go)
        {
            if (meIsLeader)
                TeamControl.Instance.CallFollow();
            else
            {
                // Clears the MeIsLeave state with OutTeam(0) before following, so the follow
                // request starts from the normal state.
                if (TeamMode.Instance.MeIsLeave)
                {
                    TeamControl.Instance.OutTeam(0);
                    TeamMode.Instance.MeIsLeave = false;
                    labRmCf.text = LanguageManager.GetWord("MainTeam_400");
                }
                if (TeamMode.Instance.MyTeamInfo.state == 2)//多人副本跟随时发送单人
                {
                    Com.Game.Module.TeamCopy.TeamCopyMode.Instance.Request49_29();
                }
                else
                {
                    TeamControl.Instance.FollowLeader();
                }
            }
        }
        protected override void HandleAfterOpenView()
        {
            UpdateMyTeam(TeamMode.Instance.MyTeamInfo);
            UpdateExp(TeamMode.Instance.ExpAddRate);
        }
        public override void RegisterUpdateHandler()
        {
            TeamMode.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
        }
        public override void CancelUpdateHandler()
        {
            TeamMode.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
        }
        private void DataUpdatedWithParam(object sender, int code, object param)
        {
            if (code == 4)
            {
                // A direct cast, so code 4 must carry a PTeam and code 6 a uint, or the cast
                // throws.
                PTeam team = (PTeam)param;
                UpdateMyTeam(team);
            }
            else if (code == 6)
            {
                UpdateExp((uint)param);
            }
        }
        private void UpdateExp(uint exp)
        {
            labExp.text = exp + "%";
        }
        private void UpdateMyTeam(PTeam info)
        {
            // A null team hides the list, bonus label and both buttons and shows the "none"
            // object, then returns before any other field is touched.
            none.SetActive(info == null);
            table.SetActive(info != null);
            NGUITools.SetActive(labExp, info != null);
            btn_cf.SetActive(info != null);
            btn_rmcf.SetActive(info != null);
            if (info == null)
                return;
            meIsLeader = info.list.Find(m => { return m.pos == 1 && m.id == MeVo.instance.Id; }) != null;
            UpdateTeamList(info.list, meIsLeader);
            labCf.text = meIsLeader ? LanguageManager.GetWord("MainTeam_100") : LanguageManager.GetWord("MainTeam_200"); ;
            // A leader always gets MainTeam_600; a member gets MainTeam_300 while MeIsLeave is set
            // and MainTeam_400 otherwise, matching the captions OnRmcf writes.
            labRmCf.text = meIsLeader ? LanguageManager.GetWord("MainTeam_600") : (TeamMode.Instance.MeIsLeave ? LanguageManager.GetWord("MainTeam_300") : LanguageManager.GetWord("MainTeam_400"));
        }
        private void UpdateTeamList(List<PTeamMember> list, bool meIsLeader)
        {
            // Runs up to the larger of the two counts: 3 members and 5 rows fill rows 0 to 2 and
            // hide rows 3 and 4, while 6 members and 5 rows clone row 0 for index 5.
            for (int i = 0; i < list.Count || i < teamListObj.Count; i++)
            {
                if (i < list.Count)
                {
                    PTeamMember member = list[i];
                    GameObject tmp = null;
                    if (i < teamListObj.Count)
                    {
                        tmp = teamListObj[i];
                    }
                    else
                    {
                        tmp = NGUITools.AddChild(table.gameObject, teamListObj[0]);
                        teamListObj.Add(tmp);
                    }
                    tmp.SetActive(true);
                    NGUITools.FindInChild<UILabel>(tmp, "name").text = member.name;
                    NGUITools.FindInChild<UILabel>(tmp, "lvl").text = RoleRebornMode.Instance.GetRebornAndLv((int)member.lvl) + LanguageManager.GetWord("MainTeam_700");
                    mapVo = BaseDataMgr.instance.GetDataById<SysMapVo>(member.mapId);
                    // The own row always gets null text. Other rows get the green MainTeam_500
                    // text in team state 2 on a type-5, subtype-8 map, the red MainTeam_400 text
                    // when sn is 1, and the green MainTeam_300 text otherwise; the bracketed hex
                    // is an NGUI colour tag.
                    if (TeamMode.Instance.MyTeamInfo.state == 2 && mapVo.type == 5 && mapVo.subtype == 8)
                    {
                        NGUITools.FindInChild<UILabel>(tmp, "state").text = member.id == MeVo.instance.Id ? null : "[09C600]" + LanguageManager.GetWord("MainTeam_500"); ;                    
                    }
                    else if (member.sn == 1)
                    {
                        NGUITools.FindInChild<UILabel>(tmp, "state").text = member.id == MeVo.instance.Id ? null : "[FF0001]" + LanguageManager.GetWord("MainTeam_400");
                    }
                    else
                    {
                        NGUITools.FindInChild<UILabel>(tmp, "state").text = member.id == MeVo.instance.Id ? null : "[09C600]" + LanguageManager.GetWord("MainTeam_300");            
                    }
                }
                else
                {
                    teamListObj[i].SetActive(false);
                }
            }
            // Re-lays out the grid after rows have been shown, hidden or added.
            table.Reposition();
        }
        #region 焦点框界面管理

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }
        #endregion
    }
}
