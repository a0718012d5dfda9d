using com.game;
using com.game.module.fight.vo;
using UnityEngine;

namespace com.u3d.bases.controller
{
    /// <summary>
    /// A monster being hit: the hit effect; on maps the server keeps in step nothing more, else,
    /// when the skill staggers it, the hit action and the push to where the hit sends it.
    /// </summary>
    public class MonsterBeAttackedController : BeAttackedControllerBase
    {
        public override void BeAttacked(ActionVo actionVo)
        {
            actionVo.Target = this.meController.Me.GoBase;
            this.ShowBeAttackedEffect(actionVo);
            if (MapParser.Instance.NeedSyn || !this.CheckHurtStiff(actionVo.SkillId, actionVo.isFollow))
            {
                return;
            }
            this.meController.ACTControler.SetState(ActionState.HURT1);
            Vector3 dest = actionVo.HurtDestination;
            if (dest != Vector3.zero && MapParser.Instance.isCanMove(dest.x, dest.z))
            {
                this.meController.transform.position = dest;
            }
        }
    }
}
