/*
 * Shows a player-like statue built from a stored monument record instead of a live player.
 * GetPlayerVoByMonumentVO turns the record and one title into a PlayerVo of Type 800. AddScript
 * then finishes the statue's game object after the inherited player setup: it sets a facing angle
 * for some titles, scales the object to 1.4, disables the box collider and sets up the player HUD.
 * Each member runs its registered XLua hotfix delegate instead of its C# body when one is present.
 */
using com.game.data;
using com.game.vo;

namespace com.u3d.bases.display.character
{
    public class MonumentDisplay : PlayerDisplay
    {
        /// <summary>
        /// Title shown on the statue. AddScript reads it to choose the facing angle, so it has to
        /// be set before scripts are added to the game object.
        /// </summary>
        public uint title;

        /// <summary>
        /// XLua hotfix hooks. When a Lua delegate has been injected into one of these fields, the
        /// matching member calls it and skips the C# code below it.
        /// </summary>
        private static XLua.DelegateBridge _c__Hotfix0_ctor;
        private static XLua.DelegateBridge __Hotfix0_get_SortingLayer;
        private static XLua.DelegateBridge __Hotfix0_GetPlayerVoByMonumentVO;
        private static XLua.DelegateBridge __Hotfix0_AddScript;

        public MonumentDisplay()
        {
            XLua.DelegateBridge _c__Hotfix0_ctor = MonumentDisplay._c__Hotfix0_ctor;
            if (_c__Hotfix0_ctor != null)
            {
                _c__Hotfix0_ctor.__Gen_Delegate_Imp16((object) this);
            }
        }

        protected override string SortingLayer
        {
            get
            {
                XLua.DelegateBridge hotfix0GetSortingLayer = MonumentDisplay.__Hotfix0_get_SortingLayer;
                // Uses the "Monument" sorting layer unless a hotfix supplies a different name.
                return hotfix0GetSortingLayer == null ? "Monument" : hotfix0GetSortingLayer.__Gen_Delegate_Imp31((object) this);
            }
        }

        public static PlayerVo GetPlayerVoByMonumentVO(PCustomDataType.PMonument monument, uint title)
        {
            XLua.DelegateBridge hotfix0GetPlayerVoByMonumentVo = MonumentDisplay.__Hotfix0_GetPlayerVoByMonumentVO;
            if (hotfix0GetPlayerVoByMonumentVo != null)
            {
                return hotfix0GetPlayerVoByMonumentVo.__Gen_Delegate_Imp2074((object) monument, (object) title);
            }
            // Every field is copied or cast from the monument record, except Type, the model data
            // and the title list.
            PlayerVo playerVo = new PlayerVo();
            playerVo.Type = 800;
            playerVo.job = monument.job;
            // The job's base role info supplies the model id, and the body asset path is built
            // from it. For example, model 12 gives "Model/Role/12/Model/12.assetbundle".
            SysRoleBaseInfoVo sysRoleBaseInfo = com.game.manager.BaseDataMgr.instance.GetSysRoleBaseInfo(playerVo.job);
            playerVo.ModelID = sysRoleBaseInfo.Model;
            playerVo.ClothUrl = "Model/Role/" + sysRoleBaseInfo.Model + "/Model/" + sysRoleBaseInfo.Model + ".assetbundle";
            playerVo.WeaponId = monument.weapon;
            playerVo.WeaponStar = monument.weaponStar;
            playerVo.fashionId = monument.fashion;
            playerVo.FashionStar = monument.fashionStar;
            playerVo.WingId = monument.wing;
            playerVo.MaskId = (uint) monument.rebirthMaskLvl;
            playerVo.WingStar = monument.wingAwakeLevel;
            // The title list holds only the single title passed in.
            playerVo.titleList = new System.Collections.Generic.List<uint>() {title};
            playerVo.sex = (int) monument.sex;
            playerVo.Id = monument.id;
            playerVo.Name = monument.name;
            playerVo.Level = (int) monument.level;
            playerVo.vip = monument.vip;
            playerVo.fightPoint = monument.fightPoint;
            playerVo.guardVO = new GuardVo();
            playerVo.guardVO.guardID = monument.guard;
            playerVo.loveState = (LoveState) monument.loveState;
            playerVo.loveId = monument.loveId;
            playerVo.loveName = monument.loveName;
            playerVo.guildName = monument.guildName;
            playerVo.guildPosition = monument.guildPosition;
            playerVo.stageLevel = (int) monument.stageLevel;
            playerVo.medalID = monument.medal;
            playerVo.Refine = monument.suitRefine;
            return playerVo;
        }

        protected override void AddScript(UnityEngine.GameObject go)
        {
            XLua.DelegateBridge hotfix0AddScript = MonumentDisplay.__Hotfix0_AddScript;
            if (hotfix0AddScript != null)
            {
                hotfix0AddScript.__Gen_Delegate_Imp29((object) this, (object) go);
            }
            else
            {
                base.AddScript(go);
                // Only titles 20301, 20420 and 20419 get a set angle (165, 145 and 185). Any other
                // title, or a missing controller, leaves the facing unchanged.
                if ((UnityEngine.Object) this.Controller != (UnityEngine.Object) null)
                {
                    if ((long) this.title == 20301L)
                        this.ChangeAngle(165f);
                    else if ((long) this.title == 20420L)
                        this.ChangeAngle(145f);
                    else if ((long) this.title == 20419L)
                        this.ChangeAngle(185f);
                }
                // Scaling, disabling the collider and setting up the HUD all happen whether or not
                // a controller exists.
                go.transform.localScale = UnityEngine.Vector3.one * 1.4f;
                this.BoxCollider.enabled = false;
                com.game.module.map.PlayerMgr.InitPlayerHud((PlayerDisplay) this);
            }
        }
    }
}
