/*
 * Plain data holder for one boss round: id (default 1), time, HP, map, rewards, boss ids and bet
 * amounts.
 */
namespace Com.Game.Module.SummonBoss
{
    using System.Collections.Generic;

    public class RightInfo
    {
        public ushort id = 1;
        public ushort boss_time;
        public ushort boss_hp;
        public uint mapId;
        public uint fail_reward;
        public uint win_reward;
        public List<uint> list_boss;
        public List<ushort> list_betMoney;
    }
}
