/*
 * Shows the player's current team inside the team dungeon side panel. On open it reads the team
 * and experience bonus from TeamMode, and it keeps them current through TeamMode's
 * dataUpdatedWithParam event. UpdateMyTeam switches between the empty placeholder and the member
 * table, works out whether the local player leads, and passes the members to UpdateTeamList.
 * UpdateTeamList reuses the row objects found under the table at Init and clones the first row
 * when more are needed. The leader-only button asks TeamCopyMode to enter the copy, and a click on
 * the background opens the full TeamView.
 */
using com.game.data;
using com.game.manager;
using com.game.module.RoleReborn;
using com.game.module.Team;
using com.game.module.test;
using com.game.Public.Message;
using com.game.utils;
using com.game.vo;
using Com.Game.Module.TeamCopy;
using Com.Game.Module.TeamDungeon;
using Com.Game.Utils;
using PCustomDataType;
using Proto;
using System.Collections.Generic;
using UnityEngine;
using XLua;

namespace com.game.module.TeamDungeon
{
    [Hotfix]
    class MainTeamDungeon : BaseView<MainTeamDungeon>
    {
        /// <summary>
        /// Row objects under the table, in child order. Init fills it from the prefab's existing
        /// children, and UpdateTeamList grows it by cloning; nothing here removes entries.
        /// </summary>
        private List<GameObject> teamListObj;

        private UITable table;
        private GameObject none;
        private UILabel labTeamExp;

        private Button btn_cf;

        /// <summary>
        /// Set only by UpdateMyTeam. HandleAfterOpenView first shows btn_cf from the value left by
        /// the last update, then refreshes it.
        /// </summary>
        private bool meIsLeader;

        /// <summary>
        /// Map of the member processed last; UpdateTeamList overwrites it for every filled row.
        /// </summary>
        private SysMapVo mapVo;

        public MainTeamDungeon()
        {
            teamListObj = new List<GameObject>();
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        protected override void Init()
        {
            this.table = this.FindInChild<UITable>("members");
            this.none = this.FindChild("none");
            this.labTeamExp = this.FindInChild<UILabel>("teamExpAdd");

            this.FindInChild<UIWidgetContainer>("bg").onClick = (o) =>
            {
                Singleton<TeamView>.Instance.OpenView();
            };

            this.btn_cf = this.FindInChild<Button>("btn_cf");
            this.btn_cf.onClick = OnCf;

            // Collects the rows already placed in the prefab so they are reused before any clone
            // is made.
            foreach (Transform tf in table.transform)
            {
                teamListObj.Add(tf.gameObject);
            }
        }

        private void OnCf(GameObject go)
        {
            Singleton<TeamCopyMode>.Instance.CallIntoCopy();
        }

        protected override void HandleAfterOpenView()
        {
            this.btn_cf.SetActive(meIsLeader);
            UpdateMyTeam(Singleton<TeamMode>.Instance.MyTeamInfo);
            UpdateExp(Singleton<TeamMode>.Instance.ExpAddRate);

        }

        public override void RegisterUpdateHandler()
        {
            Singleton<TeamMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<TeamMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
        }

        private void DataUpdatedWithParam(object sender, int code, object param)
        {
            // Code 4 carries a PTeam and code 6 a uint experience rate; any other code is ignored
            // here.
            if (code == 4)
            {
                PTeam info = (PTeam)param;
                UpdateMyTeam(info);
            }
            else if (code == 6)
            {
                UpdateExp((uint)param);
            }
        }

        private void UpdateExp(uint exp)
        {
            // For example, a rate of 15 is displayed as "15%".
            labTeamExp.text = exp + "%";
        }

        private void UpdateMyTeam(PTeam info)
        {
            none.SetActive(info == null);
            table.SetActive(info != null);
            labTeamExp.SetActive(info != null);
            if (info == null)
            {
                meIsLeader = false;
                btn_cf.SetActive(meIsLeader);
                return;
            }
            // The leader is the member with pos 1. The local player leads only if that member's id
            // equals MeVo's id.
            meIsLeader = info.list.Find(m => m.pos == 1 && m.id == MeVo.instance.Id) != null;
            btn_cf.SetActive(meIsLeader);
            UpdateTeamList(info.list, meIsLeader);
        }

        private void UpdateTeamList(List<PTeamMember> list, bool meIsLeader)
        {
            // Loops to the longer of the two lists: an index with a member fills a row or clones
            // one, and a leftover row is hidden. With 3 members and 4 rows, rows 0-2 are filled
            // and row 3 is hidden. With 5 members and 4 rows, row 0 is cloned once for index 4.
            for (int i = 0; i < list.Count || i < teamListObj.Count; i++)
            {
                if (i < list.Count)
                {
                    PTeamMember m = list[i];
                    GameObject gs = null;
                    if (i < teamListObj.Count)
                    {
                        gs = teamListObj[i];
                    }
                    else
                    {
                        // The first row serves as the template; the clone is parented to the table
                        // and kept for later updates.
                        gs = NGUITools.AddChild(table.gameObject, teamListObj[0]);
                        teamListObj.Add(gs);
                    }
                    gs.SetActive(true);
                    NGUITools.FindInChild<UILabel>(gs, "name").text = m.name;
                    NGUITools.FindInChild<UILabel>(gs, "lvl").text = Singleton<RoleRebornMode>.Instance.GetRebornAndLv((int)m.lvl) + LanguageManager.GetWord("MainTeamDungeon_500");
                    mapVo = BaseDataMgr.instance.GetMapVo(m.mapId);
                    // Picks one of three state texts. A separate text is used when the team state
                    // is 2 and the member's map has type 5 and subtype 8. Another text is used
                    // when sn is 1, and a default otherwise. Each text carries its own NGUI colour
                    // tag, and the local player's own row gets a null text.
                    if (Singleton<TeamMode>.Instance.MyTeamInfo.state == 2 && mapVo.type == 5 && mapVo.subtype == 8)
                    {
                        NGUITools.FindInChild<UILabel>(gs, "state").text = m.id == MeVo.instance.Id ? null : "[09C600]" + LanguageManager.GetWord("MainTeam_500");
                    }
                    else if (m.sn == 1)
                    {
                        NGUITools.FindInChild<UILabel>(gs, "state").text = m.id == MeVo.instance.Id ? null : "[FF0001]" + LanguageManager.GetWord("MainTeam_400");
                    }
                    else
                    {
                        NGUITools.FindInChild<UILabel>(gs, "state").text = m.id == MeVo.instance.Id ? null : "[09C600]" + LanguageManager.GetWord("MainTeam_300");
                    }
                }
                else
                {
                    teamListObj[i].SetActive(false);
                }
            }
            // Lays the table out again after rows have been shown or hidden.
            table.Reposition();
        }
    }
}
