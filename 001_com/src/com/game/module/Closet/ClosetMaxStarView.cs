/*
 * Previews the wardrobe item selected in ClosetView: its name, one star attribute, its base
 * attribute after 12 strengthen steps, its icon and a spinnable role model wearing it.
 * HandleAfterOpenView fills the labels from the item config, then rebuilds the model, which
 * arrives through a callback that hands it to the spin control and places it. Clear and each
 * reload dispose the previous model first.
 */
using UnityEngine;
using Com.Game.Module.Role;
using Assets.Scripts.com.game.consts;
using com.game.data;
using com.game.Public.core;
using com.game.module.test;
using com.game.manager;
using com.game.vo;
using com.game.module.Closet;
using Com.Game.Module.Manager;

namespace Com.Game.Module.Closet
{
    class ClosetMaxStarView : BaseView<ClosetMaxStarView>
    {
        UILabel txt;
        SpinWithMouse modelSpin;
        GameObject m_ItemGO;
        private ItemContainer m_ItemContainer;
        private UILabel lab_name;
        private UILabel lab_attr1, lab_attr2;
        private Com.Game.Module.Role.RoleDisplay RoleModel;

        #region 覆盖函数
        public override bool isDestroy { get { return false; } }
        protected override void Init()
        {
            FindInChild<Button>("window/btn_close").onClick = e => CloseView();
            txt = FindInChild<UILabel>("window/attr");
            modelSpin = FindInChild<SpinWithMouse>("roleBg");
            m_ItemGO = FindChild("window/right/item");
            lab_name = FindInChild<UILabel>("window/right/lab_name");
            m_ItemContainer = m_ItemGO.AddComponent<ItemContainer>();
            m_ItemContainer.initContainer();
            lab_attr1 = FindInChild<UILabel>("window/right/lab_attr1");
            lab_attr2 = FindInChild<UILabel>("window/right/lab_attr2");
        }

        protected override void HandleAfterOpenView()
        {
            InitInfo();
        }
        #endregion

        #region 函数实现
        void InitInfo()
        {
            SysWardrobeVo sysClosetVo = BaseDataMgr.instance.GetDataById<SysWardrobeVo>(Singleton<ClosetView>.Instance.curSelectId);
            if (sysClosetVo == null) return;
            lab_name.text = sysClosetVo.name;
            foreach(var v in sysClosetVo.star_att)
            {
                // Only the first star attribute entry whose leading value is 12 is shown, using
                // its values at positions 1 to 3.
                if(v[0]==12u)
                {
                    lab_attr2.text = string.Format("{0}+{1}", VoUtils.GetRoleAttr((int)v[1]), VoUtils.GetAttrValue(v[1], v[2], v[3]));
                    break;
                }
            }

            PropertyConst attrType = (PropertyConst)sysClosetVo.att[0];
            // The attribute type comes from att[0]; its value is summed over 12 strengthen steps.
            uint attr = GetClosetBaseAttr(sysClosetVo, (byte)12);
            lab_attr1.text = VoUtils.RoleAttrFormat(attrType, attr);
            Singleton<ItemManager>.Instance.InitItemToObj(m_ItemGO, sysClosetVo.id, 4);
            loadRoleMode();
        }

        /// <summary>
        /// Adds the first strenLv increments in str to the base att[1]: base 100 with steps 5, 5
        /// and 10 at level 3 gives 120. str must hold at least strenLv entries.
        /// </summary>
        public uint GetClosetBaseAttr(SysWardrobeVo sysClosetVo, byte strenLv)
        {
            uint attr = sysClosetVo.att[1];

            for (int i = 0; i < strenLv; i++)
            {
                attr = attr + sysClosetVo.str[i];
            }
            return attr;
        }

        //--------------------------------------角色模型部-----------------------------
        void loadRoleMode()//装备模型 as new
        {
            // The old model is disposed first, so RoleModel is null at the check below and a new
            // display is built each time.
            destoryModel();
            if (RoleModel == null)
            {
                // The owned entry supplies the strengthen level for the model, so the item must be
                // in the player's wardrobe.
                PCustomDataType.PWardrobe tmpWardrobe = Singleton<ClosetMode>.Instance.getMyWardrobe(Singleton<ClosetView>.Instance.curSelectId);
                RoleModel = new RoleDisplay();
                // A wing preview keeps the player's fashion and puts the selected id in the wing
                // slot; otherwise the selected id takes the fashion slot and the player's wing is
                // kept.
                if (Singleton<ClosetView>.Instance.closetTogType == ClosetDataType.wing)//翅膀
                {
                    RoleModel.CreateRole(MeVo.instance.job, MeVo.instance.WeaponId, MeVo.instance.WeaponStar, MeVo.instance.fashionId, MeVo.instance.FashionStar, Singleton<ClosetView>.Instance.curSelectId, tmpWardrobe.strenLvl, LoadRoleCallBack);
                }
                else//时装
                {
                    RoleModel.CreateRole(MeVo.instance.job, MeVo.instance.WeaponId, MeVo.instance.WeaponStar, Singleton<ClosetView>.Instance.curSelectId, tmpWardrobe.strenLvl, MeVo.instance.WingId, MeVo.instance.WingStar, LoadRoleCallBack);
                }
            }
        }

        public void destoryModel()
        {
            if (RoleModel != null)
            {
                RoleModel.Dispose();
                RoleModel = null;
            }
        }

        public override void Clear()
        {
            destoryModel();
        }
        private void LoadRoleCallBack(GameObject go)
        {
            // The model can finish loading after the view is gone; then nothing is attached.
            if (gameObject == null)
            {
                return;
            }
            modelSpin.target = RoleModel.GoBase.transform;
            modelSpin.speed = 3;
            SetModel();
        }
        private void SetModel()
        {
            if (RoleModel != null && RoleModel.GoBase != null)
            {
                // Parenting under the spin node lets dragging turn the model; it is reset to the
                // node's origin, turned 180 degrees about the vertical axis, put on the Mode
                // layer, set to idle at once and its cloth collider disabled.
                RoleModel.GoBase.transform.parent = modelSpin.transform;
                NGUITools.SetActive(RoleModel.GoBase, true);
                RoleModel.GoBase.transform.localPosition = Vector3.zero;
                RoleModel.GoBase.transform.localRotation = Quaternion.AngleAxis(180, Vector3.up);
                NGUITools.SetLayer(RoleModel.GoBase, LayerMask.NameToLayer("Mode"));
                RoleModel.GoCloth.GetComponent<ActionMgr>().SetImmediately("idel");
                RoleModel.GoCloth.GetComponent<BoxCollider>().enabled = false;
            }
        }
        #endregion

    }
}
