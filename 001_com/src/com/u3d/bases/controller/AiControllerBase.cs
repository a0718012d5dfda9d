using System.Collections.Generic;
using com.game;
using com.game.module.Task;
using com.game.Public.Hud;
using com.game.vo;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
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
        public bool isHalfAi;
        public bool HasUseSkill;
        public float HasUseSkillTime;
        /// <summary>The data of the display whose AI this is, as the kinds of AI set it.</summary>
        protected BaseRoleVo BaseRoleVo;
        /// <summary>The monster a task sends the hero's automatic play after (null: none).</summary>
        public TaskMonsterVo TaskMonster;

        /// <summary>
        /// A charmed role turns on its own side: the nearest other live monster for a monster, the
        /// nearest other live player for anything else; null when there is none.
        /// </summary>
        protected ActionDisplay GetCharmTarget()
        {
            if (this.MeController == null || this.MeController.Me == null)
            {
                return null;
            }
            IEnumerable<ActionDisplay> candidates = this.MeController.Me is MonsterDisplay
                ? (IEnumerable<ActionDisplay>) AppMap.Instance.monsterList
                : AppMap.Instance.playerList;
            ActionDisplay nearest = null;
            float best = float.MaxValue;
            foreach (ActionDisplay display in candidates)
            {
                BaseRoleVo vo = display == null ? null : display.GetVo() as BaseRoleVo;
                if (display == this.MeController.Me || vo == null || vo.CurHp == 0 || display.Controller == null)
                {
                    continue;
                }
                float distance = (display.Controller.transform.position - this.transform.position).sqrMagnitude;
                if (distance < best)
                {
                    best = distance;
                    nearest = display;
                }
            }
            return nearest;
        }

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

        /// <summary>
        /// The floating number over the display when it is hit or healed (value, with its hp left):
        /// a miss for a dodge, a crit number for a crit, else an hp number.
        /// </summary>
        public void AddHudView(bool crit, bool dodge, bool heal, bool buff, long value, long curHp, Color color, bool block = false, bool element = false)
        {
            ActionDisplay me = this.MeController == null ? null : this.MeController.Me as ActionDisplay;
            if (me == null || me.Controller == null || me.BoxCollider == null)
            {
                return;
            }
            HeadInfoItemType type = dodge ? HeadInfoItemType.Miss : crit ? HeadInfoItemType.Crit : HeadInfoItemType.HP;
            string text = dodge ? "miss" : (heal ? "+" : "-") + value;
            HeadInfoItemManager.Instance.ShowHeadInfoByTarget(me, type, text, heal ? 1 : -1, 4, 1f, 1f, 32, me == AppMap.Instance.me, false, 0, crit);
        }
    }
}
