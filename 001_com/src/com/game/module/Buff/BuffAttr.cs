/*
 * Recomputes a role's attributes from its buffs. CalcAttr first fetches base attributes through a
 * getter chosen by role type. It then sums each buff's effect per attribute id, applies the totals
 * and gathers state-flag buffs into one bit mask. If the getter reports failure, CalcAttr applies
 * no buff at all.
 */
namespace Com.Game.Module.Buff
{
    using com.game;
    using com.game.data;
    using com.game.manager;
    using com.game.module.test;
    using com.game.vo;
    using com.u3d.bases.display;
    using Assets.Scripts.com.game.module.StateLevel;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using UnityEngine;

    public class BuffAttr : Singleton<BuffAttr>
    {
        public void CalcAttr(BaseRoleVo roleVo)
        {
            bool flag = false;
            // Monsters and pets get their base values from MapMode and BuffMode. Every other type
            // is treated as a player, and a role that is not a PlayerVo yields false.
            if (roleVo.Type == EntityType.ET_MONSTER)
            {
                flag = com.game.module.test.Singleton<com.game.module.map.MapMode>.Instance.GetMonsterBaseAttr(roleVo as MonsterVo);
            }
            else if (roleVo.Type == EntityType.ET_PET)
            {
                flag = com.game.module.test.Singleton<BuffMode>.Instance.GetTrumpBaseAttr(roleVo as TrumpVo);
            }
            else
            {
                flag = this.GetPlayerBaseAttr(roleVo as PlayerVo);
            }
            if (flag)
            {
                Dictionary<int, int> addAttrs = new Dictionary<int, int>();
                uint stateFlag = 0;
                int i = 0;
                while (i < roleVo.BufferCount)
                {
                    BuffData buff = roleVo.GetBuff(i);
                    SysBuffVo sysBuffVo = BaseDataMgr.instance.GetSysBuffVo(buff.id, buff.pBuff.lvl);
                    int[] valueArray = sysBuffVo.valueArray;
                    // A buff entry needs at least three values: the attribute or state key, the
                    // value mode and the amount.
                    if ((valueArray != null) && (Enumerable.Count<int>(valueArray) >= 3))
                    {
                        int key = valueArray[0];
                        // Keys of 1000 or more are state flags, combined with OR whatever the buff
                        // type. Lower keys change attributes only for buff type 1.
                        if (key >= 0x3e8)
                        {
                            uint buffStateFlag = com.game.module.test.Singleton<BuffMode>.Instance.GetBuffStateFlag(key);
                            if (buffStateFlag > 0)
                            {
                                stateFlag |= buffStateFlag;
                            }
                        }
                        else if (sysBuffVo.type == 1)
                        {
                            int value = valueArray[2];
                            // Mode 1 takes a share, in ten-thousandths, of the role's current
                            // value. That value is read before any totals are applied, so buffs do
                            // not compound. For example, a value of 5000 with an amount of 2000
                            // gives 1000.
                            if (valueArray[1] == 1)
                            {
                                int attrValueById = (int)roleVo.GetAttrValueById(key);
                                value = (int)((attrValueById / 10000f) * (float)valueArray[2]);
                            }
                            if (buff.pBuff.isDebuff == 1)
                            {
                                value = -value;
                            }
                            this.ChangeAttrDic(addAttrs, key, value);
                        }
                    }
                    i++;
                }
                // Each attribute's total is added once and the result is clamped at zero; for
                // example, a current value of 300 with a total of -500 becomes 0.
                foreach (KeyValuePair<int, int> pair in addAttrs)
                {
                    int current = (int)roleVo.GetAttrValueById(pair.Key);
                    uint newValue = (uint)Math.Max(current + pair.Value, 0);
                    roleVo.SetAttrById(pair.Key, (ulong)newValue);
                }
                // A role with no flag buffs ends with StateFlag 0; the setter runs only when the
                // value changes.
                if (roleVo.StateFlag != stateFlag)
                {
                    roleVo.StateFlag = stateFlag;
                }
            }
        }

        /// <summary>
        /// Merges several buffs that hit the same attribute into one summed entry.
        /// </summary>
        private void ChangeAttrDic(Dictionary<int, int> addAttrs, int attrId, int value)
        {
            if (addAttrs.ContainsKey(attrId))
            {
                addAttrs[attrId] += value;
            }
            else
            {
                addAttrs.Add(attrId, value);
            }
        }

        /// <summary>
        /// Picks the stored base snapshot for the current map context, and the first matching check
        /// wins. When no check applies or no snapshot exists, it returns false and the player keeps
        /// its current attributes.
        /// </summary>
        private bool GetPlayerBaseAttr(PlayerVo playerVo)
        {
            if (playerVo == null)
            {
                return false;
            }
            PlayerVo attr = null;
            if (MapParser.Instance.MapVo.subtype == 7)
            {
                attr = com.game.module.test.Singleton<Com.Game.Module.Adventure.AdventureMode>.Instance.baseVsPlayerAttr;
            }
            else if (MapParser.Instance.MapId == 60001)
            {
                attr = com.game.module.test.Singleton<Com.Game.Module.Arena.ArenaMode>.Instance.baseVsPlayerAttr;
            }
            else if (MapParser.Instance.IsShenMoDian)
            {
                attr = com.game.module.test.Singleton<com.game.module.ShenMoDian.ShenMoDianMode>.Instance.baseVsPlayerAttr;
            }
            else if ((MapParser.Instance.MapVo.type == 2) && (MapParser.Instance.MapVo.subtype == 0x12))
            {
                attr = com.game.module.test.Singleton<StateLevelModel>.Instance.DevilMeBaseAttrVo;
            }
            else if (com.game.module.test.Singleton<Com.Game.Module.GuardShengZong.GuardMode>.Instance.bGuardMap)
            {
                attr = com.game.module.test.Singleton<Com.Game.Module.GuardShengZong.GuardMode>.Instance.GetBaseAttr(playerVo.Id);
            }
            else if (MapParser.Instance.IsLuanDouMini)
            {
                com.game.module.test.Singleton<com.game.module.PVPLd.LuanDouMiniMode>.Instance.playerVoMap.TryGetValue(playerVo, out attr);
            }
            if (attr == null)
            {
                return false;
            }
            // Copies the snapshot's attributes onto the player before any buff totals are added.
            playerVo.setAttr(attr, false);
            return true;
        }
    }
}
