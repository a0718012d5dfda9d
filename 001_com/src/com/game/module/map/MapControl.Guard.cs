using Com.Game.Module.GuardShengZong;
using com.game.module.test;
using com.game.vo;

namespace com.game.module.map
{
    public partial class MapControl
    {
        /// <summary>
        /// Whether a trump's talent may change the player's body: off once a duel's result is sent
        /// (ShenMoDian, GuildRift), on again in the next scene.
        /// </summary>
        public bool CanChangeBody = true;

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
