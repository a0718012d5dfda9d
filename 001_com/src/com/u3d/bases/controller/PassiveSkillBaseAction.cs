/*
 * Base for a passive skill owned by a PassiveSkillController. It keeps a per-skill cooldown whose
 * length comes from the skill record, and exposes empty virtual hooks that the controller calls on
 * combat events. The controller calls Loop each frame. Subclasses override Update and the hooks,
 * check IsCD first, and call StartCD when they fire.
 */
using System;
using com.game;
using com.game.data;
using com.game.module.fight.arpg;
using com.game.Public.core;
using com.game.utils;
using com.game.vo;
using com.u3d.bases.display;
using UnityEngine;

namespace com.u3d.bases.controller
{
    public class PassiveSkillBaseAction
    {
        public PassiveSkillController controller;
        private SysSkillBaseVo _skillVO;
        public SysSkillBaseVo skillVO {
            get {
                return _skillVO;
            }
            set {
                _skillVO = value;
                // Assigning the record also sets the cooldown length, so set it before the action
                // is ticked or triggered; a null value throws here.
                cdAction.CDTime = skillVO.cd;
            }
        }
        public CDAction cdAction = new CDAction();
        public void Loop() {
            cdAction.Loop();
            Update();
        }

        public virtual void Update() {

        }

        public bool IsCD {
            get {
                // True while either this skill's cooldown or the controller's shared cooldown
                // runs, so controller must be assigned before this is read.
                return cdAction.IsCD || controller.IsCommonCD;
            }
        }

        public void StartCD() {
            cdAction.Start();
            controller.StartCommonCD();
        }

        public virtual void OnAttackDamageCheck(PassiveSkillDamageCheckVO checkVO) { 
        }

        public virtual void OnAttackOver(BaseDisplay attacker, BaseDisplay enemy,ulong cutHp, Damage damage, DamageParms parms) {

        }

        public virtual void OnSkillOver(BaseDisplay attacker) {

        }

        public virtual void OnBeAttack(BaseDisplay attacker, BaseDisplay enemy) {

        }

        public virtual void ShowEffect(object parm) {

        }

        public bool NeedSyn {
            get {
                return MapParser.Instance.NeedSyn;
            }
        }

        public bool CheckRate(float rate) {
           // Succeeds when rate exceeds the MathUtils.Random() draw, so rate must use that draw's
           // scale.
           return rate > MathUtils.Random();
        }

        public void PrintLog(string log) { 
            Debug.Log(log);
        }
        public virtual void Clear() {

        }
    }
}
