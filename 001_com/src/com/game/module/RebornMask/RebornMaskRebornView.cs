/*
 * Rebirth page that shows the browsed mask level's name next to the player's next-rebirth
 * requirements and attribute bonuses, with a rotatable role model wearing the browsed mask. Init
 * binds widgets and arrow, equip and reborn buttons; opening the view and every relevant data
 * event all lead to UpdateNowLvlInfo, which redraws labels, buttons and the model. Events come
 * from RebornMaskMode, RoleMode and RoleRebornMode through handlers added in RegisterUpdateHandler
 * and removed in CancelUpdateHandler. The role model is built on the first redraw, rebuilt when
 * fashion changes, and disposed when the view closes.
 */
using System.Collections.Generic;
using XLua;
using UnityEngine;
using com.game.module.test;
using Com.Game.Module.Role;
using com.game.manager;
using com.game.data;
using com.game.vo;
using System.Linq;
using com.game.consts;
using Assets.Scripts.com.game.consts;

namespace com.game.module.RebornMask
{
    [Hotfix]
    [LuaCallCSharp]
    internal class RebornMaskRebornView : BaseView<RebornMaskRebornView>
    {
        #region Model
        private UILabel lab_name;
        private UILabel lab_zhanli;
        private Button btn_left;
        private Button btn_right;
        private Button btn_equip;
        private SpinWithMouse spin;
        private GameObject modelContainer;
        private List<UILabel> attrgridattrs;

        private UILabel lab_cost;
        private UILabel lab_lvl;
        private UILabel lab_needZhanli;
        private Button btn_reborn;
        
        /// <summary>
        /// Mask level currently being browsed; the arrow handlers keep it between 1 and
        /// SysRoleRebirthNum.
        /// </summary>
        private byte MaskLvl=1;
        private RoleDisplay RoleModel;
        /// <summary>
        /// Number of config rows whose id is not 0, used as the highest rebirth level; ids 0
        /// through 5 give 5.
        /// </summary>
        private byte SysRoleRebirthNum;
        private GameObject none;
        private GameObject full;
        private GameObject reborn;
        public override bool IsShowMoney { get { return true; } }
        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }
        protected override void Init()
        {
            // Rebirth level 0 maps to 1 because browsing starts at mask level 1.
            MaskLvl = MeVo.instance.RebirthLevel == 0 ? (byte)1 : (byte)MeVo.instance.RebirthLevel;

            SysRoleRebirthNum = (byte)BaseDataMgr.instance.GetDataListByType<SysRoleRebirthVo>().FindAll(o => o.id != 0).Count;
            lab_name = this.FindInChild<UILabel>("left/name/jieshu");
            lab_zhanli = this.FindInChild<UILabel>("left/zhanlisprite/zhanli");
            btn_left = this.FindInChild<Button>("left/btn_leftthing");
            // Steps down toward 1; when already at 1, a click moves to 2.
            btn_left.onClick = (o) =>
            {
                if (MaskLvl > 1)
                {
                    MaskLvl--;
                }
                else
                {
                    MaskLvl++;
                }
                UpdateNowLvlInfo();
            };

            btn_right = this.FindInChild<Button>("left/btn_rightthing");
            // Steps up and clamps at SysRoleRebirthNum, so repeated clicks at the top stay there.
            btn_right.onClick = (o) =>
            {
                if (MaskLvl < SysRoleRebirthNum)
                {
                    MaskLvl++;
                }
                else
                {
                    MaskLvl = SysRoleRebirthNum;
                }
                UpdateNowLvlInfo();
            };
            btn_equip = this.FindInChild<Button>("left/btn_equip");
            // Sends 0 when the browsed mask is worn and MaskLvl otherwise; nothing is sent if the
            // player has no record for this level. The reply arrives as UPDATE_CODE_5 and redraws
            // the view.
            btn_equip.onClick = (o) =>
                {
                    PCustomDataType.PRebirthMask mask = Singleton<RebornMaskMode>.Instance.RebirthMaskInfoList.Find(b => b.lvl == MaskLvl);
                    if (mask != null)
                    {
                        if (mask.isOn == 1)
                        {
                            Singleton<RebornMaskControl>.Instance.RequestRebirthMaskPutOnMsg(0);
                        }
                        else
                        {
                            Singleton<RebornMaskControl>.Instance.RequestRebirthMaskPutOnMsg(MaskLvl);
                        }
                    }
                };

            attrgridattrs = new List<UILabel>();
            GameObject attrgrid = FindChild("advanced/attr/Grid");
            // Caches every label under the grid and hides it; UpdateNowLvlInfo shows only as many
            // as the config row has attributes.
            for (int i = 0; i < attrgrid.transform.childCount; i++)
            {
                Transform attr = attrgrid.transform.GetChild(i);
                attrgridattrs.Add(attr.GetComponent<UILabel>());
                attr.gameObject.SetActive(false);
            }
            
            reborn = FindChild("reborn");
            lab_cost = this.FindInChild<UILabel>("reborn/Grid/gold/goldnum");
            lab_lvl = this.FindInChild<UILabel>("reborn/Grid/lvl/lvlnum");
            lab_needZhanli = this.FindInChild<UILabel>("reborn/Grid/zhanli/zhanlinum");
            btn_reborn = this.FindInChild<Button>("reborn/btn_reborn");
            btn_reborn.onClick = (o) =>
            {
                // The result returns through RoleRebornMode's UPDATE_REBORN event, handled by
                // UpdateRoleRebornHandler.
                Singleton<com.game.module.RoleReborn.RoleRebornControl>.Instance.Reborn();
            };

            spin = this.FindInChild<SpinWithMouse>("left/roleBg");
            modelContainer = FindChild("left/modelContainer");

            none = FindChild("none");
            none.SetActive(false);

            full = FindChild("full");
            full.SetActive(false);
        }

        protected override void HandleAfterOpenView()
        {
            UpdateNowLvlInfo();
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<RebornMaskMode>.Instance.dataUpdated += DataUpdated;
            Singleton<RoleMode>.Instance.dataUpdated += DataUpdated;
            Singleton<com.game.module.RoleReborn.RoleRebornMode>.Instance.dataUpdatedWithParam += UpdateRoleRebornHandler;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<RebornMaskMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<RoleMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<com.game.module.RoleReborn.RoleRebornMode>.Instance.dataUpdatedWithParam -= UpdateRoleRebornHandler;
        }

        /// <summary>
        /// Redraws when the mask list is replaced or merged, when the worn mask changes, and when
        /// the player's fortune, level or attributes change, since requirement colours depend on
        /// them; feed code 3 causes no redraw here.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            if (sender == Singleton<RebornMaskMode>.Instance)
            {
                if (code == Singleton<RebornMaskMode>.Instance.UPDATE_CODE_1 || code == Singleton<RebornMaskMode>.Instance.UPDATE_CODE_4)
                {
                    UpdateNowLvlInfo();
                }
                else if (code == Singleton<RebornMaskMode>.Instance.UPDATE_CODE_5)
                {
                    UpdateNowLvlInfo();
                }
            }
            else if (sender == Singleton<RoleMode>.Instance)
            {
                if (code == Singleton<RoleMode>.Instance.UPDATE_FORTUNE
                    || code == Singleton<RoleMode>.Instance.PLAYER_UPGRADE_INFO
                    || code == Singleton<RoleMode>.Instance.UPDATE_ROLE_ATTR)
                {
                    UpdateNowLvlInfo();
                }
            }
        }

        private void UpdateRoleRebornHandler(object sender, int code, object param)
        {
            if (sender == Singleton<com.game.module.RoleReborn.RoleRebornMode>.Instance && code == com.game.module.RoleReborn.RoleRebornMode.UPDATE_REBORN)
            {
                // After a rebirth, browsing jumps to the new rebirth level, with the same 0-to-1
                // mapping as Init.
                MaskLvl = MeVo.instance.RebirthLevel == 0 ? (byte)1 : (byte)MeVo.instance.RebirthLevel;
                UpdateNowLvlInfo();
            }
        }

        private void UpdateNowLvlInfo()
        {
            // The record for the browsed level; null means the player does not own that mask yet.
            PCustomDataType.PRebirthMask RebirthMask = Singleton<RebornMaskMode>.Instance.RebirthMaskInfoList.Find(o => o.lvl == MaskLvl);
            // Requirements and attributes come from the current rebirth level's row, while the
            // name below comes from the browsed level's row.
            SysRoleRebirthVo sysRoleRebirth = BaseDataMgr.instance.GetDataById<SysRoleRebirthVo>((uint)MeVo.instance.RebirthLevel);
            Dictionary<PropertyConst, int> dict = new Dictionary<PropertyConst, int>();

            lab_name.text = ColorConst.Color1Text(BaseDataMgr.instance.GetDataById<SysRoleRebirthVo>((uint)MaskLvl).name);
            
            // Each attr row is a property id and a value; ids within the row must be distinct,
            // because Dictionary.Add throws on a repeat.
            uint[][] attr = sysRoleRebirth.attr;
            for (int i = 0; i < attrgridattrs.Count; i++)
            {
                if (i < attr.Length)
                {
                    dict.Add((PropertyConst)attr[i][0], (int)attr[i][1]);
                    attrgridattrs[i].text = PlayerConst.getPropertyNameById((PropertyConst)attr[i][0], false) + "：" + attr[i][1];
                    attrgridattrs[i].gameObject.SetActive(true);
                }
                else
                {
                    attrgridattrs[i].gameObject.SetActive(false);
                }
            }

            // Exactly one of full and reborn is shown, full only at the top rebirth level; none
            // appears when the row has no attributes.
            full.SetActive(MeVo.instance.RebirthLevel == SysRoleRebirthNum);
            reborn.SetActive(MeVo.instance.RebirthLevel != SysRoleRebirthNum);
            none.SetActive(dict.Count == 0);

            // Fight point of the bonus attributes alone, computed for the player's job and level.
            float FightPoint = (float)GoodsConst.CalcFightPoint(dict, VoUtils.getAttType(MeVo.instance.job), MeVo.instance.Level, true);
            lab_zhanli.text = LanguageManager.GetWord("RebornMaskView_600") + (int)FightPoint;

            // Each requirement uses Color4Text when the player meets it and Red2Text otherwise.
            lab_cost.text = MeVo.instance.gold >= sysRoleRebirth.gold ? ColorConst.Color4Text(sysRoleRebirth.gold.ToString()) : ColorConst.Red2Text(sysRoleRebirth.gold.ToString());
            lab_lvl.text = MeVo.instance.Level >= sysRoleRebirth.level ? ColorConst.Color4Text(sysRoleRebirth.level.ToString()) : ColorConst.Red2Text(sysRoleRebirth.level.ToString());
            lab_needZhanli.text = MeVo.instance.FightPoint >= sysRoleRebirth.power ? ColorConst.Color4Text(sysRoleRebirth.power.ToString()) : ColorConst.Red2Text(sysRoleRebirth.power.ToString());

            // The button label follows the wear state; the button is disabled when the browsed
            // level has no record.
            if (RebirthMask!=null)
            {
                if (RebirthMask.isOn == 0)
                {
                    btn_equip.label.text = LanguageManager.GetWord("RebornMaskView_100");
                }
                else
                {
                    btn_equip.label.text = LanguageManager.GetWord("RebornMaskView_200");
                }
                btn_equip.isEnabled = true;
            }
            else
            {
                btn_equip.label.text = LanguageManager.GetWord("RebornMaskView_300");
                btn_equip.isEnabled = false;
            }
            
            // Runs on every redraw so the model follows MaskLvl and the current fashion.
            loadRoleMode();

            // Highest browsable level is one above the current rebirth level, capped at the total:
            // rebirth level 2 with 5 levels gives 3.
            int maxShowLvl = Mathf.Min(MeVo.instance.RebirthLevel + 1, SysRoleRebirthNum);
            // At level 1 the left arrow is hidden and the right one is shown only if a level-1
            // record exists; at maxShowLvl the right arrow is hidden.
            if (MaskLvl == 1)
            {
                btn_left.SetActive(false);
                btn_right.SetActive(RebirthMask!=null);
            }
            else if (MaskLvl == maxShowLvl)
            {
                btn_left.SetActive(true);
                btn_right.SetActive(false);
            }
            else
            {
                btn_left.SetActive(true);
                btn_right.SetActive(true);
            }

        }

        private void loadRoleMode()
        {
            // First call builds the model with MaskLvl; later calls rebuild it only when the
            // fashion id changed and otherwise just swap the mask.
            if (RoleModel == null)
            {
                RoleModel = new RoleDisplay();
                RoleModel.CreateRole(MeVo.instance.job, 0, 0, MeVo.instance.fashionId, MeVo.instance.FashionStar, 0, 0,
                        LoadRoleCallBack, 2, true, MaskLvl, true);
            }
            else if(RoleModel != null && RoleModel.GetVo().fashionId != MeVo.instance.fashionId)
            {
                RoleModel.Dispose();
                RoleModel = null;
                RoleModel = new RoleDisplay();
                RoleModel.CreateRole(MeVo.instance.job, 0, 0, MeVo.instance.fashionId, MeVo.instance.FashionStar, 0, 0,
                        LoadRoleCallBack, 2, true, MaskLvl, true);
            }
            else if (RoleModel.GetVo().MaskId != MaskLvl)
            {
                RoleModel.ChangeMask(MaskLvl);
            }
        }

        private void LoadRoleCallBack(GameObject go)
        {
            // If the view's object was destroyed before loading finished, the loaded model is
            // destroyed and no setup is done.
            if (!gameObject)
            {
                GameObject.Destroy(go);
                return;
            }
            spin.target = RoleModel.GoBase.transform;
            spin.speed = 3f;
            // Facing angle depends on job, defaulting to 180 degrees for jobs not listed.
            float angle = 180;
            switch (MeVo.instance.job)
            {
                case (int)RoleEnum.JOB_1:
                    angle = 180f;
                    break;
                case (int)RoleEnum.JOB_3:
                    angle = 150f;
                    break;
                case (int)RoleEnum.JOB_2:
                    angle = 175f;
                    break;
            }
            // Parents the model under the container at its origin, rotated around the vertical
            // axis, on the "Mode" layer, playing the "idel" action.
            RoleModel.GoBase.transform.parent = modelContainer.transform;
            NGUITools.SetActive(RoleModel.GoBase, true);
            RoleModel.GoBase.transform.localPosition = Vector3.zero;
            RoleModel.GoBase.transform.localRotation = Quaternion.AngleAxis(angle, Vector3.up);
            NGUITools.SetLayer(RoleModel.GoBase, LayerMask.NameToLayer("Mode"));
            RoleModel.GoCloth.GetComponent<ActionMgr>().SetImmediately("idel");
            RoleModel.GoCloth.GetComponent<BoxCollider>().enabled = false;
        }

        protected override void HandleBeforeCloseView()
        {
            // Disposes and clears the model so the next open builds a fresh one.
            if (RoleModel != null)
            {
                RoleModel.Dispose();
                RoleModel = null;
            }
        }
        #endregion
    }
}
