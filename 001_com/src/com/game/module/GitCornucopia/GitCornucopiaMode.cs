/*
 * Holds the latest cornucopia and recharge-gift replies and derives their open state and red-dot
 * flags from the first entry of each list. UpdateInfo and UpdateRecharge replace the stored
 * message. UpdateReward and UpdateRechargeReward patch it in place, so they need the matching info
 * message stored first. Each calls DataUpdate with its code and then recomputes its red-dot flag.
 */
using com.game.module.test;
using Proto;
using PCustomDataType;
using System.Collections.Generic;
using com.game.module.SystemData;

namespace com.game.module.GitCornucopia
{
    class GitCornucopiaMode : BaseMode<GitCornucopiaMode>
    {

        /// <summary>
        /// Codes passed to DataUpdate to tell listeners which data changed.
        /// </summary>
        public const byte UPDATE_IINFO = 1;

        public const byte UPDATE_REWARD = 2;

        public const byte UPDATE_RECHARGE = 4;

        public const byte UPDATE_RECHARGE_REWARD = 5;

        /// <summary>
        /// True only when the first cornucopia entry has time above 0; a null message or an empty
        /// list gives false.
        /// </summary>
        public override bool ShowTips
        {
            get
            {
                bool ret = false;
                if (m_Info != null && m_Info.list.Count > 0)
                {
                    if (m_Info.list[0].time > 0)
                    {
                        ret = true;
                    }
                    else
                    {
                        ret = false;
                    }
                }
                return ret;
            }
        }

        public bool IsOpen
        {
            get { return ShowTips; }
        }


        /// <summary>
        /// Open while the server timestamp is before the first recharge entry's endTime; for
        /// example, endTime 1000 gives true at timestamp 999 and false at 1000.
        /// </summary>
        public bool ShowRechargeOTips
        {
            get
            {
                bool ret = false;
                if (m_RechargeInfo != null && m_RechargeInfo.list.Count > 0)
                {
                    if (ServerTime.Instance.Timestamp < m_RechargeInfo.list[0].endTime)
                    {
                        ret = true;
                    }
                    else
                    {
                        ret = false;
                    }
                }
                return ret;
            } 
        }

        public bool IsRechargeOpen
        {
            get { return ShowRechargeOTips; }
        }

        public GitCornucopiaMode()
        {
        }

        #region 特惠天天领红点
        /// <summary>
        /// Set by UpdateInfo and UpdateReward, and read through ShowGitCornucopiaHHHd.
        /// </summary>
        bool Showbtn_giftcornucopiaHHHd = false;

        public bool ShowGitCornucopiaHHHd
        {
            get
            {
                return Showbtn_giftcornucopiaHHHd;
            }
        }

        public Proto.GiftCornucopiaInfoMsg_29_70 m_Info;

        public void UpdateInfo(Proto.GiftCornucopiaInfoMsg_29_70 msg)
        {
            m_Info = msg;
            DataUpdate(UPDATE_IINFO);
            // With an empty list the loop is skipped and the flag is cleared.
            if (msg.list.Count > 0)
            {
                List<PKeyList> indexList = m_Info.list[0].indexList;
                for (int i = 0; i < indexList.Count; i++)
                {
                    uint rewindex = indexList[i].key;
                    // Find returns 0 for a missing index, so an untaken key passes this test; for
                    // example, value 500, key 300 and indexGet [100] set the flag.
                    if (m_Info.list[0].value >= rewindex && m_Info.list[0].indexGet.Find(o => o == rewindex) <= 0)
                    {
                        Showbtn_giftcornucopiaHHHd = true;
                        return;
                    }
                }
            }
            Showbtn_giftcornucopiaHHHd = false;
        }

        public void UpdateReward(Proto.GiftCornucopiaRewardMsg_29_71 msg)
        {
            // m_Info must already be set by UpdateInfo, and every entry with a matching id records
            // the index.
            foreach (var item in m_Info.list)
            {
                if (item.id == msg.id)
                {
                    item.indexGet.Add(msg.index);
                }
            }
            DataUpdate( UPDATE_IINFO);

            // The flag is recomputed from the first entry only, with the same rule as UpdateInfo,
            // so the list must be non-empty.
            List<PKeyList> indexList = m_Info.list[0].indexList;
            for (int i = 0; i < indexList.Count; i++)
            {
                uint rewindex = indexList[i].key;
                if (m_Info.list[0].value >= rewindex && m_Info.list[0].indexGet.Find(o => o == rewindex) <= 0)
                {
                    Showbtn_giftcornucopiaHHHd = true;
                    return;
                }
            }
            Showbtn_giftcornucopiaHHHd = false;
        }
        #endregion END


        #region 限时豪礼动态变化的红点
        /// <summary>
        /// Set by UpdateRecharge and UpdateRechargeReward, and read through ShowGitRechargeHHHd.
        /// </summary>
        bool Showbtn_giftrechargeHHHd = false;

        public bool ShowGitRechargeHHHd
        {
            get
            {
                return Showbtn_giftrechargeHHHd;
            }
        }

        public Proto.GiftRechargeGiftMsg_29_74 m_RechargeInfo;
        public void UpdateRecharge(Proto.GiftRechargeGiftMsg_29_74 msg)
        {
            m_RechargeInfo = msg;
            DataUpdate(UPDATE_RECHARGE);
            if (msg.list.Count > 0)
            {
                List<PRechargeGiftDay> info = msg.list[0].list;
                // The flag is set as soon as any gift on any day of the first entry has state 1.
                foreach (var item in info)
                {
                    for (int i = 0; i < item.list.Count; i++)
                    {
                        if (item.list[i].state == 1)
                        {
                            Showbtn_giftrechargeHHHd = true;
                            return;
                        }
                    }
                }
            }
            Showbtn_giftrechargeHHHd = false;
        }

        public void UpdateRechargeReward(Proto.GiftRechargeGiftRewardMsg_29_75 msg)
        {
            // GetRechargeInfo returns null when no day matches msg.type, so that day must exist in
            // the stored message.
            PRechargeGiftDay info = GetRechargeInfo(msg.type);
            foreach (var item in info.list)
            {
                if (item.index == msg.index)
                {
                    // State 2 takes the gift out of the state-1 check below.
                    item.state = 2;
                }
            }
            DataUpdate(UPDATE_RECHARGE_REWARD);

            List<PRechargeGiftDay> infos = m_RechargeInfo.list[0].list;
            foreach (var item in infos)
            {
                for (int i = 0; i < item.list.Count; i++)
                {
                    if (item.list[i].state == 1)
                    {
                        Showbtn_giftrechargeHHHd = true;
                        return;
                    }
                }
            }
            Showbtn_giftrechargeHHHd = false;
        }


        /// <summary>
        /// Searches only the first recharge entry's day list, and returns null when there is no
        /// message, no entry or no matching day.
        /// </summary>
        public PRechargeGiftDay GetRechargeInfo(int day)
        {
            if (m_RechargeInfo == null || m_RechargeInfo.list.Count <= 0)
            {
                return null;
            }
            foreach (var item in m_RechargeInfo.list[0].list)
            {
                if (item.day == day)
                {
                    return item;
                }
            }

            return null;
        }
        #endregion END

    }
}
