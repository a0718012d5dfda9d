/*
 * Applies a buff's periodic effect to a role and keeps the numbers in step with the server.
 * TriggerEvent checks the buff's valueArray and sends it down the buff or debuff path. Both paths
 * turn the array into an amount and call an hp, mp or attack helper. The helpers clamp the amount,
 * change the role's current values, show a popup and, when MapParser.NeedSyn is set, report hp
 * changes through BuffControl.BuffUpdateHpMp. OnAttackOver is a separate entry point that heals an
 * attacker by a share of the damage it deals.
 */
namespace Com.Game.Module.Buff {
    using Assets.Scripts.com.game.consts;
    using com.game;
    using com.game.consts;
    using com.game.data;
    using com.game.Public.Hud;
    using com.game.module.fight.arpg;
    using com.game.module.fight.vo;
    using com.game.module.test;
    using com.game.vo;
    using com.u3d.bases.display;
    using System;
    using System.Linq;
    using UnityEngine;

    public class BuffEffect : Singleton<BuffEffect> {
        public void TriggerEvent(BuffData buff, BaseRoleVo roleVo, ActionDisplay actionDisplay) {
            // Nothing happens until the local player exists on the map.
            if (AppMap.Instance.me != null) {
                SysBuffVo buffVo = buff.buffVo;
                int[] valueArray = buffVo.valueArray;
                // The array needs at least three entries: [0] a property id, [1] a mode flag, [2]
                // an amount.
                if (valueArray.Count<int>() > 2) {
                    if (buffVo.is_debuff) {
                        this.TriggerDebuffEvent(roleVo, actionDisplay, valueArray, buff);
                    } else {
                        this.TriggerBuffEvent(roleVo, actionDisplay, valueArray, buff);
                    }
                }
            }
        }

        private void TriggerBuffEvent(BaseRoleVo roleVo, ActionDisplay actionDisplay, int[] valueArray, BuffData buff) {
            ulong num = (ulong) valueArray[2];
            int num2 = valueArray[0];
            // When the mode is 1, the amount is a share of the role's own attribute out of 10000.
            // For example, attribute 5000 and amount 2000 give 5000 / 10000 * 2000 = 1000.
            if (valueArray[1] == 1) {
                ulong attrValueById = roleVo.GetAttrValueById(num2);
                num = (ulong) ((((float) attrValueById) / 10000f) * num);
            }
            // Only hp, mp and attack have an effect; any other property id does nothing.
            PropertyConst const2 = (PropertyConst) num2;
            if (const2 == PropertyConst.hp) {
                this.AddHp(actionDisplay, roleVo, buff.id, num);
            } else if (const2 == PropertyConst.mp) {
                this.AddMp(buff.id, (uint) num);
            } else if (const2 == PropertyConst.att) {
                this.AddAtk(actionDisplay, roleVo, buff.id, num);
            }
        }

        private void TriggerDebuffEvent(BaseRoleVo roleVo, ActionDisplay actionDisplay, int[] valueArray, BuffData buff) {
            ulong num = (ulong) valueArray[2];
            int num2 = valueArray[0];
            if (valueArray[1] == 1) {
                ulong attrValueById = roleVo.GetAttrValueById(num2);
                num = (ulong) ((((float) attrValueById) / 10000f) * num);
            }
            // Hp loss on the local player and hp loss on any other role take separate paths,
            // because only the local player's loss is reported to the server.
            if (((PropertyConst) num2) == PropertyConst.hp) {
                if (roleVo.Id == MeVo.instance.Id) {
                    this.ReduceHpMe(roleVo, buff.id, num);
                } else {
                    this.ReduceHpOther(roleVo, actionDisplay, buff.id, num);
                }
            } else if (((PropertyConst) num2) == PropertyConst.mp) {
                this.ReduceMp(buff.id, (uint) num);
            }
        }

        private void AddHp(ActionDisplay actionDisplay, BaseRoleVo roleVo, uint buff_id, ulong value) {
            if (roleVo.CurHp > 0) {
                if (!roleVo.isNouseHp()) {
                    // Healing is capped at the missing hp, so CurHp never passes Hp. A role
                    // already at full hp gets 0 and no popup.
                    value = Math.Min(value, roleVo.Hp - roleVo.CurHp);
                    if (value > 0) {
                        BaseRoleVo vo = roleVo;
                        vo.CurHp += value;
                        HeadInfoItemManager.Instance.ShowHeadInfoByTarget(actionDisplay, HeadInfoItemType.HP, value.ToString(), 1, 4);
                        // Only the local player or a role of type 0x192 whose master is the local
                        // player is reported. Opt 1 here contrasts with opt 2 in ReduceHpMe.
                        if (MapParser.Instance.NeedSyn) {
                            if (MeVo.instance == roleVo) {
                                Singleton<BuffControl>.Instance.BuffUpdateHpMp(2, 0, 1, value);
                            } else if ((roleVo.Type == 0x192) && (((TrumpVo) roleVo).MasterVo == MeVo.instance)) {
                                Singleton<BuffControl>.Instance.BuffUpdateHpMp(3, (uint) roleVo.Id, 1, value);
                            }
                        }
                    }
                }
            }
        }

        private void AddAtk(ActionDisplay actionDisplay, BaseRoleVo roleVo, uint buff_id, ulong value) {
            // Attack changes only show a popup here; no stat is changed.
            HeadInfoItemManager.Instance.ShowHeadInfoByTarget(actionDisplay, HeadInfoItemType.Attr, value.ToString(), 1, 4);
        }

        private void ReduceHpMe(BaseRoleVo roleVo, uint buff_id, ulong value) {
            // The loss is capped at current hp so the unsigned value cannot drop below zero.
            // Reaching exactly 0 queues a death action.
            value = Math.Min(value, MeVo.instance.CurHp);
            if (value > 0) {
                MeVo.instance.CurHp -= value;
                if (MeVo.instance.CurHp <= 0) {
                    ActionVo vo = new ActionVo {
                        ActionType = "death"
                    };
                    MeVo.instance.Controller.AttackController.AddAttackList(vo, true);
                }
                MeVo.instance.Controller.AiController.AddHudView(false, false, false, false, (long) value, (int) MeVo.instance.CurHp, Color.yellow, false, false);
                if (MapParser.Instance.NeedSyn) {
                    Singleton<BuffControl>.Instance.BuffUpdateHpMp(2, 0, 2, value);
                }
            }
        }

        private void ReduceHpOther(BaseRoleVo roleVo, ActionDisplay actionDisplay, uint buff_id, ulong value) {
            // Buff 100004 on a monster whose MonsterVO quality is 3 does half damage.
            if (((roleVo.Type == EntityType.ET_MONSTER) && (buff_id == 100004)) && ((roleVo as MonsterVo).MonsterVO.quality == 3)) {
                value /= 2;
            }
            value = Math.Min(value, roleVo.CurHp);
            // In sync mode, a role at 1 hp takes no buff damage.
            if ((value > 0) && (!MapParser.Instance.NeedSyn || (roleVo.CurHp != 1))) {
                if ((roleVo.CurHp - value) <= 0) {
                    // In sync mode, lethal damage is dropped entirely, so only the non-sync path
                    // kills through DamageCheck.OtherDead.
                    if (MapParser.Instance.NeedSyn) {
                        return;
                    }
                    DamageCheck.Instance.OtherDead(roleVo, actionDisplay, MeVo.instance.Controller.SkillController.transform, roleVo.CurHp, null, true);
                } else {
                    DamageCheck.Instance.OtherReduceHp(roleVo, actionDisplay, null, value, roleVo.CurHp, null, false, false);
                }
                actionDisplay.Controller.AiController.AddHudView(false, false, false, false, (long) value, (long) roleVo.CurHp, ColorConst.Blood, false, false);
            }
        }

        private void AddMp(uint buff_id, uint value) {
            // Both mp helpers act on the local player, whatever role carries the buff. The gain is
            // capped at the missing mp and skipped when isNouseMp is set.
            value = Math.Min(value, MeVo.instance.Mp - MeVo.instance.CurMp);
            if ((value > 0) && !MeVo.instance.isNouseMp()) {
                MeVo vo = MeVo.instance;
                vo.CurMp += value;
            }
        }

        private void ReduceMp(uint buff_id, uint value) {
            // Mp loss is capped at current mp, so CurMp stops at 0.
            value = Math.Min(value, MeVo.instance.CurMp);
            if (value > 0) {
                MeVo vo = MeVo.instance;
                vo.CurMp -= value;
            }
        }

        /// <summary>
        /// Lifesteal works only while BuffSuckBloodEndTime has not passed and the attacker's hp is
        /// in use.
        /// </summary>
        public void OnAttackOver(BaseRoleVo atk, BaseRoleVo beAtk, ulong cutHp) {
            if (!atk.isNouseHp()) {
                if (atk.BuffSuckBloodEndTime >= Time.realtimeSinceStartup) {
                    // The heal is capped at 1000 per buff level and is at least 1. For example,
                    // 500 damage at rate 0.1 and level 2 gives min(50, 2000) = 50.
                    ulong num = (ulong) (0x3e8 * atk.BuffSuckBloodBuffLevel);
                    ulong num2 = (ulong) Math.Min((float) cutHp * atk.BuffSuckBloodRate, (float) num);
                    if (num2 == 0) {
                        num2 = 1;
                    }
                    // Overflow past max hp is clamped to Hp, while the popup still shows the
                    // uncapped heal.
                    if ((atk.CurHp + num2) > atk.Hp) {
                        atk.CurHp = atk.Hp;
                    } else {
                        BaseRoleVo vo1 = atk;
                        vo1.CurHp += num2;
                    }
                    HeadInfoItemManager.Instance.ShowHeadInfoByTarget(atk.Controller.Me as ActionDisplay, HeadInfoItemType.HP, "+" + num2, 1, 4, 1f, 1f, 0x20, false, false, 0L, false, false);
                }
            }
        }
    }
}
