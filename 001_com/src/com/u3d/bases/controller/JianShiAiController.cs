using System.Collections.Generic;
using com.game.autoroad;
using com.game.data;
using com.game.manager;
using com.game.module.fight.arpg;
using com.game.module.fight.vo;
using com.game.module.map;
using com.game.vo;
using com.u3d.bases.display;
using UnityEngine;

namespace com.u3d.bases.controller
{
    /// <summary>
    /// The automatic play of a fighter that a player owns (the hero, a follower, a robot rival):
    /// while it plays by itself (IsAi), or half by itself (isHalfAi, as CheckCanHalfAi allows), it
    /// goes for the nearest live enemy of the map (the task's monster first while TaskMonster is
    /// set, walking back to its place when no enemy is in sight), moves into attack range when the
    /// enemy is out of reach, else uses the skills it has as the hero's buttons use them (its skills
    /// when _canUseSkill, else the normal attack). The hero's and the follower's rules derive from it.
    /// </summary>
    public class JianShiAiController : AiControllerBase
    {
        /// <summary>The learned-list places of the skills the battle view's buttons use.</summary>
        private const int FirstSkillPlace = 4;
        private const int LastSkillPlace = 7;

        public bool IsShouDong;
        /// <summary>Whether the fighter may use its skills on its own.</summary>
        protected bool _canUseSkill = true;
        /// <summary>Whether this frame's play found something to do; a follower with none goes back to its master.</summary>
        protected bool updateIsEnd;

        private readonly Damage damage = new Damage();

        protected PlayerVo _mePlayerVo
        {
            get { return this.MeController == null ? null : this.MeController.GetMeVo() as PlayerVo; }
        }

        private void Start()
        {
            this.Init();
        }

        public virtual void Init()
        {
        }

        /// <summary>Walks towards the enemy (from standing; a walk under way goes on).</summary>
        public virtual void MoveToAttackRange(ActionDisplay enemyDisplay)
        {
            if (this.MeController.ACTControler.State != ActionState.IDLE || !this.MeController.isCanMove())
            {
                return;
            }
            AutoRoad.intance.moveTo(this.MeController, enemyDisplay.GoBase.transform.position, 0, null, false);
        }

        protected virtual void Update()
        {
            this.updateIsEnd = false;
            if (this.IsAi || this.isHalfAi && this.CheckCanHalfAi())
            {
                this.Play();
            }
            this.UpdateOther();
        }

        private void Play()
        {
            BaseRoleVo me = this.MeController == null ? null : this.MeController.GetMeVo();
            if (MapMode.AIPause || MapMode.InStory || me == null || me.CurHp == 0 || this.MeController.ACTControler == null)
            {
                return;
            }
            ActionDisplay enemy = this.FindEnemy();
            if (enemy == null)
            {
                if (this.TaskMonster != null && Vector3.Distance(this.transform.position, this.TaskMonster.monsterPos) > 1f && !this.MeController.IsWalking)
                {
                    this.updateIsEnd = true;
                    AutoRoad.intance.moveTo(this.MeController, this.TaskMonster.monsterPos, 0, null, false);
                }
                return;
            }
            this.updateIsEnd = true;
            int state = this.MeController.ACTControler.State;
            if (state != ActionState.IDLE && state != ActionState.RUN)
            {
                return;
            }
            int place = this.GetSkillPlaceInReach(enemy);
            if (place < 0)
            {
                this.MoveToAttackRange(enemy);
                return;
            }
            if (this.MeController.IsWalking)
            {
                this.MeController.StopWalk(true);
            }
            if (place == 0)
            {
                this.MeController.AttackController.AddAttackList(new ActionVo { ActionType = "attack" });
            }
            else
            {
                this.MeController.SkillController.RequestUseSkill(place);
            }
        }

        /// <summary>The nearest live enemy on the map; while a task names a monster, the nearest of its kind when one is there.</summary>
        private ActionDisplay FindEnemy()
        {
            ActionDisplay nearest = null;
            ActionDisplay nearestOfTask = null;
            float best = float.MaxValue;
            float bestOfTask = float.MaxValue;
            foreach (ActionDisplay enemy in this.MeController.SkillController.GetEnemyDisplay(null, false))
            {
                if (enemy.Controller == null)
                {
                    continue;
                }
                float distance = (enemy.Controller.transform.position - this.transform.position).sqrMagnitude;
                if (distance < best)
                {
                    best = distance;
                    nearest = enemy;
                }
                MonsterVo monster = enemy.GetVo() as MonsterVo;
                if (this.TaskMonster != null && monster != null && monster.monsterId == this.TaskMonster.monsterId && distance < bestOfTask)
                {
                    bestOfTask = distance;
                    nearestOfTask = enemy;
                }
            }
            return nearestOfTask ?? nearest;
        }

        /// <summary>
        /// The place in the learned list of what to use on the enemy: a skill of the buttons (4..7)
        /// ready and within its start distance (mon_spacing) when the fighter may use skills, else
        /// the normal attack (0) when the enemy is within its start distance; -1 when none reaches.
        /// </summary>
        private int GetSkillPlaceInReach(ActionDisplay enemy)
        {
            SkillController skills = this.MeController.SkillController;
            List<uint> learned = skills.LearnedSkillList;
            if (this._canUseSkill)
            {
                for (int place = FirstSkillPlace; place <= LastSkillPlace && place < learned.Count; place++)
                {
                    if (learned[place] != 0 && skills.IsSkillCdReady(place) && this.IsInReach(learned[place], enemy))
                    {
                        return place;
                    }
                }
            }
            return learned.Count > 0 && this.IsInReach(learned[0], enemy) ? 0 : -1;
        }

        private bool IsInReach(uint skillId, ActionDisplay enemy)
        {
            this.damage.skillVo = BaseDataMgr.instance.GetSysSkillBaseVo(skillId);
            if (this.damage.skillVo == null || !this.damage.skillVo.active)
            {
                return false;
            }
            this.damage.actionVo = BaseDataMgr.instance.GetSysSkillActionVo(this.damage.skillVo.skill_group);
            this.damage.transform = this.MeController.transform;
            this.damage.checkedTime = 0;
            return DamageCheck.Instance.IsSkillCovered(this.damage, this.MeController.transform, enemy, true, false, false);
        }

        protected virtual bool CheckCanHalfAi()
        {
            return this.isHalfAi;
        }

        public virtual void UpdateOther()
        {
        }
    }
}
