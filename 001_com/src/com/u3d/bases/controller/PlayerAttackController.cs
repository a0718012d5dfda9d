namespace com.u3d.bases.controller
{
    /// <summary>The attacks of a player (the hero, other players, followers), played one after the other.</summary>
    public class PlayerAttackController : AttackControllerBase
    {
        private void Update()
        {
            this.PlayNext();
        }
    }

    /// <summary>The attacks of a monster, played one after the other.</summary>
    public class MonsterAttackController : AttackControllerBase
    {
        private void Update()
        {
            this.PlayNext();
        }
    }

    /// <summary>
    /// A monster dies once its hp is gone and no death is playing or asked for yet, and once its
    /// display has its AI controller (added the frame after this one; the death reads its drops).
    /// </summary>
    public class MonsterDeathController : DeathController
    {
        protected override void CheckDeath()
        {
            base.CheckDeath();
            if (this.MeBaseRoleVo != null && this.MeBaseRoleVo.CurHp <= 0 && this.MeController.AiController != null && this.MeController.ACTControler != null
                && this.MeController.ACTControler.State != StateDeath && this.MeController.ACTControler.TempState != StateDeath)
            {
                this.MeController.DoDeath();
            }
        }
    }
}
