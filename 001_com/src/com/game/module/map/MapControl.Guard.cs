using Com.Game.Module.GuardShengZong;
using com.game.module.test;
using com.game.vo;

namespace com.game.module.map
{
    public partial class MapControl
    {
        /// <summary>Puts the teammates picked for the guard copy (GuardMode.teammateAttrs) on the map.</summary>
        public void CreateGuardTeammates()
        {
            if (Singleton<GuardMode>.Instance.teammateAttrs == null) return;
            foreach (PlayerVo vo in Singleton<GuardMode>.Instance.teammateAttrs)
            {
                PlayerMgr.instance.addPlayer(vo);
            }
        }
    }
}
