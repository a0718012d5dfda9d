/*
 * Rebuilds the player's model for each wardrobe selection and hangs it under the spinnable
 * background once its load finishes. Only one model exists at a time: each selection and Clear
 * dispose the previous one. LoadRoleCallBack attaches only the model that is still current.
 */
using UnityEngine;
using Com.Game.Module.Role;
using com.game.module.Closet;
using com.game.module.test;
using com.game.vo;

namespace Com.Game.Module.Closet
{
    /// <summary>
    /// The appearance tab of the wardrobe: the player's model wearing the selected wing or
    /// fashion, turned with the mouse.
    /// </summary>
    public class ClosetChangeView : SimpleView
    {
        public RoleDisplay RoleModel;
        private SpinWithMouse modelSpin;

        protected override void Init()
        {
            modelSpin = FindInChild<SpinWithMouse>("roleBg");
        }

        /// <summary>A wing id fills the wing slot, any other the fashion slot; the rest is the player's own.</summary>
        public void OnWardrobeSelect(uint id)
        {
            // The previous model is disposed before a new one is made, so only one is ever shown.
            destoryModel();
            PCustomDataType.PWardrobe owned = Singleton<ClosetMode>.Instance.getMyWardrobe(id);
            // Star level of the owned item, or 0 when the player does not own it.
            byte star = owned == null ? (byte)0 : owned.strenLvl;
            RoleModel = new RoleDisplay();
            // The slot is chosen by the wardrobe's current tab, not by the id. On the wing tab the
            // id and star go in the wing place, otherwise in the fashion place; the player's own
            // weapon and remaining item fill the rest.
            if (Singleton<ClosetView>.Instance.closetTogType == ClosetDataType.wing)
            {
                RoleModel.CreateRole(MeVo.instance.job, MeVo.instance.WeaponId, MeVo.instance.WeaponStar, MeVo.instance.fashionId, MeVo.instance.FashionStar, id, star, LoadRoleCallBack);
            }
            else
            {
                RoleModel.CreateRole(MeVo.instance.job, MeVo.instance.WeaponId, MeVo.instance.WeaponStar, id, star, MeVo.instance.WingId, MeVo.instance.WingStar, LoadRoleCallBack);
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
            base.Clear();
        }

        private void LoadRoleCallBack(GameObject go)
        {
            // The load can finish after the model was disposed or before the spinner was found; in
            // either case nothing is attached.
            if (RoleModel == null || RoleModel.GoBase == null || modelSpin == null)
            {
                return;
            }
            modelSpin.target = RoleModel.GoBase.transform;
            RoleModel.GoBase.transform.parent = modelSpin.transform;
            RoleModel.GoBase.transform.localPosition = Vector3.zero;
            // Half a turn about the vertical axis. The model sits under the spinner, so mouse
            // drags turn it.
            RoleModel.GoBase.transform.localRotation = Quaternion.AngleAxis(180, Vector3.up);
            NGUITools.SetActive(RoleModel.GoBase, true);
        }
    }
}
