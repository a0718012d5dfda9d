using com.game.data;
using com.game.module.battle;
using com.game.module.fight.vo;
using com.game.module.test;
using com.game.vo;
using com.u3d.bases.controller;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using com.u3d.bases.display.vo;
using Com.Game.Module.Buff;
using PCustomDataType;
using UnityEngine;

namespace com.game.module.fight.arpg
{
    /// <summary>
    /// Where a skill reaches and what a hit does to another role: the skill tables give sizes in
    /// thousandths of a unit (mon_spacing the distance a skill is started from, cover_width and
    /// cover_height the box in front of the user that it hits).
    /// </summary>
    public class DamageCheck
    {
        public static readonly DamageCheck Instance = new DamageCheck();

        /// <summary>Whether the portrait of the last role the hero hit may be shown; a hit sets it, a death clears it.</summary>
        public bool ShowOtherHead;

        /// <summary>
        /// isLaunch: whether enemy stands within the skill's start distance of me; else whether it
        /// stands in the box the skill hits in front of me (isAoe: in the circle of that length
        /// around me). A dead enemy is covered only with withDead.
        /// </summary>
        public bool IsSkillCovered(Damage damage, Transform me, ActionDisplay enemy, bool isLaunch = true, bool withDead = false, bool isAoe = false)
        {
            if (damage == null || damage.skillVo == null || me == null || enemy == null || enemy.GoBase == null)
            {
                return false;
            }
            BaseRoleVo enemyVo = enemy.GetVo() as BaseRoleVo;
            if (!withDead && enemyVo != null && enemyVo.CurHp == 0)
            {
                return false;
            }
            Vector3 delta = enemy.GoBase.transform.position - me.position;
            delta.y = 0f;
            if (isLaunch)
            {
                float spacing = damage.skillVo.mon_spacing * 0.001f;
                return delta.sqrMagnitude <= spacing * spacing;
            }
            float length = damage.skillVo.cover_height * 0.001f;
            if (isAoe)
            {
                return delta.sqrMagnitude <= length * length;
            }
            Vector3 local = Quaternion.Inverse(me.rotation) * delta;
            return Mathf.Abs(local.x) <= damage.skillVo.cover_width * 0.0005f && local.z >= 0f && local.z <= length;
        }

        /// <summary>Whether point lies within radius of me and within angle degrees (the whole sector) of its facing.</summary>
        public bool IsPointInCircularSector(Transform me, float radius, float angle, Vector3 point)
        {
            Vector3 delta = point - me.position;
            delta.y = 0f;
            if (delta.sqrMagnitude > radius * radius)
            {
                return false;
            }
            Vector3 forward = me.forward;
            forward.y = 0f;
            return delta == Vector3.zero || Vector3.Angle(forward, delta) <= angle * 0.5f;
        }

        /// <summary>Turns me on the ground plane to face the enemy.</summary>
        public void LookAt(Transform me, ActionDisplay enemy)
        {
            if (me == null || enemy == null || enemy.GoBase == null)
            {
                return;
            }
            Vector3 delta = enemy.GoBase.transform.position - me.position;
            delta.y = 0f;
            if (delta != Vector3.zero)
            {
                me.rotation = Quaternion.LookRotation(delta);
            }
        }

        /// <summary>The damage record a pet's hit on enemy sends to the server (object types: 1 monster, 2 player, 3 pet).</summary>
        public PHurt GetSkillPDamage(BaseRoleVo enemy, PetDisplay pet, ulong hurt, byte hurtType, byte missTimes)
        {
            TrumpVo petVo = pet == null ? null : pet.GetVo() as TrumpVo;
            return new PHurt
            {
                id = enemy.Id,
                type = ObjType(enemy),
                hurt = hurt,
                petId = petVo == null ? 0u : (uint) petVo.Id,
                actorType = 3,
                actorId = petVo == null ? 0ul : petVo.Id,
                missTimes = missTimes
            };
        }

        private static byte ObjType(DisplayVo vo)
        {
            if (vo is MonsterVo) return 1;
            if (vo is TrumpVo) return 3;
            return 2;
        }

        /// <summary>Gives target the skill's buff (buff_id: id, level) when the skill names this kind of target.</summary>
        public void DoSkillBuff(SysSkillBaseVo skill, ActionDisplay target, bool needSyn, int buffTarget, BaseDisplay attacker)
        {
            if (skill == null || target == null || skill.buff_target != buffTarget || skill.buff_id == null || skill.buff_id.Length < 2)
            {
                return;
            }
            Singleton<BuffMode>.Instance.AddBuff((uint) skill.buff_id[0], (uint) skill.buff_id[1], target, needSyn, attacker, (uint) skill.id);
        }

        /// <summary>
        /// Takes hurt off another role (its bar follows), shows the number over it and lets its portrait show; a
        /// monster the hero hits is the fight's target (BattleMode).
        /// </summary>
        public void OtherReduceHp(BaseRoleVo vo, ActionDisplay display, Transform attacker, ulong hurt, ulong curHp, Damage damage, bool crit, bool dodge)
        {
            vo.CurHp = curHp > hurt ? curHp - hurt : 0;
            this.ShowOtherHead = true;
            vo.DataUpdate(BaseRoleVo.DATA_HP_UPDATE);
            MonsterVo monster = vo as MonsterVo;
            if (monster != null && attacker != null && AppMap.Instance.me != null && AppMap.Instance.me.Controller.SkillController != null
                && attacker == AppMap.Instance.me.Controller.SkillController.transform)
            {
                Singleton<BattleMode>.Instance.SetTarget(monster, curHp);
            }
            if (display != null && display.Controller != null && display.Controller.AiController != null)
            {
                display.Controller.AiController.AddHudView(crit, dodge, false, false, (long) hurt, (long) vo.CurHp, Color.red);
            }
        }

        /// <summary>Another role's hp is gone: it plays its death before anything else it was to do.</summary>
        public void OtherDead(BaseRoleVo vo, ActionDisplay display, Transform attacker, ulong hurt, Damage damage, bool isBuff)
        {
            vo.CurHp = 0;
            if (display != null && display.Controller != null && display.Controller.AttackController != null)
            {
                display.Controller.AttackController.AddAttackList(new ActionVo { ActionType = "death" }, true);
            }
        }
    }
}
