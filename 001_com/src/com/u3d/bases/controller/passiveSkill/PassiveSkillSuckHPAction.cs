/*
 * Heals the owner by a share of the damage dealt after an attack and shows the gain over its head.
 * On synchronised maps it also sends the amount through SkillMode when the attacker is a
 * MeDisplay.
 */
using System;
using com.game;
using com.game.module.test;
using com.game.Public.Hud;
using com.game.vo;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using Com.Game.Module.Role;
using UnityEngine;

namespace com.u3d.bases.controller.passiveSkill
{
    public class PassiveSkillSuckHPAction : PassiveSkillBaseAction
    {
        public override void OnAttackOver(BaseDisplay attacker, BaseDisplay enemy, ulong cutHp, Damage damage, com.game.module.fight.arpg.DamageParms parms)
        {
            if (controller == null || controller.Me == null)
            {
                return;
            }

            if (!CheckRate(skillVO.spcArg[0])) {
                return;
            }
            // spcArg[1] is a share of cutHp in ten-thousandths, truncated: cutHp 500 and spcArg[1]
            // 2000 give 100. A positive spcArg[2] caps the result, and a result of 0 is raised to
            // 1.
            ulong suckHp = (ulong)((ulong)((long)cutHp * skillVO.spcArg[1]) / 10000f);

            if (skillVO.spcArg[2] > 0)
            {
                suckHp = Math.Min(suckHp, (ulong)skillVO.spcArg[2]);
            }
            if (suckHp == 0)
            {
                suckHp = (ulong)1;
            }

            // The heal goes to the PlayerVo of baseControler.Me and is capped at its Hp.
            PlayerVo v = controller.baseControler.Me.GetMeVoByType<PlayerVo>();
            if (v.isNouseHp())
            {
                return;
            }
            if (v.CurHp + suckHp > v.Hp)
            {
                v.CurHp = v.Hp;
            }
            else
            {
                v.CurHp += suckHp;
            }
            ShowEffect(suckHp);
            if (NeedSyn && attacker is MeDisplay)
            {
                Singleton<SkillMode>.Instance.SendAbsorbHp(v.Id, (byte)controller.Me.GetSkillSynType(), suckHp);
            }
        }

        public override void ShowEffect(object parm)
        {
            ulong value = Convert.ToUInt64(parm);
            HeadInfoItemManager.Instance.ShowHeadInfoByTarget(controller.Me, HeadInfoItemType.HP, "+" + value);
        }
    }
}
