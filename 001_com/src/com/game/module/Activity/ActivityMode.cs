/*
 * Keeps the client-side state for a group of reward activities: daily login gifts, online, level
 * and Zhanli gifts, holiday login activities, Fb and invite-code rewards, notices, cost-return and
 * return-landing gifts, and the hundred gift. The Apply, Get and Send methods only build a request
 * with Module_29 or Module_89 and send it on AppNet.gameNet. The Update methods take decoded
 * server messages, store them in fields, recompute the tip flags through the Check methods and
 * then call DataUpdate with one of the byte codes declared in the class. Thresholds come from
 * BaseDataMgr config tables. Invite-user lists are saved through LocalVarManager as "#@$"-joined
 * strings under keys that end in the server month. Most list fields stay null until their own
 * Update handler has run, so the tip checks and the in-place updates depend on that order.
 */
namespace Com.Game.Module.Activity
{
    using com.game;
    using com.game.consts;
    using com.game.manager;
    using com.game.Public.LocalVar;
    using com.game.Public.Message;
    using com.game.data;
    using com.game.module.HolidayCelebrations;
    using com.game.module.SystemData;
    using com.game.module.test;
    using com.game.utils;
    using com.game.vo;
    using LitJson;
    using PCustomDataType;
    using Proto;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using UnityEngine;
    using XLua;

    /// <summary>
    /// XLua's Hotfix attribute marks this type so that its methods can be patched from Lua at run
    /// time. The class's own methods reach shared state through
    /// Singleton&lt;ActivityMode&gt;.Instance as well as through this.
    /// </summary>
    [Hotfix]
    public class ActivityMode : BaseMode<ActivityMode>
    {
        /// <summary>
        /// End time of the matched holiday login activity, set only by UpdateActivity.
        /// ShowHHHdHolidayCelebrations compares it with the server clock, so the flag expires on
        /// its own.
        /// </summary>
        private uint _timestamp;
        private bool showHHHdHolidayCelebrations;
        public bool isOpenHolidayCelebrations;
        /// <summary>
        /// Number of login days reported by the server. GetOpenDay and UpdateDayInfo compare it
        /// with the size of _status.
        /// </summary>
        private byte _day;
        /// <summary>
        /// Claimed login days stored as 1-based day numbers. Null until UpdateDayInfo runs;
        /// UpdateAward and ShowSevenDay dereference it.
        /// </summary>
        private List<byte> _status;
        private List<PCostReturnGift> _listGiftReturn;
        private float _onlineGiftTime;
        public float OnlineEndTime;
        /// <summary>
        /// Claimed online-gift tiers as 1-based numbers. CheckOnlineGiftTips looks up i + 1 in this
        /// list.
        /// </summary>
        private List<byte> _onlineGiftList;
        private byte _onlineGiftType;
        private List<byte> _levelGiftList;
        private byte _levelGiftType;
        private List<uint> _zhanliGiftList;
        private uint _zhanliGiftType;
        /// <summary>
        /// Login activities keyed by activity id. UpdateActivity, CheckLoginTips and the Check
        /// methods read it without a null check, so it must be filled before they run.
        /// </summary>
        public Dictionary<uint, PLoginActivity> loginActivityList;
        public bool isTestMode;
        public bool isTestModeSee;
        public byte hpflState = 2;
        public string hpflUrl = string.Empty;
        public List<PGoodsSimple> list_hpflReward;
        private bool _zhanliTips;
        private bool _loginTips;
        private bool _levelTips;
        private bool _returnTips;
        private bool _loginReturnTips;
        private uint _loginDay;
        private uint _loginRewardId;
        public PLoginActivityState loginLimitTimeReward;
        public ushort InviteNum;
        public List<PFbInviteGoods> FbInviteRewards;
        public List<InviteFriend> InvitableFbfriends;
        public int FbInviteCurPage = 1;
        public string TempInviteUsers = string.Empty;
        public bool needCheakLoginTips = true;
        /// <summary>
        /// Set once in the constructor from the size of a gift config list. UpdateDayInfo compares
        /// the claimed-day count against it.
        /// </summary>
        public readonly int LoginDays;
        private bool _zhanRewardIsEnd;
        private bool _loginRewardIsEnd;
        private bool _levelRewardIsEnd;
        public BindAcountAwardType BindAccountRewardState;
        public List<PReturnLandingActivity> ReturnLandingList;
        public int ReturnLandingGiftDay;
        public int ReturnLandingGiftType;
        /// <summary>
        /// Invite-code targets. UpdateInviteCodeGetReward mutates an entry's state in place instead
        /// of replacing the list.
        /// </summary>
        private List<PInviteCodeTarget> _codeTargets;
        private InviteCodeInfoMsg_89_1 _iCode;
        public GiftActivityNoticeMsg_29_40 gongGaoMsg;
        public GiftActivityNoticeMsg_29_40 activityNoticeMode;
        public bool isGongGao;
        private bool _showGongGaoTips;
        /// <summary>
        /// Cursor into activityNoticeMode.info that GetActivityNotice moves forward by one on each
        /// call.
        /// </summary>
        private int activityNum;
        /// <summary>
        /// Static, so the value is shared across instances. In the code shown, only
        /// UpdateGiftReturn writes it, and only to turn it off.
        /// </summary>
        public static bool IsShowGiftReturnTips = true;
        public bool ShowOnlineGiftTips;
        /// <summary>
        /// Lazily cached login-gift config rows, loaded on the first UpdateLoginRewardId call.
        /// </summary>
        private List<SysLoginGiftVo> datas;
        public bool firsthundredGift;
        public PHundredGift hundredGift;

        /// <summary>
        /// Codes passed to DataUpdate to tag which part of the state changed. Some handlers pass
        /// the raw number instead, for example DataUpdate(3) is ONLINE_GIFT_INFO and DataUpdate(9)
        /// is ZHANLI_GIFT_AWAR.
        /// </summary>
        public const byte UPDATE_AWARD_INFO = 1;
        public const byte UPDATE_GET_AWARD = 2;

        public const byte ONLINE_GIFT_INFO = 3;
        public const byte ONLINE_GIFT_AWAR = 4;

        public const byte LEVEL_GIFT_INFO = 5;
        public const byte LEVEL_GIFT_AWAR = 6;

        public const byte GONGGAO_INFO = 7;

        public const byte ZHANLI_GIFT_INFO = 8;
        public const byte ZHANLI_GIFT_AWAR = 9;

        public const byte BIND_AWARDS = 11;

        public const byte UPDATE_FACEBOOK_INVITE = 12;
        public const byte UPDATE_FACEBOOK_INVITE_AWARD = 13;

        public const byte UPDATE_INVITATIONCODE = 14;
        public const byte UPDATE_CODETARGETS = 15;

        public const byte UPDATE_SDK_BIND_REWARD_STATE = 16;

        public const byte UPDATE_HPFL = 17;

        public const byte UPDATE_LOGIN_REWARD_ID = 18;

        public const byte UPDATE_GIFT_RETURN = 19;
        public const byte UPDATE_RETURN_LANDING = 20;
        public const byte UPDATE_GIFT_RETURN_LANDING = 21;

        public const byte UPDATE_HUNDRED_GIFT = 23;

        /// <summary>
        /// UpdateActivity raises 100 after a full login-activity scan. UpdateReward raises 200
        /// after a single activity is refreshed.
        /// </summary>
        public const byte UPDATE_LOGIN_LIMIT_TIME = 100;
        public const byte UPDATE_LOGIN_LIMIT_TIME2 = 200;

        public bool ShowHHHdHolidayCelebrations
        {
            get
            {
                // True only while the holiday flag is set and the stored end time is still ahead
                // of server time. For example, with _timestamp 5000, the flag reads true at server
                // time 4999 and false at 5000, with no other call needed.
                return showHHHdHolidayCelebrations && _timestamp > ServerTime.Instance.Timestamp;
            }
        }

        /// <summary>
        /// 检查活动通用状态，登录刷新
        /// </summary>
        public void UpdateActivity()
        {
            // Forces the next login-tip scan. CheckLoginTips clears this flag again.
            needCheakLoginTips = true;
            // Resets all holiday state first, so a list with no matching activity leaves the flags
            // false and the end time 0.
            _timestamp = 0;
            showHHHdHolidayCelebrations = false;
            // The holiday type id comes from config row 1. An activity qualifies only if its id
            // has exactly four decimal digits (for example 1001), it is inside its time window,
            // and it equals this type id.
            uint type_id = BaseDataMgr.instance.GetDataById<SysHoliday>(1).type_id;
            isOpenHolidayCelebrations = false;
            foreach (KeyValuePair<uint, PLoginActivity> pair1 in Singleton<ActivityMode>.Instance.loginActivityList)
            {
                int num;
                if (((pair1.Value.id.ToString().Length == 4) && Singleton<ActivityMode>.Instance.CheckLoginActInTimeSpan(pair1.Key)) && (pair1.Value.id == type_id))
                {
                    isOpenHolidayCelebrations = true;
                    // Any status entry with state 1 turns the holiday tip on. The scan stops at
                    // the first such entry.
                    for (num = 0; num < pair1.Value.status.Count; num++)
                    {
                        if (pair1.Value.status[num].state == 1)
                        {
                            showHHHdHolidayCelebrations = true;
                            break;
                        }
                    }
                    // _timestamp was just reset to 0, so any positive endTime is stored here.
                    if (pair1.Value.endTime > _timestamp)
                    {
                        _timestamp = pair1.Value.endTime;
                    }
                    // The shared holiday end time is only ever pushed later, never earlier. A new
                    // end of 8000 replaces 6000, but 4000 leaves 6000 in place.
                    if (pair1.Value.endTime > Singleton<HolidayCelebrationsMode>.Instance.endTime)
                    {
                        Singleton<HolidayCelebrationsMode>.Instance.endTime = pair1.Value.endTime;
                    }
                    // Only the first qualifying activity in dictionary enumeration order is used.
                    break;
                }
            }
            DataUpdate(UPDATE_LOGIN_LIMIT_TIME);
        }

        /// <summary>
        /// Recomputes the holiday tip from one refreshed activity. _timestamp is left as
        /// UpdateActivity set it, so the getter still expires at that earlier end time.
        /// </summary>
        public void UpdateReward(PLoginActivity pLoginActivity)
        {
            needCheakLoginTips = true;
            showHHHdHolidayCelebrations = false;
            // An activity that has already ended keeps the tip off even when it has unclaimed
            // states.
            if (pLoginActivity.endTime > ServerTime.Instance.Timestamp)
            {
                for (int i = 0; i < pLoginActivity.status.Count; i++)
                {
                    if (pLoginActivity.status[i].state == 1)
                    {
                        showHHHdHolidayCelebrations = true;
                        break;
                    }
                }
            }
            DataUpdate(UPDATE_LOGIN_LIMIT_TIME2);
        }

        public bool IsOpen
        {
            get
            {
                return (OpenLevelLimitManager.CheckOpenState(0x12e, false) && true);
            }
        }

        public bool ShowSevenDay
        {
            get
            {
                // Shown while fewer than seven days have been claimed and the player's level has
                // reached the lvl of guide-limit row 0x139. Status must already be set by
                // UpdateDayInfo.
                return (((Status.Count < 7) && (MeVo.instance.Level >= BaseDataMgr.instance.GetDataById<SysGuideLimitVo>(0x139).lvl)) && true);
            }
        }

        public byte Day
        {
            get
            {
                return this._day;
            }
            private set
            {
                this._day = value;
            }
        }

        public List<byte> Status
        {
            get
            {
                return this._status;
            }
            private set
            {
                this._status = value;
            }
        }

        public List<PCostReturnGift> ListGiftReturn
        {
            get
            {
                return this._listGiftReturn;
            }
            private set
            {
                this._listGiftReturn = value;
            }
        }

        /// <summary>
        /// The countdown is kept as an absolute end on Unity's realtimeSinceStartup clock, which is
        /// not affected by timeScale. Setting 120 at realtime 1000 stores an end of 1120. Reading
        /// at 1050 returns 70, and reading at 1130 returns 0 instead of a negative value.
        /// </summary>
        public float OnlineGiftTime
        {
            get
            {
                if (OnlineEndTime < Time.realtimeSinceStartup)
                {
                    return 0f;
                }
                // The getter also refreshes the cached _onlineGiftTime as a side effect.
                _onlineGiftTime = OnlineEndTime - Time.realtimeSinceStartup;
                return _onlineGiftTime;
            }
            set
            {
                _onlineGiftTime = value;
                OnlineEndTime = _onlineGiftTime + Time.realtimeSinceStartup;
            }
        }

        public List<byte> OnlineGiftList
        {
            get
            {
                return this._onlineGiftList;
            }
            private set
            {
                this._onlineGiftList = value;
            }
        }

        public byte OnlineGiftType
        {
            get
            {
                return this._onlineGiftType;
            }
            private set
            {
                this._onlineGiftType = value;
            }
        }

        public List<byte> LevelGiftList
        {
            get
            {
                return this._levelGiftList;
            }
            private set
            {
                this._levelGiftList = value;
            }
        }

        public byte LevelGiftType
        {
            get
            {
                return this._levelGiftType;
            }
            private set
            {
                this._levelGiftType = value;
            }
        }

        public List<uint> ZhanliGiftList
        {
            get
            {
                return this._zhanliGiftList;
            }
            private set
            {
                this._zhanliGiftList = value;
            }
        }

        public uint ZhanliGiftType
        {
            get
            {
                return this._zhanliGiftType;
            }
            private set
            {
                this._zhanliGiftType = value;
            }
        }

        public bool ZhanliTips
        {
            get
            {
                return this._zhanliTips;
            }
            set
            {
                this._zhanliTips = value;
            }
        }

        public bool LoginTips
        {
            get
            {
                return this._loginTips;
            }
            set
            {
                this._loginTips = value;
            }
        }

        public bool LevelTips
        {
            get
            {
                return this._levelTips;
            }
            set
            {
                this._levelTips = value;
            }
        }

        public bool ReturnTips
        {
            get
            {
                return this._returnTips;
            }
            set
            {
                this._returnTips = value;
            }
        }

        public bool LoginReturnTips
        {
            get
            {
                return this._loginReturnTips;
            }
            set
            {
                this._loginReturnTips = value;
            }
        }

        public uint LoginDay
        {
            get
            {
                return this._loginDay;
            }
            private set
            {
                this._loginDay = value;
            }
        }

        public uint LoginRewardId
        {
            get
            {
                return this._loginRewardId;
            }
            private set
            {
                this._loginRewardId = value;
            }
        }

        /// <summary>
        /// Pages hold ten friends each and are rounded up. For example, 25 friends give 2.5, which
        /// becomes 3 pages, and an empty or null list gives 0.
        /// </summary>
        public int FbInviteTotalPage
        {
            get
            {
                if (InvitableFbfriends == null)
                {
                    return 0;
                }
                return Mathf.CeilToInt((float)(InvitableFbfriends.Count / 10f));
            }
        }

        /// <summary>
        /// Returns everything up to the current page, not just that page. With 25 friends, page 2
        /// yields the first 20 and page 3 yields all 25. The result is a new list from GetRange.
        /// </summary>
        public List<InviteFriend> GetInviteFriends
        {
            get
            {
                if (InvitableFbfriends == null)
                {
                    return new List<InviteFriend>();
                }
                return InvitableFbfriends.GetRange(0, Math.Min(FbInviteCurPage * 10, InvitableFbfriends.Count));
            }
        }

        /// <summary>
        /// Unknown ids and null entries give false. Type 2 activities are judged by restTime
        /// against Unity's Time.time. Other types show a tip if any status has state 1.
        /// </summary>
        public bool CheckActTips(uint id)
        {
            if (loginActivityList.ContainsKey(id))
            {
                PLoginActivity item = loginActivityList[id];
                if (item == null)
                {
                    return false;
                }
                if (item.type == 2)
                {
                    if (item.restTime < Time.time)
                    {
                        return true;
                    }
                }
                else
                {
                    foreach (PLoginActivityState state in loginActivityList[id].status)
                    {
                        if (state.state == 1)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Scans every activity without stopping early, and stores the combined result in
        /// LoginReturnTips as well as returning it. It clears needCheakLoginTips so callers can
        /// skip rescanning until UpdateActivity or UpdateReward sets it again.
        /// </summary>
        public bool CheckLoginTips()
        {
            needCheakLoginTips = false;
            LoginReturnTips = false;
            foreach (KeyValuePair<uint, PLoginActivity> item in loginActivityList)
            {
                if (item.Value.type == 2)
                {
                    if (item.Value.restTime < Time.time)
                    {
                        LoginReturnTips = true;
                    }
                }
                else
                {
                    for (int i = 0; i < item.Value.status.Count; i++)
                    {
                        if (item.Value.status[i].state == 1)
                        {
                            LoginReturnTips = true;
                        }
                    }
                }
            }
            return LoginReturnTips;
        }

        /// <summary>
        /// Both bounds are strict, so an activity is outside its span at exactly startTime and at
        /// exactly endTime. Unknown ids give false.
        /// </summary>
        public bool CheckLoginActInTimeSpan(uint id)
        {
            if (loginActivityList.ContainsKey(id))
            {
                int timestamp = ServerTime.Instance.Timestamp;
                if ((loginActivityList[id].startTime < timestamp) && (loginActivityList[id].endTime > timestamp))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the 0-based index of the first day, within the first seven, that has been
        /// reached but is missing from Status. 10 means there is no such day. For example, with Day
        /// 3 and Status {1, 3}, i = 0 is claimed, and i = 1 finds day 2 missing, so the result is
        /// 1. With Day 0 the result is always 10.
        /// </summary>
        public byte GetOpenDay()
        {
            byte num = 10;
            for (int i = 0; i < 7; i++)
            {
                if ((i < Singleton<ActivityMode>.Instance.Day) && !Singleton<ActivityMode>.Instance.Status.Contains((byte)(i + 1)))
                {
                    num = (byte)i;
                    break;
                }
            }
            return num;
        }

        public bool ZhanRewardIsEnd
        {
            get
            {
                return this._zhanRewardIsEnd;
            }
            set
            {
                this._zhanRewardIsEnd = value;
            }
        }

        public bool LoginRewardIsEnd
        {
            get
            {
                return this._loginRewardIsEnd;
            }
            set
            {
                this._loginRewardIsEnd = value;
            }
        }

        public bool LevelRewardIsEnd
        {
            get
            {
                return this._levelRewardIsEnd;
            }
            set
            {
                this._levelRewardIsEnd = value;
            }
        }

        /// <summary>
        /// This method and each request method down to ApplyGetReturnLandingGift only serializes
        /// arguments into a stream and sends it. None of them changes local fields.
        /// </summary>
        public void ApplyReturnLandingInfo()
        {
            MemoryStream stream = Module_29.write_29_59();
            AppNet.gameNet.send(stream);
        }

        public void ApplyLoginLimitTimeInfo()
        {
            MemoryStream stream = Module_29.write_29_43();
            AppNet.gameNet.send(stream);
        }

        public void ApplyDayInfo()
        {
            MemoryStream stream = Module_29.write_29_0();
            AppNet.gameNet.send(stream);
        }

        public void ApplyQQInviteInfo()
        {
            MemoryStream stream = Module_29.write_29_39();
            AppNet.gameNet.send(stream);
        }

        public void ApplyAward(byte day)
        {
            MemoryStream stream = Module_29.write_29_1(day);
            AppNet.gameNet.send(stream);
        }

        public void GetLoginReward()
        {
            MemoryStream stream = Module_29.write_29_55();
            AppNet.gameNet.send(stream);
        }

        public void ApplyOnlineGiftInfo()
        {
            MemoryStream stream = Module_29.write_29_5();
            AppNet.gameNet.send(stream);
        }

        public void ApplyGetOnlineGift(byte type)
        {
            MemoryStream stream = Module_29.write_29_6(type);
            AppNet.gameNet.send(stream);
        }

        public void QueryTestMode()
        {
            MemoryStream stream = Module_29.write_29_20();
            AppNet.gameNet.send(stream);
        }

        public void ApplyLevelGiftInfo()
        {
            MemoryStream stream = Module_29.write_29_7();
            AppNet.gameNet.send(stream);
        }

        public void ApplyGetLevelGift(byte type)
        {
            MemoryStream stream = Module_29.write_29_8(type);
            AppNet.gameNet.send(stream);
        }

        public void ApplyZhanliGiftInfo()
        {
            MemoryStream stream = Module_29.write_29_41();
            AppNet.gameNet.send(stream);
        }

        public void ApplyGetZhanliGift(uint type)
        {
            MemoryStream stream = Module_29.write_29_42(type);
            AppNet.gameNet.send(stream);
        }

        public void ApplyGetLoginLimitTimeGift(uint id, byte day)
        {
            MemoryStream stream = Module_29.write_29_44(id, day);
            AppNet.gameNet.send(stream);
        }

        public void ApplySDKBindAcountAward(uint id)
        {
            MemoryStream stream = Module_29.write_29_46(id);
            AppNet.gameNet.send(stream);
        }

        public void GetInviteCodeReward(uint id)
        {
            MemoryStream stream = Module_89.write_89_3(id);
            AppNet.gameNet.send(stream);
        }

        public void SetInviteCode(string inviteCode)
        {
            MemoryStream stream = Module_89.write_89_4(inviteCode);
            AppNet.gameNet.send(stream);
        }

        public void GetGiftReturn(uint id, byte pos)
        {
            MemoryStream stream = Module_29.write_29_57(id, pos);
            AppNet.gameNet.send(stream);
        }

        public void ApplyGetReturnLandingGift(uint id, byte day, byte type)
        {
            MemoryStream stream = Module_29.write_29_60(id, day, type);
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// The order matters: Day and Status are stored before the two flags are derived from them.
        /// For example, Day 5 with 3 claimed days sets LoginTips true. LoginRewardIsEnd becomes
        /// true once the claimed count equals LoginDays.
        /// </summary>
        public void UpdateDayInfo(GiftLoginGiftStatusMsg_29_0 msg)
        {
            Day = msg.day;
            Status = msg.status;
            LoginTips = Status.Count < Day;
            LoginRewardIsEnd = Status.Count == LoginDays;
            DataUpdate(UPDATE_AWARD_INFO);
        }

        public void UpdateReturnLangingInfo(GiftReturnLandingActivityMsg_29_59 msg)
        {
            ReturnLandingList = msg.list;
            DataUpdate(UPDATE_RETURN_LANDING);
        }

        /// <summary>
        /// Each update is matched by day against the rewards of the first ReturnLandingList entry
        /// only. Entries with no matching day are ignored. The list must already hold at least one
        /// activity from UpdateReturnLangingInfo.
        /// </summary>
        public void UpdateReturnLangingUpdate(GiftReturnLandingActivityUpdateMsg_29_61 msg)
        {
            foreach (PReturnLandingActivityUpdate activity in msg.list)
            {
                foreach (PReturnLandingActivityReward reward in ReturnLandingList[0].list)
                {
                    if (reward.day == activity.day)
                    {
                        reward.landStatus = activity.landStatus;
                        reward.payStatus = activity.payStatus;
                        break;
                    }
                }
            }
            // Recomputes ReturnTips from the merged statuses, but raises no DataUpdate event.
            CheckReturnLandingGiftTips();
        }

        /// <summary>
        /// Despite its name, this overload handles the return-landing reward reply. It records the
        /// day and type that were claimed.
        /// </summary>
        public void UpdateGetZhanliGift(GiftGetReturnLandingActivityRewardMsg_29_60 msg)
        {
            ReturnLandingGiftDay = msg.day;
            ReturnLandingGiftType = msg.type;
            DataUpdate(UPDATE_GIFT_RETURN_LANDING);
        }

        public void UpdateAward(GiftGetLoginGiftMsg_29_1 msg)
        {
            // Appends the claimed day without a duplicate check. Status must already exist from
            // UpdateDayInfo.
            Status.Add(msg.day);
            MessageManager.Show(LanguageManager.GetWord("ActivityMode_200"), MessageManager.ShowType.NORMAL);
            DataUpdate(UPDATE_GET_AWARD);
        }

        public void UpdateOnlineGift(GiftOnlineGiftMsg_29_5 msg)
        {
            // The setter turns the remaining seconds into an absolute end time. List and type are
            // stored before CheckOnlineGiftTips, which reads both.
            OnlineGiftTime = msg.remainTime;
            OnlineGiftList = msg.list;
            OnlineGiftType = msg.type;
            CheckOnlineGiftTips();
            DataUpdate(3);
        }

        public void UpdateGetOnlineGift(GiftGetOnlineGiftMsg_29_6 msg)
        {
            // Records the claimed tier, then recomputes the tip so it clears once every unlocked
            // tier has been claimed.
            OnlineGiftList.Add(msg.type);
            CheckOnlineGiftTips();
            DataUpdate(4);
        }

        public void UpdateLevelGiftInfo(GiftLevelGiftMsg_29_7 msg)
        {
            LevelGiftList = msg.typeList;
            checkLevelTips();
            DataUpdate(5);
        }

        public void UpdateZhanliGiftInfo(GiftFightpointGiftMsg_29_41 msg)
        {
            ZhanliGiftList = msg.list;
            checkZhanliTips();
            DataUpdate(8);
        }

        /// <summary>
        /// Counts level-gift config rows whose type is at or below the player's level, then
        /// compares that count with the claimed list. With thresholds 10, 20 and 30, level 25 and
        /// one claim, 2 &gt; 1 and the tip shows. LevelGiftList must be non-null.
        /// </summary>
        public void checkLevelTips()
        {
            int num = 0;
            List<SysGiftVo> giftListByID = BaseDataMgr.instance.GetGiftListByID(0xf4243, null);
            foreach (SysGiftVo vo in giftListByID)
            {
                if (vo.type <= MeVo.instance.Level)
                {
                    num++;
                }
            }
            LevelTips = num > LevelGiftList.Count;
            LevelRewardIsEnd = giftListByID.Count == LevelGiftList.Count;
        }

        /// <summary>
        /// Same counting as checkLevelTips, but against FightPoint. When ZhanliGiftList is still
        /// null, both flags keep their previous values.
        /// </summary>
        public void checkZhanliTips()
        {
            if (ZhanliGiftList != null)
            {
                int num = 0;
                List<SysGiftVo> giftListByID = BaseDataMgr.instance.GetGiftListByID(1000005, null);
                foreach (SysGiftVo vo in giftListByID)
                {
                    if ((ulong)vo.type <= MeVo.instance.FightPoint)
                    {
                        num++;
                    }
                }
                ZhanliTips = num > ZhanliGiftList.Count;
                ZhanRewardIsEnd = giftListByID.Count == ZhanliGiftList.Count;
            }
        }

        public void UpdateGetLevelGift(GiftGetLevelGiftMsg_29_8 msg)
        {
            LevelGiftType = msg.type;
            // Adds the claimed type only if it is not already there, so a repeated reply does not
            // inflate the claimed count used by the tip checks. A null list skips the add, but the
            // event still fires.
            if ((LevelGiftList != null) && (LevelGiftList.IndexOf(LevelGiftType) == -1))
            {
                LevelGiftList.Add(LevelGiftType);
            }
            DataUpdate(6);
        }

        public void UpdateGetZhanliGift(GiftGetFightpointGiftMsg_29_42 msg)
        {
            ZhanliGiftType = msg.type;
            if ((ZhanliGiftList != null) && (ZhanliGiftList.IndexOf(ZhanliGiftType) == -1))
            {
                ZhanliGiftList.Add(ZhanliGiftType);
            }
            DataUpdate(9);
        }

        public void UpdateInviteCodeGetReward(uint targetId)
        {
            // CodeTargets must be set by UpdateInviteCodeTarget first. An unknown target id
            // changes nothing and raises no event.
            PInviteCodeTarget target = CodeTargets.Find(o => o.targetId == targetId);
            if (target != null)
            {
                target.state = 2;
                DataUpdate(UPDATE_INVITATIONCODE);
            }
        }

        public List<PInviteCodeTarget> CodeTargets
        {
            get
            {
                return this._codeTargets;
            }
            private set
            {
                this._codeTargets = value;
            }
        }

        public void UpdateInviteCodeTarget(List<PInviteCodeTarget> list)
        {
            CodeTargets = list;
            DataUpdate(UPDATE_CODETARGETS);
        }

        public InviteCodeInfoMsg_89_1 ICode
        {
            get
            {
                return this._iCode;
            }
            private set
            {
                this._iCode = value;
            }
        }

        public void UpdateInvitationCode(InviteCodeInfoMsg_89_1 msg)
        {
            ICode = msg;
            DataUpdate(UPDATE_INVITATIONCODE);
        }

        public bool ShowGongGaoTips
        {
            get
            {
                return this._showGongGaoTips;
            }
            set
            {
                this._showGongGaoTips = value;
            }
        }

        /// <summary>
        /// Sends the request for notice data of the given type. gongGaoMsg and activityNoticeMode
        /// are public fields that GetGongGaoInfo and GetActivityNotice only read.
        /// </summary>
        public void ApplyGetGongGao(byte type)
        {
            MemoryStream stream = Module_29.write_29_40(type);
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// A linear search by the notice's order field. Returns null when no message is stored or
        /// no entry matches.
        /// </summary>
        public PActivityNotice GetGongGaoInfo(ushort type)
        {
            if (gongGaoMsg != null)
            {
                for (int i = 0; i < gongGaoMsg.info.Count; i++)
                {
                    if (type == gongGaoMsg.info[i].order)
                    {
                        return gongGaoMsg.info[i];
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Each call returns the next notice and advances the cursor, even past the end. With three
        /// notices, calls return info[0], info[1] and info[2], and after that null. ShowGongGaoTips
        /// stays true after the first two calls and turns false after the third, because it tracks
        /// whether another notice remains.
        /// </summary>
        public PActivityNotice GetActivityNotice()
        {
            PActivityNotice notice = null;
            if (this.activityNoticeMode != null)
            {
                if (this.activityNum < this.activityNoticeMode.info.Count)
                {
                    notice = this.activityNoticeMode.info[this.activityNum];
                }
                else
                {
                    notice = null;
                }
                this.activityNum++;
            }
            if ((this.activityNoticeMode != null) && (this.activityNum < this.activityNoticeMode.info.Count))
            {
                this.ShowGongGaoTips = true;
            }
            else
            {
                this.ShowGongGaoTips = false;
            }
            return notice;
        }

        public void ApplyFbInviteInfo()
        {
            // The request is sent only when GameConst.IsBrateZoTw returns true. Otherwise the call
            // does nothing.
            if (GameConst.IsBrateZoTw())
            {
                MemoryStream stream = Module_29.write_29_49();
                AppNet.gameNet.send(stream);
            }
        }

        public void GetFbInviteReward(ushort id)
        {
            MemoryStream stream = Module_29.write_29_50(id);
            AppNet.gameNet.send(stream);
        }

        public void SendInviteUsers(List<string> fbUsers)
        {
            MemoryStream stream = Module_29.write_29_48(fbUsers);
            AppNet.gameNet.send(stream);
        }

        public void SendhpflInfo()
        {
            MemoryStream stream = Module_29.write_29_52();
            AppNet.gameNet.send(stream);
        }

        public void SendGethpflReward()
        {
            MemoryStream stream = Module_29.write_29_53();
            AppNet.gameNet.send(stream);
        }

        public void GetHundredGift(uint id)
        {
            MemoryStream stream = Module_29.write_29_73(id);
            AppNet.gameNet.send(stream);
        }

        public void GetHundredInfo()
        {
            MemoryStream stream = Module_29.write_29_72();
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// The pending invite list is stored under a key suffixed with the server month number.
        /// Splitting drops empty pieces, so an empty stored string sends nothing.
        /// </summary>
        public void CheckAndSendInviteUsers()
        {
            DateTime serverDateTime = TimeUtil.GetServerDateTime();
            string input = LocalVarManager.GetString("facebook_invite_user_list_" + serverDateTime.Month, string.Empty);
            string[] separator = new string[] { "#@$" };
            string[] strArray2 = input.Split(separator, StringSplitOptions.RemoveEmptyEntries);
            if (strArray2.Length > 0)
            {
                List<string> fbUsers = new List<string>(strArray2);
                this.SendInviteUsers(fbUsers);
                Debug.LogWarning("CheckAndSendInviteUsers:" + input);
            }
        }

        /// <summary>
        /// Removes the first occurrence of each given id from the pending list. For example,
        /// "a#@$b#@$c" minus [b] is saved as "a#@$c". When nothing is left, or nothing was stored,
        /// an empty string is saved.
        /// </summary>
        public void RemoveInviteUsers(List<string> remove_users)
        {
            DateTime serverDateTime = TimeUtil.GetServerDateTime();
            string input = LocalVarManager.GetString("facebook_invite_user_list_" + serverDateTime.Month, string.Empty);
            string[] separator = new string[] { "#@$" };
            string[] strArray2 = input.Split(separator, StringSplitOptions.RemoveEmptyEntries);
            string str2 = string.Empty;
            if (strArray2.Length > 0)
            {
                List<string> list = new List<string>(strArray2);
                for (int i = 0; i < remove_users.Count; i++)
                {
                    list.Remove(remove_users[i]);
                }
                if (list.Count > 0)
                {
                    str2 = string.Join("#@$", list.ToArray());
                }
            }
            Debug.LogWarning("RemoveInviteUsers:" + input + "," + str2);
            LocalVarManager.SetString("facebook_invite_user_list_" + serverDateTime.Month, str2);
        }

        /// <summary>
        /// Clears only the pending list. The "has invited" list for the month is left as it is.
        /// </summary>
        public void ClearInviteUsers()
        {
            DateTime serverDateTime = TimeUtil.GetServerDateTime();
            LocalVarManager.SetString("facebook_invite_user_list_" + serverDateTime.Month, string.Empty);
        }

        /// <summary>
        /// Merges the "#@$"-separated ids in s into two month-keyed lists: the pending list that is
        /// sent to the server, and the "has invited" list that FacebookInviteFriends uses to
        /// filter. The raw input is kept in TempInviteUsers.
        /// </summary>
        public void AddInviteUsers(string s)
        {
            DateTime serverDateTime = TimeUtil.GetServerDateTime();
            string str = LocalVarManager.GetString("facebook_invite_user_list_" + serverDateTime.Month, string.Empty);
            string str2 = LocalVarManager.GetString("facebook_has_invite_user_list_" + serverDateTime.Month, string.Empty);
            string[] separator = new string[] { "#@$" };
            Singleton<ActivityMode>.Instance.TempInviteUsers = s;
            string[] strArray2 = Singleton<ActivityMode>.Instance.TempInviteUsers.Split(separator, StringSplitOptions.RemoveEmptyEntries);
            // The inner loop below removes each of the users just invited from the invitable list.
            if (this.InvitableFbfriends == null)
            {
                this.InvitableFbfriends = new List<InviteFriend>();
            }
            string[] strArray3 = str.Split(separator, StringSplitOptions.RemoveEmptyEntries);
            string[] strArray4 = str2.Split(separator, StringSplitOptions.RemoveEmptyEntries);
            List<string> list = new List<string>(strArray3);
            List<string> list2 = new List<string>(strArray4);
            // Ids already present in either list are not added again, so repeated invites of the
            // same user keep each stored list unique.
            for (int i = 0; i < strArray2.Length; i++)
            {
                if (!list.Contains(strArray2[i]))
                {
                    list.Add(strArray2[i]);
                }
                if (!list2.Contains(strArray2[i]))
                {
                    list2.Add(strArray2[i]);
                }
                for (int j = 0; j < this.InvitableFbfriends.Count; j++)
                {
                    if (this.InvitableFbfriends[j].userid == strArray2[i])
                    {
                        this.InvitableFbfriends.RemoveAt(j);
                        break;
                    }
                }
            }
            // Both lists are written back before sending. The request carries the whole pending
            // list, not just the newly added ids.
            string str4 = string.Join("#@$", list.ToArray());
            LocalVarManager.SetString("facebook_invite_user_list_" + serverDateTime.Month, str4);
            Debug.LogWarning("AddInviteUsers:" + str + "," + str4);
            string str5 = string.Join("#@$", list2.ToArray());
            LocalVarManager.SetString("facebook_has_invite_user_list_" + serverDateTime.Month, str5);
            this.SendInviteUsers(list);
        }

        /// <summary>
        /// Builds InvitableFbfriends from a JSON array in fb_invitable_friend_list.txt under
        /// persistentDataPath. Each element needs "id" and "name", and ids already in this month's
        /// "has invited" list are skipped. File.ReadAllText throws if the file does not exist.
        /// </summary>
        public void FacebookInviteFriends()
        {
            DateTime time;
            List<string> list;
            JsonData data;
            string str2 = File.ReadAllText(Application.persistentDataPath + "/fb_invitable_friend_list.txt");
            time = TimeUtil.GetServerDateTime();
            string str3 = LocalVarManager.GetString("facebook_has_invite_user_list_" + time.Month, string.Empty);
            string[] separator = new string[] { "#@$" };
            string[] strArray2 = str3.Split(separator, StringSplitOptions.RemoveEmptyEntries);
            list = new List<string>(strArray2);
            data = JsonMapper.ToObject(str2);
            // When the parsed JSON is not an array, the existing friend list is kept unchanged
            // rather than cleared.
            if ((data != null) && data.IsArray)
            {
                this.InvitableFbfriends = new List<InviteFriend>();
                for (int i = 0; i < data.Count; i++)
                {
                    string item = data[i]["id"].ToString();
                    if (!list.Contains(item))
                    {
                        InviteFriend itemfb = new InviteFriend();
                        itemfb.userid = item;
                        itemfb.name = data[i]["name"].ToString();
                        this.InvitableFbfriends.Add(itemfb);
                    }
                }
            }
        }

        public void UpdateFbInviteInfo(GiftFbInviteGoodsInfoMsg_29_49 msg)
        {
            InviteNum = msg.hasInviteCount;
            FbInviteRewards = msg.inviteGoodsList;
            DataUpdate(UPDATE_FACEBOOK_INVITE);
        }

        /// <summary>
        /// Sets the state of the reward with the given id to 0. If no id matches, only the event
        /// fires. FbInviteRewards must be set by UpdateFbInviteInfo first.
        /// </summary>
        public void UpdateGetFbInviteReward(ushort id)
        {
            int i;
            for (i = 0; i < FbInviteRewards.Count; i++)
            {
                if (FbInviteRewards[i].id == id)
                {
                    FbInviteRewards[i].state = 0;
                    break;
                }
            }
            DataUpdate(UPDATE_FACEBOOK_INVITE_AWARD);
        }

        internal void UpdateSDKBindRewardState(byte state)
        {
            // The byte is cast straight to the enum without a range check. The event raised is 11
            // (BIND_AWARDS), not UPDATE_SDK_BIND_REWARD_STATE.
            this.BindAccountRewardState = (BindAcountAwardType)state;
            this.DataUpdate(11);
        }

        /// <summary>
        /// OnlineGiftType is read as the number of unlocked tiers, and the config list length caps
        /// the scan. With type 3 and claims {1, 3}, i = 1 finds tier 2 unclaimed and the tip shows.
        /// </summary>
        public void CheckOnlineGiftTips()
        {
            ShowOnlineGiftTips = false;
            List<SysGiftVo> giftListByID = BaseDataMgr.instance.GetGiftListByID(1000004, null);
            for (int i = 0; i < giftListByID.Count; i++)
            {
                if ((i < OnlineGiftType) && (OnlineGiftList.IndexOf((byte)(i + 1)) == -1))
                {
                    ShowOnlineGiftTips = true;
                    break;
                }
            }
        }

        /// <summary>
        /// Any reward with payStatus 1 or landStatus 1 sets ReturnTips and returns at once. A null
        /// list gives false.
        /// </summary>
        public bool CheckReturnLandingGiftTips()
        {
            if (ReturnLandingList != null)
            {
                foreach (PReturnLandingActivity activity in ReturnLandingList)
                {
                    foreach (PReturnLandingActivityReward reward in activity.list)
                    {
                        if ((reward.payStatus == 1) || (reward.landStatus == 1))
                        {
                            ReturnTips = true;
                            return true;
                        }
                    }
                }
            }
            ReturnTips = false;
            return false;
        }

        internal void UpdateLoginDay(uint day)
        {
            LoginDay = day;
        }

        /// <summary>
        /// Picks the config row after lastRewardId, with 0 meaning the first row. With rows 101,
        /// 102 and 103, 102 gives 103, while 103 or an id that is not found leaves 0. When
        /// lastRewardId is 0, the config list must be non-empty.
        /// </summary>
        internal void UpdateLoginRewardId(uint lastRewardId)
        {
            if (datas == null)
            {
                datas = BaseDataMgr.instance.GetDataListByType<SysLoginGiftVo>(null);
            }
            uint loginRewardId = 0;
            if (lastRewardId == 0)
            {
                loginRewardId = this.datas[0].id;
            }
            else
            {
                for (int i = 0; i < this.datas.Count; i++)
                {
                    SysLoginGiftVo vo = this.datas[i];
                    if ((vo.id == lastRewardId) && (i != (this.datas.Count - 1)))
                    {
                        vo = this.datas[i + 1];
                        loginRewardId = vo.id;
                    }
                }
            }
            LoginRewardId = loginRewardId;
            DataUpdate(UPDATE_LOGIN_REWARD_ID);
        }

        /// <summary>
        /// The config row's id itself is compared with LoginDay. Reward id 3 is claimable once
        /// LoginDay reaches 3. A missing row gives false.
        /// </summary>
        internal bool CanGetLoginReward()
        {
            bool flag = false;
            SysLoginGiftVo dataById = BaseDataMgr.instance.GetDataById<SysLoginGiftVo>(LoginRewardId);
            if (dataById != null)
            {
                flag = dataById.id <= LoginDay;
            }
            return flag;
        }

        internal void UpdateGiftReturn(List<PCostReturnGift> list)
        {
            ListGiftReturn = list;
            // An empty list turns the shared tip off. A non-empty list does not turn it back on.
            if (list.Count == 0)
            {
                IsShowGiftReturnTips = false;
            }
            DataUpdate(UPDATE_GIFT_RETURN);
        }

        /// <summary>
        /// Merges partial updates by gift id and then by pos, changing only rewardNum. Unknown ids
        /// or positions are skipped. With no stored list it returns without raising an event.
        /// </summary>
        internal void UpdateGiftReturnData(List<PCostReturnUpdate> list)
        {
            if (ListGiftReturn == null)
            {
                return;
            }
            foreach (PCostReturnUpdate item in list)
            {
                PCostReturnGift gift = ListGiftReturn.Find(o => item.id == o.id);
                if (gift != null)
                {
                    PCostReturnGoods goods = gift.list.Find(o => o.pos == item.pos);
                    if (goods != null)
                    {
                        goods.rewardNum = item.rewardNum;
                    }
                }
            }
            DataUpdate(UPDATE_GIFT_RETURN);
        }

        /// <summary>
        /// True when there is no hundred gift or its endTime has been reached by server time.
        /// </summary>
        public bool isGetHundred
        {
            get
            {
                return ((hundredGift == null) || (ServerTime.Instance.Timestamp >= hundredGift.endTime));
            }
        }

        /// <summary>
        /// Only the first list entry is kept. The first time each player id sees one, a PlayerPrefs
        /// key built from the player id is set to 1 and saved, and firsthundredGift is raised. The
        /// view gets the remaining seconds; for example, endTime 1000 at server time 400 passes
        /// 600.
        /// </summary>
        public void UpdateHundredGiftInfo(GiftHundredInfoMsg_29_72 msg)
        {
            if (msg.list.Count > 0)
            {
                hundredGift = msg.list[0];
                if (PlayerPrefs.GetInt(MeVo.instance.Id + "firsthundredGift", 0) == 0)
                {
                    PlayerPrefs.SetInt(MeVo.instance.Id + "firsthundredGift", 1);
                    firsthundredGift = true;
                    PlayerPrefs.Save();
                }
                Singleton<HundredGiftView>.Instance.UpdateTime((int)(hundredGift.endTime - ServerTime.Instance.Timestamp));
            }
            else
            {
                hundredGift = null;
            }
            DataUpdate(UPDATE_HUNDRED_GIFT);
        }

        /// <summary>
        /// Drops the hundred gift so isGetHundred reads true, then notifies with
        /// UPDATE_HUNDRED_GIFT.
        /// </summary>
        public void UpdateActivityId()
        {
            hundredGift = null;
            DataUpdate(UPDATE_HUNDRED_GIFT);
        }

        public ActivityMode()
        {
            // Reads the gift config once. LoginDays is readonly, so later config changes do not
            // reach UpdateDayInfo's end check.
            LoginDays = BaseDataMgr.instance.GetGiftListByID(1000001, null).Count;
        }
    }
}
