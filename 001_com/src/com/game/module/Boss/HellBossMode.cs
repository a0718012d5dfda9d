/*
 * Stores the remaining and total counts from the 8_65 message and notifies listeners with
 * UPDATE_TIMES; ShowTips is true while entries remain and the VIP_BOSS module is open.
 */
using com.game.module.test;
using Proto;

namespace Com.Game.Module.Boss
{
	public class HellBossMode : BaseMode<HellBossMode>
	{
        public byte remainTimes = 0;
        public byte totalTimes = 0;

        public const int UPDATE_TIMES = 2;

		public bool firstShowTips;
        public HellBossMode()
        {
            firstShowTips = true;
        }
        public bool ShowTips
		{
			get
			{
                return (remainTimes > 0) && OpenLevelLimitManager.CheckOpenState((int)ModuleID.VIP_BOSS, false); ;
			}
		}

        /// <summary>
        /// Because UpdateTimes clears this, only the first message received sets firstShowTips back
        /// to true.
        /// </summary>
        public bool isOpenView = true;

        public void UpdateTimes(DungeonVipBossInfoMsg_8_65 msg)
        {
            if (isOpenView)
            {
                firstShowTips = true;
            }
            totalTimes = msg.totalTimes;
            remainTimes = msg.remainTimes;
            DataUpdate((int)UPDATE_TIMES);
            isOpenView = false;
        }
    }
}
