/*
 * Holds the recharge gift tier state sent by the server: the tier list, the close time and the
 * charged value. From that state it derives the indexes of claimable tiers, the notice flag, and
 * the index of the first tier in state 0. In this code, state 1 is counted as claimable and state
 * 2 is written when a claim succeeds. Each update is broadcast through DataUpdate with one of the
 * codes below, so listeners can tell a full refresh from a single claim.
 */
using com.game;
using UnityEngine;
using System.Collections.Generic;
using PCustomDataType;
using Proto;
using com.game.module.test;
using System;
using com.game.manager;
using com.game.data;
using com.game.vo;
namespace Com.Game.Module.RechangeAdd
{

    public class RechangeAddMode : BaseMode<RechangeAddMode>
    {
        /// <summary>
        /// The byte codes passed to DataUpdate identify which kind of change happened.
        /// </summary>
        public static byte UPDATERECHANGE_INFO = 1;
        public static byte UPDATENEW_INFO = 2;
        public static byte UPDATEMODEL = 3;
        
        public List<PGiftRecharge> InfoList;
        public long CloseTime;
        public uint ChargeValue;
        public bool isShowHHHd = false;
        public byte isGetFirstPay;
        public List<int> _canUseList = new List<int>();
        public bool NowCanGetReward;
        public bool isShow;
        public int CanReward;
        public int CanNotReward;

        /// <summary>
        /// True only after info has arrived, CloseTime is positive, the level check passes, and at
        /// least one tier is not in state 2. An empty list gives 0 == 0 and so returns false.
        /// </summary>
        public bool isOpenRecharge
        {
            get
            {
                if (InfoList != null)
                {
                    return (CloseTime > 0 && OpenLevelLimitManager.CheckOpenState(322, false) &&
                        InfoList.FindAll(delegate (PGiftRecharge o) { return o.state == 2; }).Count != InfoList.Count);
                }
                return false;
            }
        }

        public List<SysRechargeVo> AllInfo
        {
            get
            {
                return GetAllInfo();
            }
        }

        private List<SysRechargeVo> GetAllInfo()
        {
            // Reads the table again on every access to AllInfo.
            return BaseDataMgr.instance.GetDataListByType<SysRechargeVo>();
        }

        public void UpdateAllInfo(GiftRechargeInfoMsg_29_85 msg)
        {
            InfoList = msg.list;
            CloseTime = msg.time;
            ChargeValue = msg.value;

            // Index list of tiers in state 1. It is cleared and rebuilt on each info reply.
            _canUseList.Clear();
            for (int i = 0; i < InfoList.Count; i++)
            {
                if (InfoList[i].state == 1)
                {
                    _canUseList.Add(i);
                }
            }
            // This derived value is refreshed only here, not after a claim.
            CanNotReward = GetCanNotRewardCount();
            isShowHHHd = InfoList.FindAll(delegate (PGiftRecharge o) { return o.state == 1; }).Count > 0;

            DataUpdate(UPDATERECHANGE_INFO);
        }

        /// <summary>
        /// Stores the index of the first state-1 entry in CanReward. If there is none, CanReward
        /// keeps its old value.
        /// </summary>
        public bool GetNowCanReward(List<PGiftRecharge> list)
        {
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].state == 1)
                {
                    CanReward = i;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the index of the first state-0 tier; for states [2,1,0,0] that is 2. It returns
        /// 0 both when no tier is in state 0 and when the first tier is, and it needs InfoList to
        /// be set.
        /// </summary>
        public int GetCanNotRewardCount()
        {
            int temp = 0;
            for (int i = 0; i < InfoList.Count; i++)
            {
                if (InfoList[i].state == 0)
                {
                    return i;
                }
            }
            return temp;
        }

        public void UpdateInfoInALL(GiftRechargeRewardMsg_29_86 msg)
        {
            // A claim reply that arrives before any info reply is ignored.
            if (InfoList == null) return;
            foreach (var item in InfoList)
            {
                if (item.id == msg.id)
                {
                    // Every entry with the matching id is marked. _canUseList and CanNotReward are
                    // not recomputed here.
                    item.state = 2;
                }
            }
            isShowHHHd = InfoList.FindAll(delegate (PGiftRecharge o) { return o.state == 1; }).Count > 0;
            DataUpdate(UPDATENEW_INFO);
        }


    }
}
