using System.Collections.Generic;
using com.game.module.fight.vo;
using com.u3d.bases.display.controler;
using com.u3d.bases.display;
using UnityEngine;

namespace com.u3d.bases.controller
{
    /// <summary>
    /// The attacks a display is to make, in order: AddAttackList queues one (pushed ones go
    /// first; a normal attack only when none waits); the controller plays them one after the other.
    /// </summary>
    public class AttackControllerBase : MonoBehaviour
    {
        public ActionControler MeController;
        public List<ActionVo> AttackList = new List<ActionVo>();
        /// <summary>The action being played, taken from the head of AttackList.</summary>
        protected ActionVo CurVo;
        protected const int StateNone = StateManager.STATE_ACT_NONE;
        protected const int StateIdle = ActionState.IDLE;
        protected const int StateRun = ActionState.RUN;
        protected const int StateHitFly = ActionState.HITFLY;

        public virtual void AddAttackList(ActionVo vo, bool isPush = false)
        {
            // A held attack button asks again and again: one attack waits at a time.
            if (vo.ActionType == "attack" && this.AttackList.Exists(a => a.ActionType == "attack"))
            {
                return;
            }
            if (isPush)
            {
                this.AttackList.Insert(0, vo);
            }
            else
            {
                this.AttackList.Add(vo);
            }
        }

        /// <summary>
        /// Plays the head of AttackList once the display stands, runs or is between actions: a
        /// death (taken at once, whatever the state) empties the queue, an attack uses the normal
        /// attack (skill 0).
        /// </summary>
        protected void PlayNext()
        {
            if (this.AttackList.Count == 0 || this.MeController == null || this.MeController.ACTControler == null)
            {
                return;
            }
            int state = this.MeController.ACTControler.State;
            if (this.AttackList[0].ActionType != "death" && state != StateNone && state != StateIdle && state != StateRun)
            {
                return;
            }
            this.CurVo = this.AttackList[0];
            this.AttackList.RemoveAt(0);
            switch (this.CurVo.ActionType)
            {
                case "death":
                    this.AttackList.Clear();
                    // A death its death controller has already started is not started again.
                    if (this.MeController.ACTControler.TempState != ActionState.DEATH)
                    {
                        this.MeController.DoDeath();
                    }
                    break;
                case "attack":
                    this.MeController.SkillController.RequestUseSkill(0);
                    break;
            }
        }
    }
}
