/*
 * Result popup opened through OpenView with a reward list and a best flag. It records the wing,
 * fashion, mount and pet ids from the list, picks one of two texts by the flag, and previews
 * either the pet form or the player wearing those items. The model loads asynchronously, and both
 * load paths end in LoadRoleCallBack, which parents, turns, layers and scales it. Update closes
 * the view five real-time seconds after opening; closing destroys the view, and Clear disposes the
 * model.
 */
using Com.Game.Module.Role;
using com.game.data;
using com.game.manager;
using com.game.module.map;
using com.game.module.test;
using com.game.vo;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using PCustomDataType;
using System.Collections.Generic;
using UnityEngine;

namespace com.game.module.Party
{
    class PartyWinView : BaseView<PartyWinView>
    {
        /// <summary>
        /// 挂载角色模型的GameObject
        /// </summary>
        RoleDisplay RoleModel;

        /// <summary>
        /// 转动模型
        /// </summary>
        SpinWithMouse modelSpin;
        GameObject goModelContainer;

        private UILabel desc;

        private uint fashionId;
        private uint wingId;
        private uint mountId;
        private uint petId;

        /// <summary>
        /// Realtime deadline set on each opening; using realtimeSinceStartup keeps the five seconds
        /// independent of Time.timeScale.
        /// </summary>
        private float closeTime;

        public override string url
        {
            get
            {
                return "UI/Party/PartyWinView.assetbundle";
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
            FindInChild<Button>("btn_close").onClick = (GameObject o) =>
            {
                this.CloseView();
            };

            goModelContainer = FindChild("mode");
            modelSpin = FindInChild<SpinWithMouse>("roleBg");
            desc = FindInChild<UILabel>("desc");
        }

        protected override void HandleAfterOpenView()
        {
            closeTime = Time.realtimeSinceStartup + 5;
            loadRoleMode();
            if(isBest)
                desc.text = LanguageManager.GetWord("PartyWinView_100");
            else
                desc.text = LanguageManager.GetWord("PartyWinView_200");
        }

        private void loadRoleMode()
        {
            if (RoleModel != null)
                RoleModel.Dispose();
            RoleModel = new RoleDisplay();
            // A pet id takes precedence: the pet form is shown, and the fashion, wing and mount
            // are not used.
            if(petId>0)
            {
                PlayerVo vo = new PlayerVo();
                // The pet path reports back through ChangeBodyCallback, which forwards to
                // LoadRoleCallBack.
                vo.ModelLoadCallBack = ChangeBodyCallback;
                DisplayCreater.SetPetChangeVo(vo, petId);
                RoleModel.SetVo(vo);
            }
            else
            {
                (RoleModel as RoleDisplay).CreateRole(MeVo.instance.job, 0, 0, fashionId,
                0, wingId, 0, LoadRoleCallBack, 1);
                // The mount is applied after CreateRole, with its size taken from the mount
                // record's image_size.
                if (mountId > 0)
                {
                    SysMount mountData = BaseDataMgr.instance.GetDataById<SysMount>(mountId);
                    RoleModel.ChangeMount(mountId, 3, 0, (uint)mountData.image_size);
                }
            }
        }

        private void ChangeBodyCallback(BaseDisplay player)
        {
            LoadRoleCallBack(null);
        }

        private void LoadRoleCallBack(GameObject go)
        {

            if (!gameObject)
                return;
            modelSpin.target = RoleModel.GoBase.transform;
            modelSpin.speed = 3;
            if (RoleModel != null && RoleModel.GoBase != null)
            {
                RoleModel.GoBase.transform.parent = goModelContainer.transform;
                NGUITools.SetActive(RoleModel.GoBase, true);
                RoleModel.GoBase.transform.localPosition = UnityEngine.Vector3.zero;
                RoleModel.GoBase.transform.localRotation = Quaternion.AngleAxis(180, Vector3.up);
                NGUITools.SetLayer(RoleModel.GoBase, UnityEngine.LayerMask.NameToLayer("Mode"));
                RoleModel.ShowHideWeapon(false);
                if (RoleModel.GoCloth)
                {
                    ActionMgr am = RoleModel.GoCloth.GetComponent<ActionMgr>();
                    if (am)
                        am.SetImmediately("idel");
                    BoxCollider bc = RoleModel.GoCloth.GetComponent<BoxCollider>();
                    if (bc)
                        bc.enabled = false;
                    // The cloth object is hidden whenever a mount is set.
                    RoleModel.GoCloth.SetActive(mountId == 0);
                }
                if (mountId > 0)
                {
                    // With a mount, this replaces the 180-degree turn above with 270 degrees.
                    RoleModel.GoBase.transform.localRotation = Quaternion.AngleAxis(270, UnityEngine.Vector3.up);
                }
                if (petId > 0)
                {
                    SysTrumpVo petData = BaseDataMgr.instance.GetDataById<SysTrumpVo>(petId);
                    // image_size acts as a percentage: a value of 150 scales the model to 1.5
                    // times its current size.
                    RoleModel.GoBase.transform.localScale *= petData.image_size * 0.01f;
                }
            }
        }

        public override void Clear()
        {
            base.Clear();
            if (RoleModel != null)
                RoleModel.Dispose();
        }

        public override void Update()
        {
            // Checked every frame, so the view closes itself once the deadline passes even if the
            // close button is never used.
            if (Time.realtimeSinceStartup > closeTime)
            {
                CloseView();
            }            
        }

        private bool isBest;
        /// <summary>
        /// Keys: 1 wings, 2 fashion, 3 mount, 4 pet; other keys are ignored. Ids not in the list
        /// are reset to 0 on each opening.
        /// </summary>
        public void OpenView(List<PKeyValue> list, bool isBest)
        {
            // Every field that HandleAfterOpenView reads is assigned before base.OpenView runs.
            this.isBest = isBest;
            wingId = fashionId = mountId = petId = 0;
            foreach(PKeyValue o in list)
            {
                // If a key appears more than once, the later entry wins.
                switch(o.key)
                {
                    case 1:
                        wingId = o.val;
                        break;
                    case 2:
                        fashionId = o.val;
                        break;
                    case 3:
                        mountId = o.val;
                        break;
                    case 4:
                        petId = o.val;
                        break;
                }
               
            }
            base.OpenView();
        }
    }
}
