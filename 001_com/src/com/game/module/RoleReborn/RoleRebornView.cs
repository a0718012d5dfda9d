/*
 * Shows the rebirth panel. Init caches the attribute and requirement labels and wires up the
 * buttons. Each open, and each UPDATE_REBORN notification from RoleRebornMode, then runs
 * updateInfo for a rebirth level. updateInfo reads that level's SysRoleRebirthVo row to show the
 * current attributes and the level, gold and fight power requirements, each colored by whether
 * MeVo meets it. It also shows the next row's attributes unless the level has reached RebornMax.
 * RegisterUpdateHandler and CancelUpdateHandler add and remove the same mode handler.
 */
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.utils;
using Proto;
using com.game.Public.Message;
using UnityEngine;
using com.game.vo;
using com.game.consts;
using Assets.Scripts.com.game.consts;
using Com.Game.Module.Role;

namespace com.game.module.RoleReborn
{
    class RoleRebornView : BaseView<RoleRebornView>
    {
        public override string url
        {
            get
            {
                return "UI/RoleReborn/RoleRebornView.assetbundle";
            }
        }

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

        /// <summary>
        /// Parallel arrays of attribute rows for the current and the next rebirth, filled from the
        /// children of attrsCur and attrsReborn.
        /// </summary>
        private UILabel[] attrsCur;
        private UILabel[] attrsReborn;
        UILabel labelRebornCur;
        UILabel labelRebornNext;
        UILabel labelNeedLv;
        UILabel labelCost;

        UILabel labNeedPoint;

        protected override void Init()
        {
            base.Init();

            var attrCurTans = FindInChild<Transform>("attrsCur");
            var attrRebornTrans = FindInChild<Transform>("attrsReborn");

            attrsCur = new UILabel[attrCurTans.childCount];
            attrsReborn = new UILabel[attrRebornTrans.childCount];

            // Both arrays are filled using the attrsCur count, so attrsReborn needs at least that
            // many children.
            for (int i = 0; i < attrsCur.Length; i++)
            {
                attrsCur[i] = attrCurTans.GetChild(i).GetComponent<UILabel>();
                attrsReborn[i] = attrRebornTrans.GetChild(i).GetComponent<UILabel>();
            }

            labelRebornCur = FindInChild<UILabel>("rebornCur");
            labelRebornNext = FindInChild<UILabel>("rebornNext");
            labelNeedLv = FindInChild<UILabel>("needLv");
            labelCost = FindInChild<UILabel>("cost");

            labNeedPoint = FindInChild<UILabel>("needpoint");

            FindInChild<Button>("btn_close").onClick = delegate(GameObject go) {
                CloseView();
            };

            FindInChild<Button>("btnReborn").onClick = onReborn;
        }

        void onReborn(GameObject go)
        {
            // This button only opens the mask on RoleView and closes this panel; no rebirth
            // request is sent from here.
            Singleton<RoleView>.Instance.OpenMask();
            CloseView();
        }

        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            // Opens on the player's current rebirth level, cast to byte to match updateInfo.
            updateInfo((byte)MeVo.instance.RebirthLevel); 
        }

        public override void RegisterUpdateHandler()
        {
            base.RegisterUpdateHandler();
            Singleton<RoleRebornMode>.Instance.dataUpdatedWithParam += UpdateRoleRebitth;
        }

        public override void CancelUpdateHandler()
        {
            base.CancelUpdateHandler();
            Singleton<RoleRebornMode>.Instance.dataUpdatedWithParam -= UpdateRoleRebitth;
        }

        private void UpdateRoleRebitth(object sender, int code, object param)
        {
            // The base DataUpdated runs for every notification. The panel refreshes only for
            // RoleRebornMode's UPDATE_REBORN code, using the rebirth level carried in the reply
            // message.
            base.DataUpdated(sender, code);
            RoleRebirthMsg_3_54 msg = param as RoleRebirthMsg_3_54;
            if (sender == Singleton<RoleRebornMode>.Instance)
            {
                if (code == RoleRebornMode.UPDATE_REBORN)
                {
                    updateInfo((byte)msg.rebirthLvl);
                }                
            }            
        }

        void updateInfo(byte reborn)
        {
            SysRoleRebirthVo curRebornVo = BaseDataMgr.instance.GetDataById<SysRoleRebirthVo>((uint)reborn);

            setAttr(attrsCur, curRebornVo.attr);

            // This label reads MeVo's RebirthLevel rather than the reborn argument; the control
            // sets MeVo before raising the update, so the two agree after a rebirth.
            labelRebornCur.text = ColorConst.WhiteText(MeVo.instance.RebirthLevel + LanguageManager.GetWord("ColorUtils_800"));

            // Each requirement is colored by comparing MeVo against the row, with one color tag
            // when it is met and the other when it is not.
            var color = (MeVo.instance.Level >= curRebornVo.level) ? "[09C600]" : "[FF0001]";

            // The required level is shown split into rebirths and stage level, so a requirement of
            // 300 reads as 1 rebirth and level 150.
            labelNeedLv.text = ColorUtils.GetColorText(color, Singleton<RoleRebornMode>.Instance.GetRebornAndLv((int)curRebornVo.level));

            color = (MeVo.instance.gold >= curRebornVo.gold) ? "[09C600]" : "[FF0001]";
            labelCost.text = ColorUtils.GetColorText(color,curRebornVo.gold.ToString());

            color = (MeVo.instance.FightPoint >= curRebornVo.power) ? "[09C600]" : "[FF0001]";
            labNeedPoint.text = ColorUtils.GetColorText(color,curRebornVo.power.ToString());

            // At the table's last row there is no next stage, so the next attributes are hidden
            // and a localized text replaces the next label.
            if (Singleton<RoleRebornMode>.Instance.RebornMax <= reborn)
            {                                
                setAttr(attrsReborn, null);
                labelRebornNext.text = LanguageManager.GetWord("RoleRebornView_100");
            }
            else
            {
                // The next stage's attributes come from row reborn + 1, and that row's id is shown
                // as the next rebirth count.
                SysRoleRebirthVo nextRebuirthVo = BaseDataMgr.instance.GetDataById<SysRoleRebirthVo>((uint)reborn + 1);
                setAttr(attrsReborn, nextRebuirthVo.attr);
                labelRebornNext.text = ColorConst.GreenText(nextRebuirthVo.id + LanguageManager.GetWord("ColorUtils_800"));
            }            
        }

        /// <summary>
        /// attr format
        /// </summary>
        void setAttr(UILabel[] labels, uint[][] attr = null)
        {
            // Each attr entry is a pair of property id and value, formatted through
            // VoUtils.RoleAttrFormat. Labels beyond the last entry are hidden, and a null attr
            // hides every label.
            if (attr == null)
            {
                foreach (var item in labels)
                {
                    item.SetActive(false);
                }
            }
            else
            {
                for (int i = 0; i < labels.Length; i++)
                {
                    if (i < attr.Length)
                    {
                        labels[i].SetActive(true);
                        labels[i].text = VoUtils.RoleAttrFormat((PropertyConst)attr[i][0], attr[i][1]);
                    }
                    else
                    {
                        labels[i].SetActive(false);
                    }                    
                }                
            }            
        }

    }
}
