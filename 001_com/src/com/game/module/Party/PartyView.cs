/*
 * Entry panel for the party. On each opening it shows how many of a required item the player
 * holds, a start-status line built from PartyMode.State, and a spinnable preview of the player in
 * a job-based fashion and wing. It refreshes the status line whenever PartyMode raises
 * UPDATE_STATE, and enables the go button only while IsStart is true; the go button changes scene.
 * The view is destroyed on close, and Clear disposes the preview model.
 */
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using com.game.module.map;
using com.game.module.test;
using com.game.Public.Rules;
using com.game.vo;
using System;
using UnityEngine;

namespace com.game.module.Party
{
    class PartyView : BaseView<PartyView>
    {
        /// <summary>
        /// 挂载角色模型的GameObject
        /// </summary>
        RoleDisplay RoleModel;

        /// <summary>
        /// 转动模型
        /// </summary>
        SpinWithMouse modelSpin;
        /// <summary>
        /// Parent under which the loaded model is placed.
        /// </summary>
        GameObject goModelContainer;

        private Button btn_go;
        private UILabel labstartTime;
        private UILabel labneed; 
        private UISprite needSp;

        public override string url
        {
            get { return "UI/Party/PartyView.assetbundle"; }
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
        /// Both arrays are indexed by MeVo.instance.job - 1, so jobs 1 to 3 map to the three
        /// entries; job 2 picks fashion 1023 and wing 2005, and any other job indexes outside the
        /// arrays.
        /// </summary>
        private uint[] fashionIds = new uint[] { 1022, 1023, 1024 };
        private uint[] WingIds = new uint[] { 2004, 2005, 2006 };

        public override int panelID
        {
            get
            {
                return 230;
            }
        }

        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = (GameObject o) =>
            {
                this.CloseView();
            };
            FindInChild<Button>("rule").onClick = (GameObject o) =>
            {
                RulesView.instance.ShowWindow( panelID,null);
            };
            goModelContainer = FindChild("mode");
            modelSpin = FindInChild<SpinWithMouse>("roleBg");
            labstartTime = FindInChild<UILabel>("startTime");
            labneed = FindInChild<UILabel>("need");           
            needSp = FindInChild<UISprite>("need/bg2");
            btn_go = FindInChild<Button>("btn_go");
            btn_go.onClick = OnGo;
        }

        protected override void HandleAfterOpenView()
        {
            needSp.atlas = AtlasManager.Instance.GetAtlas("CommonIcon");
            needSp.spriteName = 300088 + "";
            // Shows the bag count over a need of 1, for example 0/1 when the item is missing.
            labneed.text = GoodsMode.Instance.getGoodsCountInBag(100121, -1) + "/1";
            UpdateState();
            loadRoleMode();
        }

        private void loadRoleMode()
        {
            // A model from an earlier opening is disposed before a new one is built.
            if (RoleModel != null)
                RoleModel.Dispose();
            RoleModel = new RoleDisplay();
            uint fashionId = fashionIds[MeVo.instance.job - 1];
            uint wingId = WingIds[MeVo.instance.job - 1];
            RoleModel.CreateRole(MeVo.instance.job, MeVo.instance.WeaponId, 0, fashionId,
                0, wingId, 0, LoadRoleCallBack, 1);//1是大模型
        }

        private void LoadRoleCallBack(GameObject go)
        {

            // The model loads asynchronously; Unity's overloaded bool check skips the setup once
            // this view's GameObject has been destroyed.
            if (!gameObject)
                return;
            modelSpin.target = RoleModel.GoBase.transform;
            modelSpin.speed = 3;
            if (RoleModel != null && RoleModel.GoBase != null)
            {
                RoleModel.GoBase.transform.parent = goModelContainer.transform;
                NGUITools.SetActive(RoleModel.GoBase, true);
                RoleModel.GoBase.transform.localPosition = Vector3.zero;
                // The model is turned 180 degrees about the vertical axis and moved to the "Mode"
                // layer, then set to the "idel" action with its collider turned off.
                RoleModel.GoBase.transform.localRotation = Quaternion.AngleAxis(180, Vector3.up);
                NGUITools.SetLayer(RoleModel.GoBase, LayerMask.NameToLayer("Mode"));
                RoleModel.GoCloth.GetComponent<ActionMgr>().SetImmediately("idel");
                RoleModel.GoCloth.GetComponent<BoxCollider>().enabled = false;
                RoleModel.ShowHideWeapon(false);
            }
        }

        public override void Clear()
        {
            base.Clear();
            if (RoleModel != null)
                RoleModel.Dispose();
        }

        private void UpdateState()
        {
            // Example: a started state with round 0 shows the PartyView_100 text, round 15 the
            // PartyView_200 text, and round 4 the PartyView_300 text with 4 filled in. No state,
            // or a state of 0 or less, disables the button and shows PartyView_400.
            btn_go.isEnabled = PartyMode.Instance.IsStart;
            if (PartyMode.Instance.IsStart)
            {
                if (PartyMode.Instance.State.round == 0)
                {
                    labstartTime.text = string.Format(LanguageManager.GetWord("PartyView_100"));
                }
                else if (PartyMode.Instance.State.round == 15)
                {
                    labstartTime.text = LanguageManager.GetWord("PartyView_200");
                }
                else
                    labstartTime.text = string.Format(LanguageManager.GetWord("PartyView_300"), PartyMode.Instance.State.round);
            }
            else
                labstartTime.text = LanguageManager.GetWord("PartyView_400");
        }

        #region 逻辑数据
        public override void RegisterUpdateHandler()
        {
            PartyMode.Instance.dataUpdatedWithParam += dataUpdatedWithParam;
        }

        public override void CancelUpdateHandler()
        {
            PartyMode.Instance.dataUpdatedWithParam -= dataUpdatedWithParam;
        }

        private void dataUpdatedWithParam(System.Object sender, int code, object param)
        {
            // Only state changes matter to this view; the fireworks and change-time codes are
            // ignored.
            if (code == PartyMode.UPDATE_STATE)
            {
                UpdateState();
            }
        }
        #endregion

        #region 点击事件
        private void OnGo(GameObject obj)
        {
            MapMode.Instance.changeScene(97103);
        }
        #endregion
    }
}
