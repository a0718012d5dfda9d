/*
 * Applies a buff from the skill record when a passive triggers. Records with buff_target 2 fire
 * after an attack lands and buff the enemy, optionally only for certain kinds of damage. Other
 * buff_target values fire when a skill ends and buff the attacker, the pet's master or both. Both
 * paths need idle cooldowns and a successful roll on buff_condition, and both start the cooldowns
 * when they fire.
 */
using com.game;
using com.game.module.test;
using com.game.vo;
using com.u3d.bases.display;
using Com.Game.Module.Buff;

namespace com.u3d.bases.controller.passiveSkill
{
    public class PassiveSkillAddBuffAction : PassiveSkillBaseAction
    {
        public override void OnAttackOver(BaseDisplay attacker, BaseDisplay enemy,ulong cutHp, Damage damage, com.game.module.fight.arpg.DamageParms  parms)
        {
            if (IsCD)
            {
                return;
            }
            // Target 2 is handled only here and all other targets only in OnSkillOver, so each
            // record reacts to a single event.
            if (skillVO.buff_target != 2)
            {
                return;
            }
            // The roll comes before the damage filter, so a passed roll can still end without a
            // buff.
            if (!CheckRate(skillVO.buff_condition)) {
                return;
            }

            // spcArg[0] picks a filter: 2 needs damageType 2, and 3, 4 and 5 need positive fire,
            // thunder or frost element damage; any other value applies no filter.
            switch (skillVO.spcArg[0]) { 
                case 2:
                    if (parms.damageType != 2)
                    {
                        return;
                    }
                    break;
                case 3:
                    if (parms.elementDamageFire <= 0)
                    {
                        return;
                    }
                    break;
                case 4:
                    if (parms.elementDamageThunder <= 0)
                    {
                        return;
                    }
                    break;
                case 5:
                    if (parms.elementDamageFrost <= 0)
                    {
                        return;
                    }
                    break;
            }
            StartCD();
            Singleton<BuffMode>.Instance.AddBuff((uint)skillVO.buff_id[0], (uint)skillVO.buff_id[1], (ActionDisplay)enemy, NeedSyn, attacker);
        }

        public override void OnSkillOver(BaseDisplay attacker)
        {
            if (IsCD)
            {
                return;
            }
            if (skillVO.buff_target == 2)
            {
                return;
            }
            if (!CheckRate(skillVO.buff_condition))
            {
                return;
            }

            // The cooldown starts before the target is resolved, so it also runs when buff_target
            // has no case below or no master is found.
            StartCD();
            switch (skillVO.buff_target) { 
                case 1:
                    Singleton<BuffMode>.Instance.AddBuff((uint)skillVO.buff_id[0], (uint)skillVO.buff_id[1], (ActionDisplay)attacker, NeedSyn, attacker);
                    break;
                case 3:
                    // Target 3 buffs only a pet's master; a non-pet attacker gets nothing.
                    if (attacker.Type == EntityType.ET_PET)
                    {
                        TrumpVo tv = attacker.GetMeVoByType<TrumpVo>();
                        if (tv != null)
                        {
                            if (tv.MasterDisplay != null)
                            {
                                Singleton<BuffMode>.Instance.AddBuff((uint)skillVO.buff_id[0], (uint)skillVO.buff_id[1], (ActionDisplay)tv.MasterDisplay, NeedSyn, attacker);
                            }
                        }

                    }
                    break;
                case 4:
                    // Target 4 also needs a pet attacker; it buffs the master when one is found
                    // and the pet itself in any case.
                    if (attacker.Type == EntityType.ET_PET)
                    {
                        TrumpVo tv = attacker.GetMeVoByType<TrumpVo>();
                        if (tv != null)
                        {
                            if (tv.MasterDisplay != null)
                            {
                                Singleton<BuffMode>.Instance.AddBuff((uint)skillVO.buff_id[0], (uint)skillVO.buff_id[1], (ActionDisplay)tv.MasterDisplay, NeedSyn, attacker);
                            }

                        }
                        Singleton<BuffMode>.Instance.AddBuff((uint)skillVO.buff_id[0], (uint)skillVO.buff_id[1], (ActionDisplay)attacker, NeedSyn, attacker);
                    }
                    break;
            }
        }
    }
}
