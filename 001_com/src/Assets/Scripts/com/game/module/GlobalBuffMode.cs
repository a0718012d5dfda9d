/*
 * Sums bonus rates from the player's current buffs for strengthening, refining and mount
 * evolution, and formats a positive bonus as a green "+N%" label. Each query walks every buff in
 * MeVo.instance, reads its table row by id and level through BaseDataMgr, and keeps only one buff
 * type. valueArray[1] chooses between a flat bonus and one in proportion to the caller's base
 * rate.
 */
using Com.Game.Module.Buff;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using PCustomDataType;
using UnityEngine;

namespace Assets.Scripts.com.game.module
{
    public class GlobalBuffMode : BaseMode<GlobalBuffMode>
    {
        /// <summary>
        /// GlobalBuffView sends this code through DataUpdate whenever the player's buffs change, so
        /// listeners can work out the bonuses again.
        /// </summary>
        public const int UPDATE_BUFF = 1000;

        /// <summary>
        /// Sums type 11 buffs. valueArray[1] of 0 means a flat valueArray[2] / 100; any other value
        /// means valueArray[2] ten-thousandths of srcRate. For example, valueArray[2] = 500 gives 5
        /// flat, or 1 with srcRate 20. Matching buffs stack, and with no buffs the result is 0.
        /// </summary>
        public float GetStrengthenRateAdd(float srcRate)
        {
            float add = 0;

            for (int i = 0; i < MeVo.instance.BufferCount; i++)
            {
                BuffData buffData = MeVo.instance.GetBuff(i);
                SysBuffVo buff = BaseDataMgr.instance.GetSysBuffVo(buffData.id, buffData.pBuff.lvl);
                if (buff.type == 11)
                {
                    if (buff.valueArray[1] == 0)
                    {
                        add += buff.valueArray[2] / 100;
                    }
                    else
                    {
                        add += srcRate * (buff.valueArray[2] / 10000f);
                    }
                }
            }

            return add;
        }

        /// <summary>
        /// Returns true at the first type 14 buff it finds, and false when there is none.
        /// </summary>
        public bool HavStrengStoneBuff()
        {
            for (int i = 0; i < MeVo.instance.BufferCount; i++)
            {
                BuffData buffData = MeVo.instance.GetBuff(i);
                SysBuffVo buff = BaseDataMgr.instance.GetSysBuffVo(buffData.id, buffData.pBuff.lvl);
                if (buff.type == 14)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Same flat or proportional sum for type 12 buffs, but a buff counts only while the slot's
        /// refine level is at most valueArray[0]. A refine of 6 is skipped by a buff with a cap of
        /// 5.
        /// </summary>
        public float GetRefineRateAdd(PEquipPos equiptPos, float srcRate)
        {
            float add = 0;

            for (int i = 0; i < MeVo.instance.BufferCount; i++)
            {
                BuffData buffData = MeVo.instance.GetBuff(i);
                SysBuffVo buff = BaseDataMgr.instance.GetSysBuffVo(buffData.id, buffData.pBuff.lvl);
                if (buff.type == 12 && equiptPos.refine <= buff.valueArray[0])
                {
                    if (buff.valueArray[1] == 0)
                    {
                        add += buff.valueArray[2] / 100;
                    }
                    else
                    {
                        add += srcRate * (buff.valueArray[2] / 10000f);
                    }
                }
            }

            return add;
        }

        /// <summary>
        /// Type 13 buffs, capped by comparing the mount's star against valueArray[0] in the same
        /// way.
        /// </summary>
        public float GetMountEvolveRateAdd(int star, float srcRate)
        {
            float add = 0;

            for (int i = 0; i < MeVo.instance.BufferCount; i++)
            {
                BuffData buffData = MeVo.instance.GetBuff(i);
                SysBuffVo buff = BaseDataMgr.instance.GetSysBuffVo(buffData.id, buffData.pBuff.lvl);
                if (buff.type == 13 && star <= buff.valueArray[0])
                {
                    if (buff.valueArray[1] == 0)
                    {
                        add += buff.valueArray[2] / 100;
                    }
                    else
                    {
                        add += srcRate * (buff.valueArray[2] / 10000f);
                    }
                }
            }

            return add;
        }

        /// <summary>
        /// Zero or negative gives an empty string, so callers can append the result without
        /// checking it first.
        /// </summary>
        public string ToAddString(float val)
        {
            if(val > 0)
            {
                return ColorUtils.GetColorText("[09C600]", " +" + val + "%");
            }
            return string.Empty;
        }
    }
}
