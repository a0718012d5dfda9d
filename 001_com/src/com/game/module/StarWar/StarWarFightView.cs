/*
 * Drives the side panel shown in battle on the star war map, where one of two toggles shows either
 * a list of star war tasks or the player's team. RegisterUpdateHandler subscribes
 * DataUpdatedWithParam to both StarWarMode and TeamMode. It sends task and start changes to
 * UpdateTasks, message events to a label that hides itself after five seconds, and TeamMode code 4
 * to UpdateMyTeam. UpdateMyTeam sets the meIsLeader field, which the two team buttons read to
 * choose what to do. Clicking a task row walks the player along one of that task's configured
 * paths through AutoRoad.
 */
using com.game.autoroad;
using com.game.data;
using com.game.manager;
using com.game.module.battle;
using com.game.module.main;
using com.game.module.Team;
using com.game.module.test;
using com.game.vo;
using com.u3d.bases.controller;
using com.u3d.bases.display.controler;
using PCustomDataType;
using System;
using System.Collections.Generic;
using UnityEngine;
using XLua;

namespace com.game.module.StarWar
{
    [Hotfix]
    internal class StarWarFightView : BaseView<StarWarFightView>, BattleViewNode
    {
        UIToggle togStar;
        UIToggle togTeam;
        GameObject star;
        /// <summary>
        /// Five fixed slots for grid children 0 to 4, so UpdateTasks shows at most five tasks and
        /// hides any unused slot.
        /// </summary>
        UILabel[] labList = new UILabel[5];
        UILabel[] labListTask = new UILabel[5];
        UIWidgetContainer[] widgetsClick = new UIWidgetContainer[5];
        UILabel message;
        Button btnLeft;
        Button btnStar;
        Button btnTeam;
        GameObject container;
        /// <summary>
        /// Passed by ref so FunctionMenuSwitch can keep the panel's open state from one click to
        /// the next.
        /// </summary>
        bool isOpen = true;
        UIGrid grid;
        GameObject taskover;

        GameObject team;
        /// <summary>
        /// Pool of member rows, filled in Init from the rows already under the table and grown by
        /// cloning the first row when a team has more members.
        /// </summary>
        List<GameObject> teamListObj = new List<GameObject>();
        UITable table;
        GameObject none;
        Button btn_cf;
        Button btn_rmcf;
        UILabel labCf;
        UILabel labRmCf;

        /// <summary>
        /// A Time.time value that Update compares against to hide the message label, set to five
        /// seconds after each message event.
        /// </summary>
        float closeMessageTime;
        /// <summary>
        /// Starts at -1, which a list count can never equal, so the first UpdateTasks always
        /// repositions the grid.
        /// </summary>
        int tasknum = -1;
        bool meIsLeader = false;
        SysMapVo mapVo;

        protected override void Init()
        {
            togStar = FindInChild<UIToggle>("container/btn_star");
            togTeam = FindInChild<UIToggle>("container/btn_team");
            // Both toggles share one handler, which tells them apart through UIToggle.current.
            togStar.onStateChange = togTeam.onStateChange = OnStateChange;
            star = FindChild("container/star"); 
            taskover = FindChild("container/star/taskover");
            taskover.SetActive(false);
            btnLeft = FindInChild<Button>("btnLeft");
            container = FindChild("container");
            btnLeft.onClick = delegate (GameObject o) { FunctionMenuSwitch(container, ref isOpen, btnLeft); };
            message = FindInChild<UILabel>("message");
            message.SetActive(false); 

            grid = FindInChild<UIGrid>("container/star/Scroll View/grid");
            // After each grid reposition the scroll view is reset, so the list lines up again once
            // rows are shown or hidden.
            grid.onReposition = FindInChild<UIScrollView>("container/star/Scroll View").ResetPosition;
            for (int i = 0; i < 5; ++i)
            {
                labList[i] = FindInChild<UILabel>("container/star/Scroll View/grid/" + i);
                labListTask[i] = FindInChild<UILabel>("container/star/Scroll View/grid/" + i + "/task");
                widgetsClick[i] = FindInChild<UIWidgetContainer>("container/star/Scroll View/grid/" + i + "/bg");
            } 
            // team
            team = FindChild("container/team");
            table = FindInChild<UITable>("container/team/members");
            none = FindChild("container/team/none");
            FindInChild<UIWidgetContainer>("container/team/bg").onClick =
                delegate (GameObject o) { TeamView.Instance.OpenView(MapParser.Instance.MapId); };
            // The rows authored in the prefab are captured once here and reused by UpdateTeamList.
            foreach (Transform t in table.transform) teamListObj.Add(t.gameObject);

            btn_cf = FindInChild<Button>("container/team/btn_cf");
            btn_cf.onClick = OnCf;
            btn_rmcf = FindInChild<Button>("container/team/btn_rmcf");
            btn_rmcf.onClick = OnRmcf;
            labCf = FindInChild<UILabel>("container/team/btn_cf/label");
            labRmCf = FindInChild<UILabel>("container/team/btn_rmcf/label");
        }

        private void OnRmcf(GameObject go)
        {
            // There are three cases: a leader calls off following, a member flagged as away calls
            // OutTeam(0) and clears the flag, and any other member stops following and calls
            // OutTeam(1); the label is set at once rather than waiting for a team update.
            if (meIsLeader)
            {
                TeamControl.Instance.CallOffFollow();
            }
            else if (TeamMode.Instance.MeIsLeave)
            {
                // recall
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
            {
                Com.Game.Module.TeamCopy.TeamCopyMode.Instance.CallIntoCopy();
            }
            else
            {
                // A member flagged as away first calls OutTeam(0) and clears the flag, then falls
                // through to the copy request or to following the leader.
                if (TeamMode.Instance.MeIsLeave)
                {
                    // recall
                    TeamControl.Instance.OutTeam(0);
                    TeamMode.Instance.MeIsLeave = false;
                    labRmCf.text = LanguageManager.GetWord("MainTeam_400");
                }

                if (TeamMode.Instance.MyTeamInfo.state == 2) // 状态为组队副本；
                {
                    Com.Game.Module.TeamCopy.TeamCopyMode.Instance.Request49_29();
                }
                else
                {
                    TeamControl.Instance.FollowLeader();
                }
            }
        }

        private void OnStateChange(bool b)
        {
            // The b argument is ignored; each panel is active only while its own toggle is the one
            // raising the event.
            team.SetActive(UIToggle.current == togTeam);
            star.SetActive(UIToggle.current == togStar);
        }

        protected override void HandleAfterOpenView()
        {
            // Each open starts on the star tab and refreshes both panels from the current mode
            // data.
            togStar.value = true;
            UpdateTasks();
            UpdateMyTeam(TeamMode.Instance.MyTeamInfo);
        }

        public override void RegisterUpdateHandler()
        {
            StarWarMode.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
            TeamMode.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
        }

        public override void CancelUpdateHandler()
        {
            // Must remove the same delegates that RegisterUpdateHandler added, or a reopened view
            // would be handled twice.
            StarWarMode.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
            TeamMode.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
        }

        private void DataUpdatedWithParam(object sender, int code, object param)
        {
            if (sender is StarWarMode)
            {
                if (code == StarWarMode.UPDATE_TASK)
                {
                    UpdateTasks();
                }
                else if (code == StarWarMode.UPDATE_MESSAGE)
                {
                    // A new message pushes the hide time to five seconds from now, so messages in
                    // quick succession keep the label up.
                    closeMessageTime = Time.time + 5f;
                    message.SetActive(true);
                }
                else if (code == StarWarMode.UPDATE_START)
                {
                    // A start change flips IsStart, which changes the text of limited tasks, so
                    // the rows are rebuilt.
                    UpdateTasks();
                }
            }
            else if (sender is TeamMode && code == 4)
            {
                PTeam mt = (PTeam)param;
                UpdateMyTeam(mt);
            }
        }

        private void UpdateTasks()
        {
            // Keeps tasks whose state is below 2, in the taskId order that StarWarMode sorts them
            // into.
            List<PStarWarTask> tasks = StarWarMode.Instance.Tasks.FindAll(e => e.state < 2);

            for (int i = 0; i < labList.Length; ++i)
            {
                if (i < tasks.Count)
                {
                    PStarWarTask sw = tasks[i];
                    labList[i].gameObject.SetActive(true);

                    SysStarWarVo vo = BaseDataMgr.instance.GetDataById<SysStarWarVo>(sw.taskId);
                    string state = string.Empty;
                    // Types 1 and 2 choose a prefix word, and any other type leaves the prefix
                    // empty.
                    if (vo.type == 1)
                    {
                        state = LanguageManager.GetWord("StarWarFightView_200");
                    }
                    else if (vo.type == 2)
                    {
                        state = LanguageManager.GetWord("StarWarFightView_300");
                    }

                    // The trailing [-] is NGUI's tag that ends any colour opened inside the name.
                    labList[i].text = string.Format("{0}[-]", vo.name);

                    // A limited task shows placeholder text until the activity starts; otherwise a
                    // task with num 3 and max 10 reads prefix, name, then (3/10).
                    if (vo.limit && !StarWarMode.Instance.IsStart)
                    {
                        labListTask[i].text = LanguageManager.GetWord("StarWarFightView_100");
                    }
                    else
                    {
                        labListTask[i].text = string.Format("{0}{1}({2}/{3})[-]", state, vo.name, sw.num, sw.max);
                    }

                    // The click handler is replaced on every refresh, and vo is declared inside
                    // the loop body, so each slot's closure sees its own current task.
                    widgetsClick[i].onClick = delegate (GameObject o)
                    {
                        if (vo.limit && !StarWarMode.Instance.IsStart)
                        {
                            Public.Message.MessageManager.Show(LanguageManager.GetWord("StarWarFightView_100"));
                            return;
                        }

                        if (AppMap.Instance.me.Controller == null) return;
                        MeControler meControler = AppMap.Instance.me.Controller as MeControler;
                        if (meControler.AiController == null) return;

                        MeAiController meAiController = meControler.AiController as MeAiController;

                        // If half-auto is on, it is switched off, since the argument is !true,
                        // before the walk starts.
                        if (BattleMode.Instance.IsHalfAutoSystem)
                        {
                            meAiController.SetHalfAi(!BattleMode.Instance.IsHalfAutoSystem);
                            MainView.Instance.skillView.UpdateAutoSystem();
                        }

                        // The integer Random.Range excludes its upper bound, so three paths give
                        // index 0, 1 or 2, and the first two entries of the chosen path are passed
                        // as the target.
                        int index = UnityEngine.Random.Range(0, vo.path.Length);
                        uint[] path = vo.path[index]; 
                        if (vo.type == 1)
                        {
                            // Type 1 tasks, on arrival, clear the task monster, set half-AI to the
                            // inverse of the current system flag and refresh the skill view's auto
                            // button.
                            AutoRoad.intance.moveTo(new RunPathVo(MapParser.Instance.MapId, path[0], path[1], string.Empty, string.Empty, 1, false), delegate (BaseControler a)
                             {
                                 meAiController.SetTaskMonster(null);
                                 meAiController.SetHalfAi(!BattleMode.Instance.IsHalfAutoSystem);
                                 MainView.Instance.skillView.UpdateAutoSystem();
                             });
                        }
                        else if (vo.type == 2)
                        {
                            AutoRoad.intance.moveTo(new RunPathVo(MapParser.Instance.MapId, path[0], path[1], string.Empty, string.Empty, 1, false), delegate (BaseControler a){  });
                        }
                    };
                }
                else
                {
                    labList[i].gameObject.SetActive(false);
                }
            }

            // Repositions only when the row count changes, for example from 3 open tasks to 2.
            if (tasknum != tasks.Count)
            {
                tasknum = tasks.Count;
                grid.Reposition();
            }
            if (tasks.Count == 0)
            {
                taskover.SetActive(true);
            }
            else
            {
                taskover.SetActive(false);
            }
        }

        public bool TryOpen(BattleView battle)
        {
            // Opens the view only on a star war map and closes it anywhere else; the return value
            // tells the battle view whether this node took effect.
            if (MapParser.Instance.isStarWar)
            {
                OpenView();
                return true;
            }
            CloseView();
            return false;
        }

        public override void Update()
        {
            // Checked every frame, so the label disappears within a frame of its deadline.
            if (message.gameObject.activeSelf && Time.time > closeMessageTime)
            {
                message.SetActive(false);
            }
        }

        private void UpdateMyTeam(PTeam info)
        {
            none.SetActive(info == null);
            table.SetActive(info != null);
            btn_cf.SetActive(info != null);
            btn_rmcf.SetActive(info != null);

            if (info == null) return;
            // The player is leader only if a member with pos 1 has the player's own id.
            meIsLeader = info.list.Find(m => m.pos == 1 && m.id == MeVo.instance.Id) != null;

            UpdateTeamList(info.list, meIsLeader);
            labCf.text = meIsLeader ? LanguageManager.GetWord("MainTeam_100") : LanguageManager.GetWord("MainTeam_200");
            labRmCf.text = meIsLeader ? LanguageManager.GetWord("MainTeam_600") :
                (TeamMode.Instance.MeIsLeave ? LanguageManager.GetWord("MainTeam_300") : LanguageManager.GetWord("MainTeam_400"));
        }

        private void UpdateTeamList(List<PTeamMember> list, bool meIsLeader)
        {
            // Loops up to the larger of the two counts: 3 members and 5 rows hide rows 3 and 4,
            // while 6 members and 5 rows clone one extra row.
            for (int i = 0; i < list.Count || i < teamListObj.Count; i++)
            {
                if (i < list.Count)
                {
                    PTeamMember member = list[i];
                    GameObject obj = null;

                    if (i < teamListObj.Count)
                    {
                        obj = teamListObj[i];
                    }
                    else
                    {
                        // The new row is a copy of the first pooled row, parented under the table.
                        obj = NGUITools.AddChild(table.gameObject, teamListObj[0]);
                        teamListObj.Add(obj);
                    }

                    obj.SetActive(true);
                    NGUITools.FindInChild<UILabel>(obj, "name").text = member.name;
                    NGUITools.FindInChild<UILabel>(obj, "lvl").text = RoleReborn.RoleRebornMode.Instance.GetRebornAndLv(member.lvl) + LanguageManager.GetWord("StarWarFightView_400");
                    mapVo = BaseDataMgr.instance.GetMapVo(member.mapId);
                    // A member's own row gets a null status, and other rows get a green or red
                    // word depending on team state, their map and sn.
                    if (TeamMode.Instance.MyTeamInfo.state == 2 && mapVo.type == 5 && mapVo.subtype == 8)// 组队副本
                    {
                        NGUITools.FindInChild<UILabel>(obj, "state").text = member.id == MeVo.instance.Id ? null : "[09C600]" + LanguageManager.GetWord("MainTeam_500");
                    }
                    else if (member.sn == 1)
                    {
                        NGUITools.FindInChild<UILabel>(obj, "state").text = member.id == MeVo.instance.Id ? null : "[FF0001]" + LanguageManager.GetWord("MainTeam_400");
                    }
                    else
                    {
                        NGUITools.FindInChild<UILabel>(obj, "state").text = member.id == MeVo.instance.Id ? null : "[09C600]" + LanguageManager.GetWord("MainTeam_300");
                    }
                }
                else
                {
                    teamListObj[i].SetActive(false);
                }
            }
            // The table is laid out again after rows are shown, hidden or added.
            table.Reposition();
        }
    }   
}
