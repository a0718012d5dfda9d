/*
 * Shows the pending login gift popup. The reward id held by ActivityMode selects a SysLoginGiftVo
 * row, and the view draws it in one of two layouts: a rotatable role model beside the gift item,
 * or a single centred item icon with its coloured name. OpenView will not open the view while the
 * reward id is 0, and updateReward closes it once the id becomes 0. The get button only asks
 * ActivityMode to claim the gift. DataUpdated then redraws the view from the next row. The model
 * loads asynchronously: loadRoleMode builds a RoleDisplay, LoadRoleCallBack parents and poses it,
 * and Clear disposes it.
 */
using Com.Game.Module.Activity;
using Com.Game.Module.Role;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using UnityEngine;

namespace com.game.module.Activity
{
    class LoginGiftView : BaseView<LoginGiftView>
    {
        public override string url
        {
            get
            {
                return "UI/GoodsSend/GoodsSendView.assetbundle";
            }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        public override ViewType viewType
        {
            get
            {
                return ViewType.CityView;
            }
        }

        private GameObject goItemReward; // 单个物品
        private GameObject goModelContainer;
        private Button btnGet;
        private ItemContainer itemReward;
        private ItemContainer itemGift;
        private UILabel labelTips;
        private UILabel labelDesc;
        private UILabel labelItemName;
        private SysLoginGiftVo vo;
        /// <summary>
        /// Starting x positions of the button and the description, captured in Init. The model
        /// layout restores them after the item-only layout has moved both to x 0.
        /// </summary>
        private float posXBtn;
        private float posXLabelDesc;

        private SpinWithMouse modelSpin;
        private RoleDisplay RoleModel;

        /// <summary>
        /// Matches vo.model_type. Wing and Fashion change what loadRoleMode dresses the role in.
        /// Mount also swaps in a mount and hides the clothing children in the callback. Pet has no
        /// branch here, so the role keeps the player's own fashion and wing.
        /// </summary>
        private enum ModelType
        {
            Wing = 1,
            Fashion = 2,
            Mount = 3,
            Pet = 4,
        }
 
        protected override void Init()
        {
            goItemReward = FindChild("itemReward");
            goModelContainer = FindChild("modelContainer");
            btnGet = this.FindInChild<Button>("btn_equip");
            btnGet.onClick = onBtnGet;
            posXBtn = btnGet.transform.localPosition.x;

            itemReward = FindChild("itemReward/item").AddMissingComponent<ItemContainer>().initContainer();
            itemGift = FindChild("reward").AddMissingComponent<ItemContainer>().initContainer();

            labelTips = this.FindInChild<UILabel>("tips");
            labelTips.fontSize = 18;
            labelDesc = this.FindInChild<UILabel>("desc");
            labelItemName = this.FindInChild<UILabel>("itemReward/itemName");

            modelSpin = this.FindInChild<SpinWithMouse>("roleBg");
            // Read after the lookups above, because both saved positions are needed before
            // updateReward first repositions anything.
            posXLabelDesc = labelDesc.transform.localPosition.x;

            this.FindInChild<UILabel>("title").text = LanguageManager.GetWord("LoginGiftView_100");
            this.FindInChild<Button>("btn_close").onClick = delegate (GameObject o)
            {
                CloseView();
            };
        }

        /// <summary>
        /// Sends the claim request only. The view is redrawn later, when ActivityMode raises
        /// dataUpdated with UPDATE_LOGIN_REWARD_ID.
        /// </summary>
        private void onBtnGet(GameObject go)
        {
            Singleton<ActivityMode>.Instance.GetLoginReward();
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<ActivityMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<ActivityMode>.Instance.dataUpdated -= DataUpdated;
        }

        protected override void HandleAfterOpenView()
        {
            updateReward();
        }

        public override void DataUpdated(object sender, int code)
        {
            // Ignores every other ActivityMode notification and any other sender.
            if (sender == Singleton<ActivityMode>.Instance && code == ActivityMode.UPDATE_LOGIN_REWARD_ID)
            {
                updateReward();
            }
        }

        private void updateReward()
        {
            var rewardId = Singleton<ActivityMode>.Instance.LoginRewardId;
            // A reward id of 0 means no gift is pending, so the popup closes itself.
            if (rewardId == 0)
            {
                CloseView();
                return;
            }
            vo = BaseDataMgr.instance.GetDataById<SysLoginGiftVo>(rewardId);
            // If the config has no row for this id, the view stays as it was last drawn.
            if (vo == null)
            {
                return;
            }
            labelTips.text = string.Format(LanguageManager.GetWord("LoginGiftView_200"), vo.id);
            // Each reward entry is read as goods id at index 0 and count at index 1. With more
            // than one entry the row is per job, so job 2 uses reward[1]. A single entry is shared
            // by all jobs.
            var itemReward = vo.reward.Length > 1 ? vo.reward[MeVo.instance.job - 1] : vo.reward[0];
            // The gift can be claimed once the login day reaches the row's day id. Otherwise the
            // description shows the days still to go: id 5 with LoginDay 3 shows 2, and the button
            // is disabled.
            if (vo.id <= Singleton<ActivityMode>.Instance.LoginDay)
            {
                labelDesc.text = string.Empty;
                btnGet.label.text = LanguageManager.GetWord("LoginGiftView_300");
                btnGet.isEnabled = true;
            }
            else
            {
                labelDesc.text = string.Format(ColorUtils.GetColorText("[ffffff]", LanguageManager.GetWord("LoginGiftView_400")), vo.id - Singleton<ActivityMode>.Instance.LoginDay);
                btnGet.label.text = LanguageManager.GetWord("LoginGiftView_500");
                btnGet.isEnabled = false;
            }
            // A row with model ids uses the model layout. An empty model array uses the item-only
            // layout.
            if (vo.model.Length > 0)
            {
                loadRoleMode();
                if (vo.model_type == (uint)ModelType.Mount)
                {
                    RoleModel.IsCheckShowMount = false;
                    // For mounts, model[0] is passed as the mount id and also used to derive the
                    // grade.
                    RoleModel.ChangeMount(vo.model[0], MountMode.GetGradeFromStar(vo.model[0]), 0, 0);
                }
                itemGift.SetActive(true);
                Tools.SetLocalPos(btnGet.transform, posXBtn);
                Tools.SetLocalPos(labelDesc.transform, posXLabelDesc);
                goItemReward.SetActive(false);
                itemGift.setGoods(itemReward[0]);
                itemGift.setItemCount(itemReward[1], true);
                itemGift.updateGoodsSprite();
                modelSpin.gameObject.SetActive(true);
                goModelContainer.SetActive(true);
            }
            else
            {
                goItemReward.SetActive(true);
                itemGift.SetActive(false);
                modelSpin.gameObject.SetActive(false);
                goModelContainer.SetActive(false);
                Tools.SetLocalPos(btnGet.transform, 0);
                Tools.SetLocalPos(labelDesc.transform, 0);

                this.itemReward.setGoods(itemReward[0]);
                this.itemReward.setItemCount(itemReward[1], true);
                this.itemReward.updateGoodsSprite();

                string color;
                string quality;
                // The two outputs of GetNameColor are combined to build the coloured name label
                // under the single item.
                GoodsConst.GetNameColor(itemReward[0], out color, out quality);
                labelItemName.text = ColorUtils.GetColorText(quality, color);
            }
        }

        /// <summary>
        /// Keeps the popup from opening while no gift is pending.
        /// </summary>
        public override void OpenView()
        {
            if (Singleton<ActivityMode>.Instance.LoginRewardId == 0)
            {
                return;
            }
            base.OpenView();
        }

        /// <summary>
        /// Disposes any earlier model so repeated redraws do not stack displays. It starts from the
        /// player's current fashion and wing ids. A Wing row replaces the wing id with model[0]. A
        /// Fashion row has one id per job, so it picks model[job - 1].
        /// </summary>
        private void loadRoleMode()
        {
            if (RoleModel != null)
            {
                RoleModel.Dispose();
            }
            RoleModel = new RoleDisplay();
            var roleId = MeVo.instance.fashionId;
            var wingId = MeVo.instance.WingId;
            var modelType = (ModelType)vo.model_type;
            if (modelType == ModelType.Wing)
            {
                wingId = vo.model[0];
            }
            else if (modelType == ModelType.Fashion)
            {
                roleId = vo.model[MeVo.instance.job - 1];
            }
            RoleModel.CreateRole(MeVo.instance.job, MeVo.instance.WeaponId, 0, roleId, 0, wingId, 0, LoadRoleCallBack, 1, true);
        }

        /// <summary>
        /// Runs when the asynchronous model load finishes. The view may have been destroyed by
        /// then, in which case nothing is touched.
        /// </summary>
        void LoadRoleCallBack(GameObject go)
        {
            if (gameObject == null)
            {
                return;
            }
            modelSpin.target = RoleModel.GoBase.transform;
            modelSpin.speed = 3f;
            if (RoleModel != null && RoleModel.GoBase != null)
            {
                RoleModel.GoBase.transform.parent = goModelContainer.transform;
                NGUITools.SetActive(RoleModel.GoBase, true);
                RoleModel.GoBase.transform.localPosition = Vector3.zero;
                // Turns the model 180 degrees about the up axis. Mount rows override this with 230
                // below.
                RoleModel.GoBase.transform.localRotation = Quaternion.AngleAxis(180, Vector3.up);
                NGUITools.SetLayer(RoleModel.GoBase, LayerMask.NameToLayer("Mode"));
                RoleModel.GoCloth.GetComponent<ActionMgr>().SetImmediately("idel");
                // Plays the "idel" action right away and turns off the clothing collider.
                RoleModel.GoCloth.GetComponent<BoxCollider>().enabled = false;

                if (vo.model_type == (uint)ModelType.Mount)
                {
                    // For mount rows, every child under the clothing object is hidden.
                    for (int i = 0; i < RoleModel.GoCloth.transform.childCount; i++)
                    {
                        RoleModel.GoCloth.transform.GetChild(i).gameObject.SetActive(false);
                    }
                    RoleModel.GoBase.transform.localRotation = Quaternion.AngleAxis(230, Vector3.up);
                }
            }
        }

        public override void Clear()
        {
            base.Clear();
            // Releases the model built by loadRoleMode. A load still in flight then hits the
            // gameObject check in LoadRoleCallBack.
            if (RoleModel != null)
            {
                RoleModel.Dispose();
            }
        }
    }
}
