/*
 * Adds player-specific handling to the base death check. Outside story mode, a player still in the
 * death state with HP above zero is brought back to idle and its foot shadow is shown again. Death
 * is triggered when HP is zero or less and neither the current nor the pending state is already
 * death.
 */
using com.game.module.test;
using com.game.vo;
using com.game.utils;
using com.game;
using com.game.module.map;
using Com.Game.Module.TeamCopy;

namespace com.u3d.bases.controller
{
    public class PlayerDeathController : DeathController
    {
        protected override void CheckDeath()
        {
            base.CheckDeath();

            if (MeBaseRoleVo.CurHp > 0 && MeController.ACTControler.State == StateDeath && !MapMode.InStory)
            {
                MeController.ACTControler.SetState(StateIdle);
                MeController.Me.ShowFootShadow(true);
            }

            
            // Checking TempState as well keeps DoDeath from running again while a death state is
            // pending.
            if (MeBaseRoleVo.CurHp <= 0 && MeController.ACTControler.State != StateDeath && MeController.ACTControler.TempState != StateDeath)
            {
                MeController.DoDeath();

                //检测死亡时是否是采集状态，如果是，发送采集中断接口
                if (MeController.Me == AppMap.Instance.me)
                {
                    // For the local player only, collecting is interrupted using the current
                    // collect id, and the team copy module is told of the death.
                    if (Singleton<CollectMode>.Instance.IsCollecting())
                    {
                        Singleton<CollectMode>.Instance.CollectOut(Singleton<CollectView>.Instance.collectId);
                    }

                    Singleton<TeamCopyMode>.Instance.SendDeath();
                }
            }

           
            
        }
    }
}
