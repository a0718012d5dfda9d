/*
 * Holds the state of this mode and relays server data to views as numbered update events. Codes 1
 * and 2 are raised without a parameter after the end time or info message is stored. Codes 3 to 6
 * pass the message itself, or only its card list for code 5, as the event parameter.
 */
using UnityEngine;
using XLua;
using Proto;
using com.game.module.test;
using com.game.module.SystemData;

namespace com.game.module.TwelveHolyWar
{
    /// <summary>
    /// 十二圣战
    /// </summary>
    public class TwelveHolyWarMode : BaseMode<TwelveHolyWarMode>
    {
        public readonly int UPDATE_CODE_1 = 1;
        public readonly int UPDATE_CODE_2 = 2;
        public readonly int UPDATE_CODE_3 = 3;
        public readonly int UPDATE_CODE_4 = 4;
        public readonly int UPDATE_CODE_5 = 5;
        public readonly int UPDATE_CODE_6 = 6;

        /// <summary>
        /// This is the absolute server timestamp at which the activity ends. For example, a time of
        /// 300 received at timestamp 1000 gives 1300, so ShowActivity stays true until the
        /// timestamp passes 1300, provided both function-open checks also pass.
        /// </summary>
        public int ActivityTime;
        public HolyWarInfoMsg_129_2 HolyWarInfoMsg = new HolyWarInfoMsg_129_2();
        
        public bool ShowActivity
        {
            get
            {
                return ActivityTime > ServerTime.Instance.Timestamp && OpenLevelLimitManager.CheckOpenState((int)NewOpenType.KingCompetition, false) && GameConfig.isFuncOpen((int)NewOpenType.KingCompetition);
            }
        }

        public override bool ShowTips
        {
            get
            {
                // This reads the stored info message, which a 129_2 reply replaces entirely and a
                // 129_5 draw reply updates in place.
                return HolyWarInfoMsg.drawCount > 0;
            }
        }

        public void UpdateHolyWarStateMsg(ushort time)
        {
            ActivityTime = time + ServerTime.Instance.Timestamp;
            DataUpdate(UPDATE_CODE_1);

        }
        public void UpdateHolyWarInfoMsg(HolyWarInfoMsg_129_2 msg)
        {
            HolyWarInfoMsg = msg;
            DataUpdate(UPDATE_CODE_2);

        }
        public void UpdateHolyWarRankMsg(HolyWarRankMsg_129_3 msg)
        {
            DataUpdateWithParam(UPDATE_CODE_3, msg);

        }
        public void UpdateHolyWarDrawInfoMsg(HolyWarDrawInfoMsg_129_4 msg)
        {
            DataUpdateWithParam(UPDATE_CODE_4, msg);
        }
        public void UpdateHolyWarDrawInfoMsg(HolyWarDrawMsg_129_5 msg)
        {
            // Only drawCount is copied into the stored info message, so its other fields keep the
            // values from the last 129_2 reply.
            HolyWarInfoMsg.drawCount = msg.drawCount;
            DataUpdateWithParam(UPDATE_CODE_5, msg.list);
        }

        public void UpdateHolyWarSceneInfoMsg(HolyWarSceneInfoMsg_129_6 msg)
        {
            DataUpdateWithParam(UPDATE_CODE_6, msg);

        }
    }
}
