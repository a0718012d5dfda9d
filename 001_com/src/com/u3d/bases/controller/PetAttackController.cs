/*
 * Queues and runs a pet's actions. AddAttackList filters incoming ActionVo entries, and Update
 * takes them from the head of AttackList, at most one per frame. A death entry wins over
 * everything: adding one clears the queue, and while it sits at the head no other entry is
 * accepted. Update runs the head entry only when it is a death or when the action state is None or
 * Idle, so run and attack orders wait for the current action to end. While the pet is in the
 * hit-fly state, a queued death is carried out at once instead of waiting.
 */
using System;
using System.Collections.Generic;
using com.game;
using com.game.module.test;
using com.game.vo;
using com.game.module.effect;
using com.game.utils;
using Com.Game.Module.Buff;
using Com.Game.Module.Arena;
using com.game.module.fight.vo;
using com.u3d.bases.display.character;
using Com.Game.Module.TeamCopy;
using Com.Game.Module.Adventure;
using com.game.module.map;

namespace com.u3d.bases.controller
{
    public class PetAttackController : AttackControllerBase
    {
        private void Update()
        {
            if (AttackList.Count > 0)
            {
                // A death is taken even in the middle of an action. Other entries wait until the
                // pet is idle or has no state.
                if (AttackList[0].ActionType == "death" || MeController.ACTControler.State == StateNone || MeController.ACTControler.State == StateIdle)
                {
                    CurVo = AttackList[0];
                    AttackList.RemoveAt(0);

                    switch (CurVo.ActionType)
                    {
                        case "run":
                            MeController.MoveTo(CurVo.RunDestination.x, CurVo.RunDestination.y);
                            break;
                        case "death":
                            MeController.DoDeath();
                            // Arena is told of every pet death. The Adventure module is also told,
                            // but only on the fairy-land map with the subtype checked below.
                            Singleton<ArenaControl>.Instance.OnePetDeath(MeController.Me as PetDisplay);
                                 if (MapParser.Instance.MapVo.type == MapType.FAIRY_LAND && MapParser.Instance.MapVo.subtype == 7)
                                 {//燕云
                            Singleton<AdventureControl>.Instance.OnePetDeath(MeController.Me as PetDisplay);
                                 }
                            break;
                        case "attack":
                            // A target x of exactly zero skips turning, so the pet keeps its
                            // current facing. Any other x picks one of two direction codes,
                            // depending on whether the target's x is less than the pet's own.
                            if (Math.Abs(CurVo.TargetPoint.x) > 0)
                            {
                                MeController.Me.ChangeDire(CurVo.TargetPoint.x < MeController.Me.GoBase.transform.position.x ? 4 : 2);
                            }

                            // Whatever the entry holds, this path always requests skill slot 0.
                            MeController.SkillController.RequestUseSkill(0);
                            break;
                    }

                }
            }

            //只有死亡才从后插入
            if (AttackList.Count > 0 && MeController.ACTControler.State == StateHitFly)
            {
                // Hit-fly blocks the branch above, so a death queued during it would wait. Here
                // the death is run directly and the rest of the queue is dropped.
                CurVo = AttackList[0];

                if (CurVo.ActionType == "death")
                {
                    AttackList.Clear();
                    MeController.DoDeath();
                }

            }
        }

        public override void AddAttackList(ActionVo vo, bool isPush = false)
        {
            TrumpVo trumpVo = MeController.Me.GetVo() as TrumpVo;

            // A pet whose TrumpVo shows zero or less HP accepts only a death entry. When the
            // display's vo is not a TrumpVo, this check is skipped.
            if (trumpVo != null && trumpVo.CurHp <= 0 && vo.ActionType != "death")
            {
                return;
            }
            if (AttackList == null)
            {
                AttackList = new List<ActionVo>();
            }
            // Once a death is at the head, later entries are dropped, including a second death.
            if (AttackList.Count > 0 && AttackList[0].ActionType == "death")
            {
                return;
            }
            if (vo.ActionType == "death")
            {
                // The death replaces whatever is queued, so Update finds it first.
                AttackList.Clear();
                AttackList.Add(vo);
                return;
            }

            // Injured entries are ignored while running, so a hit does not interrupt movement.
            if (MeController.ACTControler.State == StateRun)
            {
                if (vo.ActionType == "injured")
                {
                    return;
                }
            }

            // isPush discards the queue and the current entry so that the new one runs next.
            if (isPush)
            {
                CurVo = null;
                AttackList.Clear();
                AttackList.Add(vo);
                return;
            }

            // Outside None and Idle, ordinary entries are dropped rather than queued, so the queue
            // only grows while the pet is free.
            if (MeController.ACTControler.State == StateNone || MeController.ACTControler.State == StateIdle)
            {
                AttackList.Add(vo);
            }

        }

    }
}
