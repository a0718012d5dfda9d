/*
 * Data record for one boss-betting round, read by BossHistoryView: its id, the boss id that bets
 * are matched against, a bet rate and the list of boss ids bet on.
 */
namespace Assets.Scripts.com.game.module.SummonBoss
{
    using System.Collections.Generic;
    using XLua;

    public class BOSSHistoryVo
    {
        public ushort id;
        public uint boren_boss;
        public byte bet_rateNum;
        public List<uint> list_betBoss;
        private static DelegateBridge _c__Hotfix0_ctor;

        public BOSSHistoryVo()
        {
            DelegateBridge bridge = _c__Hotfix0_ctor;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp16(this);
            }
        }
    }
}
