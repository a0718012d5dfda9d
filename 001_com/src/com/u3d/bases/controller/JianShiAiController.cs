using com.game.vo;
using com.u3d.bases.display;
using UnityEngine;

namespace com.u3d.bases.controller
{
    /// <summary>
    /// The automatic play of a fighter that a player owns (the hero, a follower): it moves into
    /// attack range of an enemy; the hero's and the follower's rules derive from it.
    /// </summary>
    public class JianShiAiController : AiControllerBase
    {
        public bool IsShouDong;
        /// <summary>Whether the fighter may use its skills on its own.</summary>
        protected bool _canUseSkill = true;
        /// <summary>Whether this frame's play found something to do; a follower with none goes back to its master.</summary>
        protected bool updateIsEnd;

        protected PlayerVo _mePlayerVo
        {
            get { return this.MeController == null ? null : this.MeController.GetMeVo() as PlayerVo; }
        }

        public virtual void Init()
        {
        }

        public virtual void MoveToAttackRange(ActionDisplay enemyDisplay)
        {
            this.MeController.MoveTo(enemyDisplay.GoBase.transform.position.x, enemyDisplay.GoBase.transform.position.y);
        }

        protected virtual void Update()
        {
            this.updateIsEnd = false;
            this.UpdateOther();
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
