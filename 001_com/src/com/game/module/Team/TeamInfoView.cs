/*
 * Shows one team's details (target map, level range, experience bonus and member rows) and lets
 * the player act on that team: matching, following, entering the map, inviting, applying, kicking
 * or quitting. OpenView stores the team, the bonus rate and whether the team is the player's own
 * in fields before the base open, and HandleAfterOpenView renders from those fields. While open,
 * TeamMode events with code 4 replace the team and redraw it, and code 6 updates the bonus label;
 * both are acted on only when the shown team is the player's own. UpdateMyTeam sets meIsLeader and
 * tagMap, which UpdateButton and UpdateTeamList then read, so it must run before them.
 */
using System;
using System.Collections.Generic;
using com.game;
using Com.Game.Module.TeamCopy;
using Com.Game.Module.TeamDungeon;
using Com.Game.Module.Manager;
using com.game.Public.LocalVar;
using Com.Game.Utils;
using com.game.data;
using com.game.manager;
using com.game.module.Chat;
using Com.Game.Module.Equip;
using com.game.module.RoleReborn;
using com.game.module.test;
using com.game.vo;
using UnityEngine;
using com.game.Public.Message;
using PCustomDataType;
using Assets.Scripts.com.game.consts;
using com.game.module.Guide;
using Com.Game.Module.Role;

namespace com.game.module.Team
{
    class TeamInfoView : BaseView<TeamInfoView>
    {
        private UIGrid teamListGrid;
        private GameObject teamListMode;
        private Button btn_match;
        private Button btn_cf;
        private Button btn_rmcf;
        private Button btn_into;
        private Button btn_change;
        private Button btn_Inv;
        private Button btn_Inv2;
        private Button btn_list;
        private Button btn_join;
        private UILabel target;
        private UILabel lvl;
        private UILabel labExp;
        private UIGrid leftGrid;
        private GameObject objTips;
        /// <summary>
        /// Row objects for the member list. Init fills it with the grid's existing children, and
        /// UpdateTeamList appends template clones when a team has more members than rows; rows are
        /// never removed, so surplus rows show their "none" placeholder.
        /// </summary>
        private List<GameObject> teamListObj;
        /// <summary>
        /// Exactly three slots, filled by index in Init; UpdateTeamList indexes 0 to 2 directly, so
        /// all three children must exist.
        /// </summary>
        private List<GameObject> expAddList;
        private UIToggle togAuto;
        private UILabel lab_cf;
        private UILabel lab_highcf;

        /// <summary>
        /// Time.time threshold that limits Update's tips refresh to once per second.
        /// </summary>
        private float nextTime;

        /// <summary>
        /// Read once in HandleAfterOpenView and cleared in HandleBeforeCloseView, so it affects
        /// only the opening it was set for.
        /// </summary>
        public bool isMyCreateTeam = false; //我是否是刚创建的队伍

        public TeamInfoView()
        {
            teamListObj = new List<GameObject>();
            expAddList = new List<GameObject>();
        }

        public override string url
        {
            get
            {
                return "UI/team/TeamInfoView.assetbundle";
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

        /// <summary>
        /// Click handlers read teamInfo and meIsLeader when clicked, not here, so they always act
        /// on the latest UpdateMyTeam result.
        /// </summary>
        protected override void Init()
        {
            this.FindInChild<Button>("btn_close").onClick = (go) =>
            {
                CloseView();
            };

            leftGrid = FindInChild<UIGrid>("left");

            teamListGrid = FindInChild<UIGrid>("teamlist/grid");
            // After each Reposition the scroll view is reset, keeping a rebuilt list aligned with
            // its viewport.
            teamListGrid.onReposition = FindInChild<UIScrollView>("teamlist").ResetPosition;

            // The first existing row doubles as the template that UpdateTeamList clones for extra
            // members.
            teamListMode = FindChild("teamlist/grid/0");
            for (int i = 0; i < teamListGrid.transform.childCount; i++)
            {
                teamListObj.Add(teamListGrid.transform.GetChild(i).gameObject);
            }

            target = FindInChild<UILabel>("target");
            lvl = FindInChild<UILabel>("lvl");
            labExp = FindInChild<UILabel>("exp");

            btn_match = FindInChild<Button>("btn_match");
            btn_match.onClick = (go =>
            {
                // State 1 is handled as "matching" throughout: here it cancels, UpdateButton
                // switches the label, and empty rows show their onMatch marker.
                if (teamInfo.state == 1)
                {
                    TeamCopyMode.Instance.CancelMatch();
                }
                else
                {
                    TeamCopyMode.Instance.Match(2, teamInfo.mapId);
                }
            });

            btn_cf = FindInChild<Button>("left/btn_cf");
            lab_cf = FindInChild<UILabel>("left/btn_cf/label1");
            lab_highcf = FindInChild<UILabel>("left/btn_cf/hightlight/label1 (1)");
            btn_cf.onClick = (go =>
            {
                // Leaders call the whole team to follow; members follow the leader. The button
                // label is switched to match in UpdateMyTeam.
                if (meIsLeader)
                {
                    Singleton<TeamControl>.Instance.CallFollow();
                }
                else
                {
                    Singleton<TeamControl>.Instance.FollowLeader();
                }
            });

            btn_rmcf = FindInChild<Button>("left/btn_rmcf");
            btn_rmcf.onClick = (go =>
            {
                if (meIsLeader)
                {
                    Singleton<TeamControl>.Instance.CallOffFollow();
                }
                else
                {
                    Singleton<TeamControl>.Instance.ExitFollow();
                }
            });

            btn_into = FindInChild<Button>("btn_into");
            btn_into.onClick = (go =>
            {
                if (meIsLeader)
                {
                    // Map 63000 is special-cased: the leader sends an accept-task request instead
                    // of entering, and UpdateMyTeam starts a guide for the same id. Non-leaders
                    // send an urge instead.
                    if (63000 == teamInfo.mapId)
                    {
                        TeamDungeonControl.Instance.SendAcceptTask();
                    }
                    else
                    {
                        Singleton<TeamControl>.Instance.IntoMap(teamInfo.mapId);
                    }
                }
                else
                {
                    Singleton<TeamControl>.Instance.TeamUrge();
                }
            });

            btn_join = FindInChild<Button>("btn_join");
            btn_join.onClick = (go =>
            {
                Singleton<TeamControl>.Instance.ApplyTeam(teamInfo.teamId);
            });

            btn_change = FindInChild<Button>("btn_change");
            btn_change.onClick = (go =>
            {
                TeamSetView.Instance.OpenView();
            });

            btn_Inv = FindInChild<Button>("left/btn_Inv");
            btn_Inv.onClick = (go =>
            {
                TeamInviteView.Instance.OpenView(TeamInviteView.ToggleType.Friend);
            });

            btn_Inv2 = FindInChild<Button>("left/btn_Inv2");
            btn_Inv2.onClick = (go =>
            {
                Singleton<TeamControl>.Instance.Invite(1, 0UL);
            });

            btn_list = FindInChild<Button>("left/btn_list");
            btn_list.onClick = (go =>
            {
                TeamAppliedListView.Instance.OpenView();
            });
            objTips = FindChild("left/btn_list/tips");

            // The social view is bound to this view's "social" child on each Init and closed in
            // HandleBeforeCloseView.
            Singleton<TeamMemberSocialView>.Instance.gameObject = FindChild("social");
            togAuto = FindInChild<UIToggle>("auto");
            togAuto.onStateChange = OnAuto;
            for (int i = 0; i < 3; i++)
                expAddList.Add(NGUITools.FindChild(gameObject, "expAddList/grid/" + i));
        }

        private void OnAuto(bool state)
        {
            Singleton<TeamControl>.Instance.SetAutoJoin(state);
        }

        public override void Update()
        {
            // Example: at Time.time 10.3 with nextTime 10.0 the tips refresh and nextTime becomes
            // 11.3.
            if (Time.time > nextTime)
            {
                nextTime = Time.time + 1;
                objTips.SetActive(Singleton<TeamMode>.Instance.IsShowApplyTips);
            }
        }

        protected override void HandleAfterOpenView()
        {
            // Renders from the fields set by OpenView(info, exp, isMyTeam), which must have run
            // first.
            UpdateMyTeam(teamInfo);
            UpdateExp(expAdd);
            UpdateAuto();
            if (MapParser.Instance.isDreamDemon && isMyCreateTeam)
            {
                TeamInviteView.Instance.OpenView(TeamInviteView.ToggleType.Near);
            }
        }

        public void UpdateAuto()
        {
            // Reads TeamMode's own team, not the teamInfo field, so when another team is shown the
            // toggle still reflects the player's own team's autoJoin setting.
            if (Singleton<TeamMode>.Instance.MyTeamInfo != null && Singleton<TeamMode>.Instance.IsLeader())
            {
                togAuto.value = Singleton<TeamMode>.Instance.MyTeamInfo.autoJoin;
                togAuto.SetActive(true);
            }
            else
            {
                togAuto.SetActive(false);
            }
        }

        protected override void HandleBeforeCloseView()
        {
            isMyCreateTeam = false;
            Singleton<TeamMemberSocialView>.Instance.CloseView();
        }

        public override void RegisterUpdateHandler()
        {
            // CancelUpdateHandler must remove this same handler; one left attached would keep
            // receiving TeamMode events.
            Singleton<TeamMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<TeamMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
        }

        private void DataUpdatedWithParam(object sender, int code, object param)
        {
            // Events are ignored while viewing someone else's team. A null team for code 4 falls
            // back to TeamView with 0, the same path OpenView() takes when there is no team.
            if (isMyTeam)
            {
                if (code == 4)
                {
                    PTeam team = (PTeam)param;
                    if (team == null)
                    {
                        CloseView();
                        TeamView.Instance.OpenView(0);
                    }
                    else
                    {
                        teamInfo = team;
                        UpdateMyTeam(team);
                    }
                }
                else if (code == 6)
                {
                    // The param must be a boxed UInt32; any other boxed type throws
                    // InvalidCastException on unboxing. The expAdd field is not updated here.
                    UpdateExp((UInt32)param);
                }
            }
        }

        private void UpdateExp(UInt32 exp)
        {
            // Example: 20 is shown as "20%".
            labExp.text = exp + "%";
        }

        /// <summary>
        /// meIsLeader is recomputed on every UpdateMyTeam; teamInfo is replaced by OpenView and by
        /// code 4 events.
        /// </summary>
        private bool meIsLeader = false;
        private PTeam teamInfo;
        private uint expAdd;
        private bool isMyTeam;

        /// <summary>
        /// The parameter shadows the teamInfo field. UpdateButton and UpdateTeamList read the
        /// field, so callers pass the field's current value: HandleAfterOpenView passes it directly
        /// and the code 4 handler assigns the field first.
        /// </summary>
        private void UpdateMyTeam(PTeam teamInfo)
        {
            List<TeampMap> list = Singleton<TeamMode>.Instance.GetTeampMapList();
            // tagMap stays null when no TeampMap matches, and UpdateButton then hides both the
            // match and enter buttons.
            tagMap = list.Find(l => l.mapId == teamInfo.mapId);

            // With no target map the label is set, then overwritten by the name of the map where
            // the pos 1 member is; this needs a pos 1 member and a map record for its mapId.
            if (teamInfo.mapId == 0)
            {
                target.text = LanguageManager.GetWord("TeamInfoView_100");
                PTeamMember tm = teamInfo.list.Find(m => m.pos == 1);
                SysMapVo t_m = BaseDataMgr.instance.GetMapVo(tm.mapId);
                target.text = t_m.name;
            }
            else
            {
                SysMapVo map = BaseDataMgr.instance.GetDataById<SysMapVo>(teamInfo.mapId);
                target.text = map.name;
            }
            // The stored GUIDE_SNACKS flag is set before the script starts, so guide 4002 starts
            // at most once while that flag stays set.
            if ((63000 == teamInfo.mapId) && (false == LocalVarManager.GetBool("GUIDE_SNACKS")))
            {                
                LocalVarManager.SetBool("GUIDE_SNACKS", true);
                vp_Timer.In(0.01f, delegate () { GuideScriptManager.Instance.BeginScript(4002); });//自动帮做端午任务可能会赶上跳过剧情。                
            }

            // Both bounds 0 get a fixed word instead of a range; otherwise both bounds are
            // formatted through the reborn-level text.
            if (teamInfo.minLvl == 0 && teamInfo.maxLvl == 0)
            {
                lvl.text = LanguageManager.GetWord("TeamInfoView_200");
            }
            else
            {
                lvl.text = string.Format(LanguageManager.GetWord("TeamInfoView_300"), Singleton<RoleRebornMode>.Instance.GetRebornAndLv((int)teamInfo.minLvl), Singleton<RoleRebornMode>.Instance.GetRebornAndLv((int)teamInfo.maxLvl));
            }

            // Pos 1 marks the leader here and in the row crown at "item/dz"; the player leads only
            // if that member's id is their own.
            meIsLeader = teamInfo.list.Find(m => m.pos == 1 && m.id == MeVo.instance.Id) != null;
            lab_highcf.text = lab_cf.text = meIsLeader ? LanguageManager.GetWord("TeamInfoView_400") : LanguageManager.GetWord("TeamInfoView_500");

            UpdateButton(meIsLeader);
            UpdateTeamList(teamInfo.list, meIsLeader);
        }

        private void UpdateButton(bool meIsLeader)
        {
            btn_match.label.text = teamInfo.state == 1 ? LanguageManager.GetWord("TeamInfoView_600") : LanguageManager.GetWord("TeamInfoView_700");
            // Match is leader-only and needs a target map flagged is_match; enter is open to any
            // member of the player's own team when the map is flagged is_inter.
            btn_match.SetActive(meIsLeader && teamInfo.mapId > 0 && tagMap != null && tagMap.is_match);
            btn_into.SetActive(isMyTeam && teamInfo.mapId > 0 && tagMap != null && tagMap.is_inter);
            btn_change.SetActive(meIsLeader);
            btn_list.SetActive(meIsLeader);
            btn_Inv2.SetActive(meIsLeader);
            btn_Inv.SetActive(isMyTeam);
            btn_join.SetActive(!isMyTeam);

            if (meIsLeader)
            {
                btn_into.label.text = LanguageManager.GetWord("TeamInfoView_800");
            }
            else
            {
                btn_into.label.text = LanguageManager.GetWord("TeamInfoView_900");
            }

            // Relays the left column after its buttons were shown or hidden.
            leftGrid.Reposition();
        }

        private TeampMap tagMap;

        private void UpdateTeamList(List<PTeamMember> list, bool meIsLeader)
        {
            // Slot i is hidden when i < Count - 1. Example: 3 members hide slots 0 and 1 and show
            // slot 2; 1 member shows all three; 4 members hide all three.
            for (int i = 0; i < 3; i++)
            {
                if (i < list.Count - 1)
                {
                    expAddList[i].SetActive(false);
                }
                else
                {
                    expAddList[i].SetActive(true);
                }
            }

            // Runs to the larger of member count and row count, so every extra row is switched to
            // its placeholder.
            for (int j = 0; j < list.Count || j < teamListObj.Count; j++)
            {
                if (j < list.Count)
                {
                    PTeamMember ts = list[j];

                    GameObject go = null;
                    if (j < teamListObj.Count)
                    {
                        go = teamListObj[j];
                    }
                    else
                    {
                        // The new clone is kept in teamListObj and reused on later updates.
                        go = NGUITools.AddChild(teamListGrid.gameObject, teamListMode);
                        teamListObj.Add(go);
                    }

                    go.FindInChild<UILabel>("name").text = ts.name;
                    go.FindInChild<UILabel>("lvl").text = Singleton<RoleRebornMode>.Instance.GetRebornAndLv((int)ts.lvl) + LanguageManager.GetWord("TeamInfoView_1400");
                    go.FindInChild<UIWidgetContainer>("item").onClick = delegate (GameObject o)
                    {
                        if (ts.id != MeVo.instance.Id)
                        {
                        }
                    };
                    UISprite avatarSpr = go.FindInChild<UISprite>("item/head");
                    avatarSpr.atlas = AtlasManager.Instance.GetAtlas("CommonIcon");
                    // The head sprite is chosen by job from the CommonIcon atlas.
                    avatarSpr.spriteName = RoleMode.Instance.GetPlayerHeadSpriteName(ts.job);
                    go.FindInChild<UILabel>("job").text = PlayerConst.getJobNameById((PlayerConst.PlayerJobConst)ts.job);
                    SysMapVo mapData = BaseDataMgr.instance.GetDataById<SysMapVo>(ts.mapId);
                    // This reads the viewed team's state, and calls mapData.type without a null
                    // check, so every member's mapId must resolve to a map record.
                    if (teamInfo.state == 2 && mapData.type == 5 && mapData.subtype == 8)
                    {
                        //组队竞技
                        go.FindInChild<UILabel>("state").text = ts.id == MeVo.instance.Id ? null : "[09C600]" + LanguageManager.GetWord("TeamInfoView_1500");
                    }
                    else
                    {
                        // The own row has no state text; other rows get a green color-tagged word
                        // when sn is 0 and a plain word otherwise.
                        go.FindInChild<UILabel>("state").text = ts.id == MeVo.instance.Id ? null : ts.sn == 0 ? "[09C600]" + LanguageManager.GetWord("TeamInfoView_1000") : LanguageManager.GetWord("TeamInfoView_1100");
                    }
                    go.FindChild("item/dz").SetActive(ts.pos == 1);

                    Button exitBtn = go.FindInChild<Button>("btn_quit");
                    // Own row reads as quit, other rows as kick for a leader, and no text
                    // otherwise. The click quits and sets isExit, or kicks by member id.
                    exitBtn.label.text = ts.id == MeVo.instance.Id ? LanguageManager.GetWord("TeamInfoView_1200") : meIsLeader ? LanguageManager.GetWord("TeamInfoView_1300") : null;

                    exitBtn.onClick = delegate (GameObject o)
                      {
                          if (ts.id == MeVo.instance.Id)
                          {
                              Singleton<TeamControl>.Instance.QuitTeam();
                              Singleton<TeamMode>.Instance.isExit = true;
                          }
                          else
                          {
                              Singleton<TeamControl>.Instance.KickOther(ts.id);
                          }
                      };
                    // Shown only on the player's own team, on their own row, or on every row when
                    // they lead.
                    exitBtn.SetActive(isMyTeam && (meIsLeader || ts.id == MeVo.instance.Id));

                    go.FindChild("none").SetActive(false);
                }
                else
                {
                    // Empty rows show the placeholder, with the matching marker while state is 1.
                    teamListObj[j].FindChild("none").SetActive(true);
                    teamListObj[j].FindChild("none/onMatch").SetActive(teamInfo.state == 1);
                }
            }
            teamListGrid.Reposition();
        }

        public override void OpenView()
        {
            // Without a team of their own the player is sent to TeamView instead.
            if (Singleton<TeamMode>.Instance.MyTeamInfo == null)
            {
                TeamView.Instance.OpenView(0);
                return;
            }
            OpenView(Singleton<TeamMode>.Instance.MyTeamInfo, Singleton<TeamMode>.Instance.ExpAddRate, true);
        }

        /// <summary>
        /// Opens any team, own or not. The fields must be set before base.OpenView because
        /// HandleAfterOpenView reads them.
        /// </summary>
        public void OpenView(PTeam info, UInt32 exp, bool isMyTeam)
        {
            this.teamInfo = info;
            this.expAdd = exp;
            this.isMyTeam = isMyTeam;
            base.OpenView();
        }
    }
}
