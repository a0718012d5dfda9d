/*
 * Shows pending invitations for the player to join other teams, each with the target map, inviter
 * details and agree and refuse buttons. The data is TeamMode.InviteList, drawn on open and redrawn
 * whenever TeamMode raises dataUpdatedWithParam with ControlType.InviteList. Agree, refuse and
 * clear edit a list in place and redraw at once, without waiting for another update. Rows are
 * pooled: the hidden template row at index 0 plus clones that are reused and hidden rather than
 * removed.
 */
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.vo;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace com.game.module.Team
{
    class TeamBeInviteView : BaseView<TeamBeInviteView>
    {
        UIGrid teamListGrid;
        GameObject teamListMode;
        List<GameObject> teamListObj = new List<GameObject>();

        public override string url
        {
            get
            {
                return "UI/team/TeamBeInviteView.assetbundle";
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


        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = (o) => { CloseView(); };

            teamListGrid = FindInChild<UIGrid>("teamlist/grid");
            // Resets the scroll view after each reposition so a shorter list does not stay
            // scrolled out of range.
            teamListGrid.onReposition = FindInChild<UIScrollView>("teamlist").ResetPosition;
            teamListMode = FindChild("teamlist/grid/0");
            teamListMode.SetActive(false);
            teamListObj.Add(teamListMode);

            // Clears the shared TeamMode.InviteList itself, so every other reader of that list
            // sees it empty too, then redraws to hide all rows.
            FindInChild<Button>("btn_clear").onClick = (o) => { Singleton<TeamMode>.Instance.InviteList.Clear(); UpdateTeamList(Singleton<TeamMode>.Instance.InviteList); };
        }

        protected override void HandleAfterOpenView()
        {
            // Passes TeamMode's own list, so the agree and refuse handlers built from it later
            // edit that shared list.
            UpdateTeamList(Singleton<TeamMode>.Instance.InviteList);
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
            if (code == (int)ControlType.InviteList)
            {
                // For this code, param is taken to be a List of TeamInviteMsg_50_4, and its
                // buttons later edit that list object.
                var datas = (List<Proto.TeamInviteMsg_50_4>)param;
                UpdateTeamList(datas);
            }
        }

        private void UpdateTeamList(List<Proto.TeamInviteMsg_50_4> list)
        {
            // Loops to the larger of the list count and the pool size. Entries fill reused or
            // newly cloned rows, and surplus rows are hidden.
            for (int i = 0; i < list.Count || i < teamListObj.Count; i++)
            {
                if (i < list.Count)
                {
                    var info = list[i];
                    var obj = (GameObject)null;
                    if (i < teamListObj.Count)
                    {
                        obj = teamListObj[i];
                    }
                    else
                    {
                        obj = NGUITools.AddChild(teamListGrid.gameObject, teamListMode);
                        teamListObj.Add(obj);
                    }
                    obj.SetActive(true);

                    // A mapId of 0 means no target map and shows a localized word. Any other id is
                    // looked up in the SysMapVo table for its name.
                    if (info.mapId == 0)
                    {
                        obj.FindInChild<UILabel>("target").text = LanguageManager.GetWord("TeamInfoView_100");
                    }
                    else
                    {
                        var map = BaseDataMgr.instance.GetDataById<SysMapVo>(info.mapId);
                        obj.FindInChild<UILabel>("target").text = map.name;
                    }

                    obj.FindInChild<UILabel>("name").text = info.name;

                    // The level is shown as plain text, for example lvl 45 shows "Lv.45", with no
                    // reborn formatting.
                    obj.FindInChild<UILabel>("lvl").text = "Lv." + info.lvl;

                    var headSprite = obj.FindInChild<UISprite>("item/head");
                    headSprite.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
                    headSprite.spriteName = Singleton<RoleMode>.Instance.GetPlayerHeadSpriteName(info.job);
                    obj.FindInChild<UILabel>("job").text = Assets.Scripts.com.game.consts.PlayerConst.getJobNameById((Assets.Scripts.com.game.consts.PlayerConst.PlayerJobConst)info.job);

                    // Sends teamId and mapId, then removes every entry with that teamId and
                    // redraws, which rebinds the remaining rows' buttons. For example, [A, B, A2]
                    // where A and A2 share a team becomes [B]: row 0 shows B and rows 1 and 2 are
                    // hidden.
                    obj.FindInChild<Button>("btn_agree").onClick = o =>
                    {
                        Singleton<TeamControl>.Instance.AgreeInvite(info.teamId, info.mapId);
                        list.RemoveAll(ti => ti.teamId == info.teamId);
                        UpdateTeamList(list);
                    };
                    obj.FindInChild<Button>("btn_refuse").onClick = o =>
                    {
                        // Refusing sends the team and the inviting role id, then drops every
                        // invitation from that team in the same way agree does.
                        Singleton<TeamControl>.Instance.TeamRejectInvite(info.teamId, info.roleId);
                        list.RemoveAll(ti => ti.teamId == info.teamId);
                        UpdateTeamList(list);
                    };

                }
                else
                {
                    teamListObj[i].SetActive(false);
                }

            }
            teamListGrid.Reposition();
        }
    }
}
