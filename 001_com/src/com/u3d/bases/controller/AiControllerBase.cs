using com.game.module.Task;
using com.game.vo;
using com.u3d.bases.display.controler;
using UnityEngine;

namespace com.u3d.bases.controller
{
    /// <summary>
    /// The automatic play of one display (hero, monster, pet...): whether it plays by itself
    /// (IsAi) or half by itself (isHalfAi), the controller it drives, and the skill it is using.
    /// The kinds of display derive from it with their own rules.
    /// </summary>
    public class AiControllerBase : MonoBehaviour
    {
        public ActionControler MeController;
        public bool IsAi;
        protected bool isHalfAi;
        public bool HasUseSkill;
        public float HasUseSkillTime;
        /// <summary>The data of the display whose AI this is, as the kinds of AI set it.</summary>
        protected BaseRoleVo BaseRoleVo;
        /// <summary>The monster a task sends the hero's automatic play after (null: none).</summary>
        public TaskMonsterVo TaskMonster;

        public void SetTaskMonster(TaskMonsterVo vo)
        {
            this.TaskMonster = vo;
        }

        public virtual void SetAi(bool value)
        {
            this.IsAi = value;
        }

        public virtual void SetHalfAi(bool value)
        {
            this.isHalfAi = value;
        }

        public virtual void Reset()
        {
            this.HasUseSkill = false;
            this.HasUseSkillTime = 0f;
        }

        /// <summary>The floating number over the display when it is hit or healed (value), with its hp left.</summary>
        public void AddHudView(bool crit, bool dodge, bool heal, bool buff, long value, long curHp, Color color, bool block = false, bool element = false)
        {
        }
    }
}
