/*
 * Shows the players applying to join the player's team, with agree and refuse buttons per
 * applicant, a clear button and an auto-join toggle. Opening the view sets the toggle from
 * TeamMode and asks TeamControl for the list. Rows are drawn only when TeamMode raises
 * dataUpdatedWithParam with ControlType.TeamApplyList, which the view listens for while its
 * handler is registered. Rows come from a pool seeded with the prefab's hidden template row.
 */
using System.Collections.Generic;
using com.game.module.RoleReborn;
using com.game.module.test;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using PCustomDataType;
using UnityEngine;

namespace com.game.module.Team
{
    class TeamAppliedListView : BaseView<TeamAppliedListView>
    {
        UIGrid teamListGrid;
        GameObject teamListMode;
        /// <summary>
        /// Row pool: index 0 is the template, and later rows are template clones added on demand
        /// and kept for reuse, never removed.
        /// </summary>
        List<GameObject> teamListObj = new List<GameObject>();

        UIToggle togAuto;

        public override string url
        {
            get
            {
                return "UI/team/TeamAppliedListView.assetbundle";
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
            // Every grid reposition resets the scroll view, so a changed row count does not leave
            // it scrolled past its content.
            teamListGrid.onReposition = FindInChild<UIScrollView>("teamlist").ResetPosition;
            teamListMode = FindChild("teamlist/grid/0");
            teamListMode.SetActive(false);
            teamListObj.Add(teamListMode);

            togAuto = FindInChild<UIToggle>("auto");
            togAuto.onStateChange = OnAuto;

            FindInChild<Button>("btn_clear").onClick = (o) => { Singleton<TeamControl>.Instance.ClearApplyList(); };
        }

        /// <summary>
        /// If the team info view is open, closing this view tells it to update its auto-join
        /// display, because the toggle here may have changed the setting.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            if (Singleton<TeamInfoView>.Instance.IsOpened)
            {
                Singleton<TeamInfoView>.Instance.UpdateAuto();
            }
        }

        void OnAuto(bool state)
        {
            Singleton<TeamControl>.Instance.SetAutoJoin(state);
        }

        protected override void HandleAfterOpenView()
        {
            togAuto.value = Singleton<TeamMode>.Instance.MyTeamInfo.autoJoin;
            Singleton<TeamControl>.Instance.GetApplyList();
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<TeamMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
        }

        public override void CancelUpdateHandler()
        {
            // Must mirror RegisterUpdateHandler, or the singleton TeamMode keeps calling this
            // view's handler.
            Singleton<TeamMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
        }

        private void DataUpdatedWithParam(object sender, int code, object param)
        {
            if (code == (int)ControlType.TeamApplyList)
            {
                // For this code, param is taken to be a List<PTeamApply>.
                var datas = (List<PTeamApply>)param;

                UpdateTeamList(datas);
            }
        }

        private void UpdateTeamList(List<PTeamApply> list)
        {
            // Runs to the larger of the list count and the pool size. Rows within the list are
            // filled, reusing pooled rows first and cloning the template for the rest, and any
            // rows left over are hidden. For example, 3 applicants with a pool of 1 reuse the
            // template and clone 2 rows; a later list of 1 hides rows 1 and 2.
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

                    obj.FindInChild<UILabel>("name").text = info.name;

                    // Combines the reborn tier and level text from RoleRebornMode with a localized
                    // suffix.
                    obj.FindInChild<UILabel>("lvl").text = Singleton<RoleRebornMode>.Instance.GetRebornAndLv((int)info.lvl) + LanguageManager.GetWord("TeamAppliedListView_100");

                    var headSprite = obj.FindInChild<UISprite>("item/head");
                    headSprite.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
                    headSprite.spriteName = Singleton<RoleMode>.Instance.GetPlayerHeadSpriteName(info.job);
                    obj.FindInChild<UILabel>("job").text = Assets.Scripts.com.game.consts.PlayerConst.getJobNameById((Assets.Scripts.com.game.consts.PlayerConst.PlayerJobConst)info.job);

                    // The handlers are assigned, not added, so a reused row drops its previous
                    // applicant's handlers. Info is declared per iteration, so each button answers
                    // for its own applicant id.
                    obj.FindInChild<Button>("btn_agree").onClick = o => Singleton<TeamControl>.Instance.AnswerApply(info.id, true);
                    obj.FindInChild<Button>("btn_refuse").onClick = o => Singleton<TeamControl>.Instance.AnswerApply(info.id, false);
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
