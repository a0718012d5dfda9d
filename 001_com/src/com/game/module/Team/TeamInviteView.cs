/*
 * Shows players the user can invite into a team, filtered by friends, guild or nearby players.
 * Opening the view records which tab to switch on once it is shown. Switching a tab on asks
 * TeamControl for candidates, and the list comes back through TeamMode's parameterised update
 * event with code 5. Row objects are pooled: the prefab's template row is the first entry, extra
 * rows are cloned from it, and rows beyond the current data are hidden rather than destroyed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.game.module.test;
using com.game.module.RoleReborn;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using Assets.Scripts.com.game.consts;

namespace com.game.module.Team
{
    class TeamInviteView : BaseView<TeamInviteView>
    {
        private Button btn_close;
        private UIGrid teamListGrid;
        private GameObject teamListMode;
        private UIToggle tog_friend;
        private UIToggle tog_guild;
        private UIToggle tog_near;
        /// <summary>
        /// Pool of row objects. Entry 0 is the template row found in Init, so the pool is never
        /// empty once the view is initialised.
        /// </summary>
        private List<GameObject> teamListObj;
        /// <summary>
        /// Written by OpenView before the base open and read in HandleAfterOpenView to choose the
        /// initial tab.
        /// </summary>
        private ToggleType type;

        public enum ToggleType
        {
            Friend,
            Guild,
            Near
        }

        public TeamInviteView()
        {
            teamListObj = new List<GameObject>();
        }

        public override string url
        {
            get
            {
                return "UI/team/TeamInviteView.assetbundle";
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
            btn_close = FindInChild<Button>("btn_close");
            btn_close.onClick = delegate (GameObject o)
            {
                CloseView();
            };

            teamListGrid = FindInChild<UIGrid>("teamlist/grid");
            // The scroll view resets whenever the grid repositions, so a list that became shorter
            // does not stay scrolled past its end.
            teamListGrid.onReposition = FindInChild<UIScrollView>("teamlist").ResetPosition;
            teamListMode = FindChild("teamlist/grid/0");
            teamListObj.Add(teamListMode);

            tog_friend = FindInChild<UIToggle>("function/tog_friend");
            tog_friend.onStateChange = OnFunction;
            tog_guild = FindInChild<UIToggle>("function/tog_guild");
            tog_guild.onStateChange = OnFunction;
            tog_near = FindInChild<UIToggle>("function/tog_near");
            tog_near.onStateChange = OnFunction;

            // All three toggles start off, so the later assignment of true in HandleAfterOpenView
            // is a change from off to on.
            tog_friend.value = tog_guild.value = tog_near.value = false;
        }

        /// <summary>
        /// 切换不同类型 请求不同数据源
        /// </summary>
        /// <param name="state"></param>
        private void OnFunction(bool state)
        {
            // All three toggles share this handler, so UIToggle.current tells which one raised the
            // change.
            UIToggle tog = UIToggle.current;
            // Only the toggle being switched on sends a request; the one switching off is ignored.
            if (state)
            {
                if (tog == tog_friend)
                {
                    Singleton<TeamControl>.Instance.GetAvailInviteFriend();
                }
                else if (tog == tog_guild)
                {
                    Singleton<TeamControl>.Instance.GetAvailInviteGuild();
                }
                else if (tog == tog_near)
                {
                    Singleton<TeamControl>.Instance.GetAvailInviteNear();
                }
            }
        }

        /// <summary>
        /// Hides the base OpenView so the tab choice is stored before opening. Callers that omit
        /// the argument get the Friend tab.
        /// </summary>
        public new void OpenView(ToggleType type = ToggleType.Friend)
        {
            this.type = type;
            base.OpenView();
        }

        protected override void HandleAfterOpenView()
        {
            switch (type)
            {
                case ToggleType.Friend:
                    tog_friend.value = true;
                    break;
                case ToggleType.Guild:
                    tog_guild.value = true;
                    break;
                case ToggleType.Near:
                    tog_near.value = true;
                    break;
            }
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
            // Other update codes are ignored. The param must be a List of PTeamApply, or the cast
            // throws InvalidCastException.
            if (code == 5)
            {
                List<PCustomDataType.PTeamApply> list = (List<PCustomDataType.PTeamApply>)param;
                UpdateTeamList(list);
            }
        }

        private void UpdateTeamList(List<PCustomDataType.PTeamApply> list)
        {
            // Runs to the larger of the two counts. With 3 entries and 5 pooled rows, rows 0 to 2
            // are filled and rows 3 to 4 are hidden. With 7 entries and 5 rows, two new clones are
            // added and filled.
            for (int i = 0; i < list.Count || i < teamListObj.Count; i++)
            {
                if (i < list.Count)
                {
                    PCustomDataType.PTeamApply ts = list[i];
                    GameObject obj = null;
                    if (i < teamListObj.Count)
                    {
                        obj = teamListObj[i];
                    }
                    else
                    {
                        // Clones the template row under the grid and keeps it in the pool for
                        // later refreshes.
                        obj = NGUITools.AddChild(teamListGrid.gameObject, teamListMode);
                        teamListObj.Add(obj);
                    }
                    obj.SetActive(true);

                    NGUITools.FindInChild<UILabel>(obj, "name").text = ts.name;
                    NGUITools.FindInChild<UILabel>(obj, "lvl").text = Singleton<RoleRebornMode>.Instance.GetRebornAndLv((int)ts.lvl) + LanguageManager.GetWord("TeamInviteView_100");
                    UISprite spHead = NGUITools.FindInChild<UISprite>(obj, "item/head");
                    spHead.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
                    spHead.spriteName = Singleton<RoleMode>.Instance.GetPlayerHeadSpriteName(ts.job);
                    NGUITools.FindInChild<UILabel>(obj, "job").text = PlayerConst.getJobNameById((PlayerConst.PlayerJobConst)ts.job);
                    // Assigning onClick replaces any earlier handler, so a reused row never keeps
                    // a previous player's invite. The closure captures this iteration's ts.
                    NGUITools.FindInChild<Button>(obj, "btn_inv").onClick = delegate(GameObject o)
                    {
                        Singleton<TeamControl>.Instance.Invite(4, ts.id);
                    };
                }
                else
                {
                    teamListObj[i].SetActive(false);
                }
            }
            // Lays out the active rows after the changes, which also fires the scroll reset set up
            // in Init.
            teamListGrid.Reposition();
        }
    }
}
