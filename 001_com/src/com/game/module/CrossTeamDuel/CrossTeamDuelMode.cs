using com.game.module.test;
using com.game.vo;
using Proto;

namespace com.game.module.CrossTeamDuel
{
    /// <summary>
    /// The cross-server team duel (module 93): whether the event runs, the player's ten-match
    /// count, the last fight and the season's totals. Update codes: 1 (with the state) the event
    /// opened or closed, 2 (with the info) the counts changed, 4 matching began, 5 the duel coin
    /// changed, 7 a fight began, 8 (with the result) a fight ended.
    /// </summary>
    public class CrossTeamDuelMode : BaseMode<CrossTeamDuelMode>
    {
        /// <summary>The map the duel is matched for and fought on.</summary>
        public const uint DUEL_MAP_ID = 96203;

        public bool IsStart;
        public uint countdown;
        public MultiDuelInfoMsg_93_1 duelInfo;
        public MultiDuelStatResultMsg_93_9 statResult;
        public MultiDuelBattleResultMsg_93_8 battleResult;
        public uint fightTime;

        public void UpdateInfo(MultiDuelInfoMsg_93_1 msg)
        {
            duelInfo = msg;
            DataUpdateWithParam(2, msg);
        }

        public void UpdateCoin(uint num)
        {
            MeVo.instance.ctdCoin = num;
            DataUpdate(5);
        }

        /// <summary>State 1: the event runs; anything else: closed.</summary>
        public void UpdateState(MultiDuelStateMsg_93_3 msg)
        {
            IsStart = msg.state == 1;
            countdown = msg.countdown;
            DataUpdateWithParam(1, msg);
        }

        public void UpdateMatchOK(byte type)
        {
            DataUpdate(4);
        }

        public void StartFight(uint time)
        {
            fightTime = time;
            battleResult = null;
            DataUpdate(7);
        }

        public void UpdateBattleResult(MultiDuelBattleResultMsg_93_8 msg)
        {
            battleResult = msg;
            DataUpdateWithParam(8, msg);
        }

        public void UpdateStatResult(MultiDuelStatResultMsg_93_9 msg)
        {
            statResult = msg;
        }
    }
}
