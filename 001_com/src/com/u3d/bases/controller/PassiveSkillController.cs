/*
 * Builds and drives the passive skills of one player or pet display. Init turns the entity's skill
 * records into actions from PassiveSkillFactory. Actions that react to combat events go into
 * attackSkillList, and the first action per special ID is indexed in skillDic. Combat code then
 * calls the On* methods, which fan out to attackSkillList, and queries reflect, hurt and defence
 * values by fixed special IDs. Update ticks a cooldown shared by every action plus each action's
 * own cooldown. Only Init fills the two collections, so it must run again for a changed skill set.
 */
using System.Collections.Generic;
using com.game;
using com.game.data;
using com.game.Public.Hud;
using com.game.Public.Message;
using com.game.vo;
using UnityEngine;
using com.game.Public.core;
using com.game.module.fight.arpg;
using Com.Game.Module.Role;
using System;
using com.game.module.fight.vo;
using com.u3d.bases.display.character;
using Com.Game.Module.Buff;
using com.game.utils;
using com.game.manager;
using com.game.module.test;
using com.u3d.bases.controller.passiveSkill;
using com.u3d.bases.display.controler;
using com.u3d.bases.display;

namespace com.u3d.bases.controller
{
    public class PassiveSkillController : MonoBehaviour
    {
        public BaseControler baseControler;
        public ActionDisplay Me;

        public float AttRatioSum;

        /// <summary>
        /// Actions that receive the combat event callbacks; it can hold several actions with the
        /// same special ID.
        /// </summary>
        public List<PassiveSkillBaseAction> attackSkillList = new List<PassiveSkillBaseAction>();
        /// <summary>
        /// First action per special ID, used for lookups by ID and for per-frame ticking.
        /// </summary>
        public Dictionary<int, PassiveSkillBaseAction> skillDic = new Dictionary<int, PassiveSkillBaseAction>();

        /// <summary>
        /// Shared cooldown: any action's StartCD restarts it, and every action reports IsCD while
        /// it runs.
        /// </summary>
        private CDAction commonCD = new CDAction(3);
        public void Init()
        {
            // Without a display nothing is read or reset, and the previous actions stay in place.
            if (Me == null ) {
                return;
            }
            AttRatioSum = 0;
            attackSkillList.Clear();

            // Lets each old action undo its effects, such as a buff it placed, before the
            // dictionary is emptied.
            foreach (var item in skillDic.Values)
            {
                item.Clear();
            }

            skillDic.Clear();

            if (Me.Type == EntityType.ET_PLAYER)
            {
                PlayerVo vo = Me.GetMeVoByType<PlayerVo>();
                if (vo == null)
                {
                    return;
                }

                // An equipped skill becomes an action only when its record exists, has a nonzero
                // spcID and the factory knows that ID; the rest are skipped silently.
                List<uint> heroSkillList = vo.equipSkillList;
                for(int i = 0; i < heroSkillList.Count; ++ i)
                {
                    SysSkillBaseVo heroSkillVO = BaseDataMgr.instance.GetSysSkillBaseVo(heroSkillList[i]);
                    if (heroSkillVO == null || heroSkillVO.spcID == 0)
                    {
                        continue;
                    }
                    PassiveSkillBaseAction paction = PassiveSkillFactory.instance.GetSkill(heroSkillVO.spcID);
                    if (paction == null)
                    {
                        continue;
                    }
                    paction.controller = this;
                    // controller is set first; the skillVO setter copies the cooldown length into
                    // the action's CDAction.
                    paction.skillVO = heroSkillVO;
                    // Only subtype 3 actions join the event list; other actions are reached only
                    // through skillDic lookups and ticking.
                    if (heroSkillVO.subtype == 3)
                    {
                        attackSkillList.Add(paction);
                    }
                    // The first action for a spcID wins. A later one with the same spcID still
                    // gets events, but it is ticked by the list-only branch of Update.
                    if (!skillDic.ContainsKey(heroSkillVO.spcID))
                    {
                        skillDic.Add(heroSkillVO.spcID, paction);
                    }
                }


                // Copied so that the extra IDs added below do not end up in the list stored on the
                // PlayerVo.
                List<uint> elfSkillList = new List<uint>(vo.m_ElfNSkillList);

                // The ElfMode skill is added only when this player's record is MeVo.instance and
                // that ID is nonzero.
                if (vo == MeVo.instance && Singleton<Com.Game.Module.Elf.ElfMode>.Instance.SkillId != 0)
                {
                    elfSkillList.Add(Singleton<Com.Game.Module.Elf.ElfMode>.Instance.SkillId);
                }

                // The cast to PlayerDisplay relies on this branch running only for ET_PLAYER; a
                // spellbook's talent skill joins the same list.
                SpellbookDisplay display = ((PlayerDisplay)Me).spellbookDisplay;
                if (display != null)
                {
                    SpellbookVo spellbookVO = display.GetMeVoByType<SpellbookVo>();
                    if (spellbookVO != null)
                    {
                        elfSkillList.Add(spellbookVO.SpellbookInfo.talent_skill);
                    }
                }


                // Same conversion as for equipped skills, except that missing records and IDs the
                // factory does not know are logged.
                foreach (uint id in elfSkillList)
                {
                    SysSkillBaseVo elfSkillVO = BaseDataMgr.instance.GetSysSkillBaseVo(id);
                    if (elfSkillVO == null)
                    {
                        Debug.LogError("找不到技能 id ==="+id);
                        continue;
                    }
                    if (elfSkillVO.spcID == 0)
                    {
                        continue;
                    }
                    PassiveSkillBaseAction action = PassiveSkillFactory.instance.GetSkill(elfSkillVO.spcID);
                    if (action == null)
                    {
                        Debug.Log("新精灵技能"+elfSkillVO.id +" "+elfSkillVO.name + "="+elfSkillVO.spcID);
                        continue;
                    }
                    action.controller = this;
                    action.skillVO = elfSkillVO;
                    if (elfSkillVO.subtype == 3)
                    {
                        attackSkillList.Add(action);
                    }
                    if (!skillDic.ContainsKey(elfSkillVO.spcID))
                    {
                        skillDic.Add(elfSkillVO.spcID, action);
                    }
                }
            } else if (Me.Type == EntityType.ET_PET)
            {
                TrumpVo vo = Me.GetMeVoByType<TrumpVo>();
                if (vo == null)
                {
                    return;
                }

               // Pet skills qualify when subtype is 4 and buff_condition is positive; the add-buff
               // action later uses buff_condition as its trigger rate.
               List<TrumpNormalSkillVo>  alloSkills = vo.normalSkillList.FindAll(s => s.skillInfo.subtype == 4 && s.skillInfo.buff_condition > 0);
               if (alloSkills.Count == 0)
               {
                    return;
               }

                for (int i = 0; i < alloSkills.Count; i++)
                {
                    TrumpNormalSkillVo svo = alloSkills[i];
                    // Every qualifying pet skill becomes a factory ID 37 action whatever its own
                    // spcID, and all of them get events; only the first is stored under key 37.
                    PassiveSkillBaseAction paction = PassiveSkillFactory.instance.GetSkill(37);
                    paction.controller = this;
                    paction.skillVO = svo.skillInfo;
                    attackSkillList.Add(paction);
                    if (!skillDic.ContainsKey(37))
                    {
                        skillDic.Add(37, paction);
                    }
                }
            }
        }

        /// <summary>
        /// Reflects part of a hit back to the enemy when a spcID 38 action exists. Its spcArg[0] is
        /// the chance, spcArg[1] the share in ten-thousandths, and spcArg[2] an optional cap.
        /// Returns the HP taken from the enemy, or 0 when nothing is reflected.
        /// </summary>
        public ulong CheckReflect(ulong hurt, BaseRoleVo enemyVo, ActionDisplay enemyDisplay)
        {
            if (!skillDic.ContainsKey(38))
            {
                return 0;
            }
            PassiveSkillBaseAction action = skillDic[38];
            // Same roll as CheckRate, except that equality with the draw also succeeds.
            if (action.skillVO.spcArg[0] < MathUtils.Random())
            {
                return 0;
            }
           

            // Example: hurt 1234 and spcArg[1] 1500 give 1,851,000 / 10000 = 185.1, rounded up to
            // 186.
            ulong reflectHp = (ulong)System.Math.Ceiling((float)((ulong)action.skillVO.spcArg[1] * hurt) / 10000f);
            // The value is unsigned, so this only catches zero, which happens when hurt or
            // spcArg[1] is 0.
            if (reflectHp <= 0)
            {
                return 0;
            }

            // A cap of 0 means no cap.
            ulong max = (ulong)action.skillVO.spcArg[2];
            if (max > 0 && reflectHp > max)
            {
                reflectHp = max;
            }

            // Unsigned health: a reflection larger than CurHp leaves the enemy at zero.
            if (reflectHp >= enemyVo.CurHp)
            {
                enemyVo.CurHp = 0;
            }
            else
            {
                enemyVo.CurHp -= reflectHp;
            }
            // Reaching zero queues a death action on the enemy's attack controller.
            if (enemyVo.CurHp <= 0)
            {
                ActionVo actVO = new ActionVo();
                actVO.ActionType = "death";
                enemyVo.Controller.AttackController.AddAttackList(actVO, true);
            }
            // The HUD shows the reflected amount and the enemy's remaining HP in yellow.
            enemyVo.Controller.AiController.AddHudView(false, false, false, false, (long)reflectHp, (long)enemyVo.CurHp, Color.yellow, false, false);
            enemyDisplay.StartShowModelBeAttackedEffect();

            return reflectHp;
        }

        /// <summary>
        /// Each On* method forwards one combat event to every event-list action in list order;
        /// actions held only in skillDic are not called.
        /// </summary>
        public void OnAttackDamageCheck(PassiveSkillDamageCheckVO checkVO) {
            for (int i = 0; i < attackSkillList.Count; ++i)
            {
                attackSkillList[i].OnAttackDamageCheck(checkVO);
            }
        }

        public void OnAttackOver(BaseDisplay attacker, BaseDisplay enemy,ulong cutHp, Damage damage, DamageParms parms)
        {
            for (int i = 0; i < attackSkillList.Count; ++i)
            {
                attackSkillList[i].OnAttackOver(attacker, enemy,cutHp, damage,parms);
            }
        }

        public void OnSkillOver(BaseDisplay attacker)
        {
            for (int i = 0; i < attackSkillList.Count; ++i)
            {
                attackSkillList[i].OnSkillOver(attacker);
            }
        }

        public void OnBeAttack(BaseDisplay attacker, BaseDisplay enemy)
        {

            for (int i = 0; i < attackSkillList.Count; ++i)
            {
                attackSkillList[i].OnBeAttack(attacker, enemy);
            }
        }

        /// <summary>
        /// Returns spcArg[0] of the spcID 36 action, or 0 when there is none; GetDefRe does the
        /// same for spcID 35.
        /// </summary>
        public int GetHurtRatio() {
            if (skillDic.ContainsKey(36)) {
                PassiveSkillBaseAction action = skillDic[36];
                return action.skillVO.spcArg[0];
            }
            return 0;
        }

        public int GetDefRe()
        {
            if (skillDic.ContainsKey(35))
            {
                PassiveSkillBaseAction action = skillDic[35];
                return action.skillVO.spcArg[0];
            }
            return 0;

        }

        public void StartCommonCD() {
            commonCD.Start();
        }
        public bool IsCommonCD {
            get {
                return commonCD.IsCD;
            }
        }

        /// <summary>
        /// Runs every frame: ticks the shared cooldown, then each stored skill's own cooldown and
        /// Update. Skills that are only in attackSkillList are ticked as well.
        /// </summary>
        private void Update() {
            commonCD.Loop();
            foreach (PassiveSkillBaseAction action in skillDic.Values)
            {
                action.Loop();
            }
            for (int i = 0; i < attackSkillList.Count; ++i)
            {
                // Actions also held in skillDic were ticked by the loop above; without this check
                // they would run Loop twice in one frame.
                if (!skillDic.ContainsValue(attackSkillList[i]))
                {
                    attackSkillList[i].Loop();
                }
            }
        }
    }
}
