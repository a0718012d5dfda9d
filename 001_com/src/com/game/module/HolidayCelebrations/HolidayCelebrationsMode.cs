/*
 * Holds the client state of the holiday celebration panel and decides whether the panel is open
 * and whether its task marker lights up. IsOpen compares server time with endTime, which this file
 * only ever raises: once from the configured copy-double window and once from the gift task
 * message. The two update methods store and reorder the task list, recompute the claimable flag
 * and call DataUpdate with their own code. RequestData asks each contributing module for fresh
 * data, and each module reports back through its own data update.
 */
using Com.Game.Module.Activity;
using Com.Game.Module.Exchange;
using com.game.data;
using com.game.manager;
using com.game.module.InvestPlan;
using com.game.module.Mall;
using com.game.module.Role;
using com.game.module.SystemData;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using Proto;
using PCustomDataType;
using System;
using com.game.Public.Message;

namespace com.game.module.HolidayCelebrations
{
    public class HolidayCelebrationsMode : BaseMode<HolidayCelebrationsMode>
    {
        /// <summary>
        /// These codes go to DataUpdate so a listener can tell a full task list refresh (1) from a
        /// single reward claim (2).
        /// </summary>
        public HolidayCelebrationsMode()
        {
            UPDATE_CODE_GiftHolidayTaskMsg = 1;
            UPDATE_CODE_GiftHolidayTaskRewardMsg = 2;
        }

        public bool IsOpen
        {
            get
            {
                // Record 8 is loaded once. Each time row holds six parts in DateTime constructor
                // order (year, month, day, hour, minute, second); time[0] is the start and time[1]
                // the end.
                if (this.holidayCopyDouble == null)
                {
                    holidayCopyDouble = BaseDataMgr.instance.GetDataById<SysHoliday>(8u);

                    CopyDoubleStartTime = TimeUtil.ConvertDateTimeInt(new DateTime(holidayCopyDouble.time[0][0],
                    holidayCopyDouble.time[0][1],
                    holidayCopyDouble.time[0][2],
                    holidayCopyDouble.time[0][3],
                    holidayCopyDouble.time[0][4],
                    holidayCopyDouble.time[0][5]));

                    CopyDoubleEndTime = TimeUtil.ConvertDateTimeInt(new DateTime(holidayCopyDouble.time[1][0],
                    holidayCopyDouble.time[1][1],
                    holidayCopyDouble.time[1][2],
                    holidayCopyDouble.time[1][3],
                    holidayCopyDouble.time[1][4],
                    holidayCopyDouble.time[1][5]));
                }

                // While server time is strictly inside the copy-double window, a later window end
                // replaces endTime; for example, endTime 1000 and window end 5000 give 5000.
                if (CopyDoubleStartTime < ServerTime.Instance.Timestamp && ServerTime.Instance.Timestamp < CopyDoubleEndTime && CopyDoubleEndTime > endTime)
                {
                    endTime = CopyDoubleEndTime;
                }

                return OpenLevelLimitManager.CheckOpenState(344, false) && ServerTime.Instance.Timestamp < this.endTime;
            }
        }

        public override bool ShowTips
        {
            get { return Singleton<ActivityMode>.Instance.ShowHHHdHolidayCelebrations || Singleton<InvestPlanMode>.Instance.ShowHHHdHolidayCelebrations || Singleton<ExchangeMode>.Instance.ShowHHHdHolidayCelebrations || this.ShowHHHdHolidayCelebrationsCrazy; }
        }

        public bool ShowHHHdHolidayCelebrationsCrazy
        {
            // _timestamp is an absolute server timestamp set by UpdateGiftHolidayTaskMsg. It stays
            // 0 when no task entry has a time, which keeps the marker off.
            get { return this.showHHHdHolidayCelebrationsCrazy == true && ServerTime.Instance.Timestamp < _timestamp; }
        }

        public void UpdateGiftHolidayTaskMsg(GiftHolidayTaskMsg_29_100 msg)
        {
            // Everything is cleared first, so a list without a timed entry leaves the task tab
            // closed and the marker off, yet listeners are still notified below.
            this.isOpenHolidayCelebrations = false;
            this.showHHHdHolidayCelebrationsCrazy = false;
            _timestamp = 0;
            if (msg.list.Count > 0)
            {
                // Only the first entry with a nonzero time is used. Its time is a remaining
                // duration, and adding the current server timestamp turns it into an absolute
                // expiry.
                GiftHolidayTaskMsg = msg.list.Find(o => o.time != 0);
                if (GiftHolidayTaskMsg != null)
                {
                    _timestamp = GiftHolidayTaskMsg.time + (uint)ServerTime.Instance.Timestamp;
                    // Claimable tasks (need met, state 0) get key -1 and sort first, then
                    // unreached state 0 tasks, then state 1; ties go by needPoint. With point 50,
                    // tasks (30, 0), (80, 0) and (20, 1) sort as 30, 80, 20.
                    GiftHolidayTaskMsg.list.Sort(
                        (l, r) =>
                        {
                            int lState = l.state;
                            int rState = r.state;
                            if (l.needPoint <= GiftHolidayTaskMsg.point && l.state == 0)
                            {
                                lState = -1;
                            }
                            if (r.needPoint <= GiftHolidayTaskMsg.point && r.state == 0)
                            {
                                rState = -1;
                            }
                            int res = lState.CompareTo(rState);
                            if (res != 0)
                            {
                                return res;
                            }
                            return l.needPoint.CompareTo(r.needPoint);
                        }
                    );
                    this.isOpenHolidayCelebrations = true;
                    // The stored time is rewritten in place, so from here on
                    // GiftHolidayTaskMsg.time is an absolute timestamp, not a duration.
                    GiftHolidayTaskMsg.time += (uint)ServerTime.Instance.Timestamp;
                    if (GiftHolidayTaskMsg.time > this.endTime)
                    {
                        this.endTime = GiftHolidayTaskMsg.time;
                    }

                    foreach (var item in GiftHolidayTaskMsg.list)
                    {
                        if (GiftHolidayTaskMsg.point >= item.needPoint && item.state == 0)
                        {
                            this.showHHHdHolidayCelebrationsCrazy = true;
                            break;
                        }
                    }
                }
            }

            DataUpdate(UPDATE_CODE_GiftHolidayTaskMsg);
        }

        /// <summary>
        /// Requires an earlier UpdateGiftHolidayTaskMsg that stored GiftHolidayTaskMsg and a task
        /// whose index equals msg.index; otherwise Find returns null and the assignment throws.
        /// </summary>
        public void UpdateGiftHolidayTaskRewardMsg(GiftHolidayTaskRewardMsg_29_101 msg)
        {
            // State 1 marks the task as claimed, which moves it behind every state 0 task in the
            // re-sort below.
            this.GiftHolidayTaskMsg.list.Find(o => o.index == msg.index).state = 1;
            this.GiftHolidayTaskMsg.list.Sort(
                (l, r) =>
                {
                    int lState = l.state;
                    int rState = r.state;
                    if (l.needPoint <= this.GiftHolidayTaskMsg.point && l.state == 0)
                    {
                        lState = -1;
                    }
                    if (r.needPoint <= this.GiftHolidayTaskMsg.point && r.state == 0)
                    {
                        rState = -1;
                    }
                    int res = lState.CompareTo(rState);
                    if (res != 0)
                    {
                        return res;
                    }
                    return l.needPoint.CompareTo(r.needPoint);
                }
            );

            // The flag is rebuilt from scratch, so claiming the last claimable task turns the
            // marker off.
            this.showHHHdHolidayCelebrationsCrazy = false;
            foreach (var item in this.GiftHolidayTaskMsg.list)
            {
                if (this.GiftHolidayTaskMsg.point >= item.needPoint && item.state == 0)
                {
                    this.showHHHdHolidayCelebrationsCrazy = true;
                    break;
                }
            }

            DataUpdate(UPDATE_CODE_GiftHolidayTaskRewardMsg);
        }

        public void RequestData()
        {
            // Each request is answered later; the view opens the matching tab when the module
            // reports through dataUpdated.
            Singleton<ActivityMode>.Instance.ApplyLoginLimitTimeInfo();

            Singleton<InvestPlanControl>.Instance.RequestActivitiesInfo();
            Singleton<MallMode>.Instance.ApplyLimitInfo(9, true);
            Singleton<InvestPlanControl>.Instance.GetPayTopListInfo();

            Singleton<HolidayCelebrationsControl>.Instance.requestGiftHolidayTaskMsg();
            Singleton<ExchangeMode>.Instance.RequestActExchange();
        }

        private void ShowHolidayCelebrationsTime()
        {
            this.HolidayCelebrationsTimeday = TimeUtil.GetServerDateTime().DayOfYear;
            if (Singleton<HolidayCelebrationsMode>.Instance.IsOpen == true)
            {
            }
        }

        public readonly int UPDATE_CODE_GiftHolidayTaskMsg;
        public readonly int UPDATE_CODE_GiftHolidayTaskRewardMsg;

        private SysHoliday holidayCopyDouble;
        /// <summary>
        /// The latest known end as a server timestamp; IsOpen compares it with
        /// ServerTime.Instance.Timestamp.
        /// </summary>
        public uint endTime;

        public uint CopyDoubleStartTime;
        public uint CopyDoubleEndTime;
        uint _timestamp = 0;

        public bool showHHHdHolidayCelebrationsCrazy = false;

        public bool isOpenHolidayCelebrations = false;

        public PHolidayTask GiftHolidayTaskMsg;

        int HolidayCelebrationsTimeday;
    }
}
