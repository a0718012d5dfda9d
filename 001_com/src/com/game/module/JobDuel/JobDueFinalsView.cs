/*
 * Shows the pre-match screen of a job duel, with the player on side 0 and the opponent from
 * JobDuelMode.MyVsData on side 1. OpenView refuses to open without that data, because Init and
 * HandleAfterOpenView read it. The start button is enabled only while the match state is 2; it is
 * set in Init and rechecked on update code 1, and pressing it calls JobDuelControl.IntoMyVs. Each
 * side builds a RoleDisplay whose load callback either attaches the model to that side's
 * SpinWithMouse container or disposes it if the view has already closed.
 */
namespace com.game.module.JobDuel
{
    using Com.Game.Module.Role;
    using com.game;
    using com.game.module.fight;
    using com.game.module.RoleReborn;
    using com.game.module.test;
    using com.game.utils;
    using com.game.vo;
    using DataUpateHandlerWithParam = com.game.module.test.DataUpateHandlerWithParam;
    using Proto;
    using System.Runtime.CompilerServices;
    using UnityEngine;

    internal class JobDueFinalsView : BaseView<JobDueFinalsView>
    {
        private Button btn_start;

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        public override int panelID
        {
            get
            {
                return 0x17a;
            }
        }

        public override string url
        {
            get
            {
                return "UI/JobDuel/JobDueFinalsView.assetbundle";
            }
        }

        public void LoadRoleCallBack(RoleDisplay roleModel, SpinWithMouse spin)
        {
            // Acts only when the model has both its base and cloth objects; otherwise the callback
            // does nothing.
            if ((((roleModel != null) && (roleModel.GoBase != null)) && (roleModel.GoCloth != null)))
            {
                if (!this.IsOpened)
                {
                    // The model finished loading after the view closed, so it is disposed instead
                    // of being placed.
                    roleModel.Dispose();
                    roleModel = null;
                }
                else
                {
                    roleModel.GoBase.transform.parent = spin.transform;
                    NGUITools.SetActive(roleModel.GoBase, true);
                    roleModel.GoBase.transform.localPosition = Vector3.zero;
                    // Centres the model in its container and turns it 180 degrees about the
                    // vertical axis.
                    roleModel.GoBase.transform.localRotation = Quaternion.AngleAxis(180f, Vector3.up);
                    roleModel.GoCloth.GetComponent<ActionMgr>().CheckIsShowCityState(100, 1, true, 0);
                    // The collider is turned off and the model becomes the spin target, so
                    // dragging the container rotates it.
                    roleModel.GoCloth.GetComponent<BoxCollider>().enabled = false;
                    spin.target = roleModel.GoBase.transform;
                }
            }
        }

        private void OnStart(GameObject go)
        {
            Singleton<JobDuelControl>.Instance.IntoMyVs();
        }

        public override void OpenView()
        {
            // Without match data the view is not opened at all.
            if (Singleton<JobDuelMode>.Instance.MyVsData == null)
            {
                return;
            }
            base.OpenView();
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<JobDuelMode>.Instance.dataUpdatedWithParam += new DataUpateHandlerWithParam(this.dataUpdatedWithParam);
        }

        public override void CancelUpdateHandler()
        {
            Singleton<JobDuelMode>.Instance.dataUpdatedWithParam -= new DataUpateHandlerWithParam(this.dataUpdatedWithParam);
        }

        private void dataUpdatedWithParam(object sender, int code, object param)
        {
            if (code == 1)
            {
                // Match state 2 enables start, and any other state disables it.
                this.btn_start.isEnabled = Singleton<JobDuelMode>.Instance.MyVsData.state == 2;
            }
        }
        protected override void Init()
        {
            base.FindInChild<Button>("btn_close").onClick = o => CloseView();
            this.btn_start = base.FindInChild<Button>("btn_start");
            this.btn_start.onClick = new UIWidgetContainer.VoidDelegate(this.OnStart);
            // Sets the starting button state; later changes arrive through update code 1.
            this.btn_start.isEnabled = Singleton<JobDuelMode>.Instance.MyVsData.state == 2;
        }

        protected override void HandleAfterOpenView()
        {
            base.FindInChild<UILabel>("grid/0/lab_title").text = Singleton<RoleRebornMode>.Instance.GetRebornAndLv() + " " + MeVo.instance.Name;
            UILabel label = base.FindInChild<UILabel>("grid/0/lab_fight");
            ulong fightPoint = MeVo.instance.FightPoint;
            // The player's fight point is shown as a raw number, while the opponent's goes through
            // StringUtils.formatFight.
            label.text = fightPoint.ToString();
            base.FindInChild<UILabel>("grid/0/lab_winNum").text = "S" + MeVo.instance.serverId;
            SpinWithMouse myModel = base.FindInChild<SpinWithMouse>("grid/0/modelContianer");
            RoleDisplay myRoleModel = new RoleDisplay();
            // Each lambda captures its own model and container, so each loaded model is attached
            // to its own side.
            myRoleModel.CreateRole(MeVo.instance.job, MeVo.instance.WeaponId, MeVo.instance.WeaponStar, MeVo.instance.fashionId, MeVo.instance.FashionStar, MeVo.instance.WingId, MeVo.instance.WingStar, o => this.LoadRoleCallBack(myRoleModel, myModel), 1, true, 0, false);
            JobDuelMyVsMsg_102_15 myvs = Singleton<JobDuelMode>.Instance.MyVsData;
            base.FindInChild<UILabel>("grid/1/lab_title").text = Singleton<RoleRebornMode>.Instance.GetRebornAndLv((int)myvs.lvl) + " " + myvs.name;
            base.FindInChild<UILabel>("grid/1/lab_fight").text = StringUtils.formatFight(myvs.fightPoint);
            base.FindInChild<UILabel>("grid/1/lab_winNum").text = "S" + myvs.serverId;
            SpinWithMouse theirModel = base.FindInChild<SpinWithMouse>("grid/1/modelContianer");
            RoleDisplay theirRoleModel = new RoleDisplay();
            // The opponent's weapon, fashion and wing stars are passed as 0.
            theirRoleModel.CreateRole(myvs.job, myvs.weapon, 0, myvs.fashion, 0, myvs.wing, 0, o => this.LoadRoleCallBack(theirRoleModel, theirModel), 1, true, 0, false);
        }
    }
}
