/*
 * Holds the client-side state of the couple's baby from server messages and notifies listeners
 * after each change. UpdataBabyInfo stores the full info object, and the level, reward and feed
 * handlers then edit that same object in place, so it must arrive first. Each change raises
 * DataUpdateWithParam with one of the UPDATE_ codes. The payload differs per code: the whole info,
 * the level message, the award list or the feed count. Listeners must switch on the code before
 * casting it.
 */
using System;
using System.Linq;
using Proto;
using com.game.module.test;
using com.game.vo;
using com.game.module.Community;
using com.game.Public.Message;
using com.game.manager;

namespace com.game.module.Baby
{
    class BabyMode : BaseMode<BabyMode>
    {
        public const uint BABY_ID = 203;

        public const byte UPDATE_BABY_INFO = 1;
        public const byte UPDATE_BABY_LEVEL = 2;
        public const byte UPDATE_BABY_REWARD = 3;
        public const byte UPDATE_BABY_FEEDTIMES = 4;
        LoveBabyInfoMsg_77_6 babyInfo;
        public LoveBabyInfoMsg_77_6 BabyInfo
        {
            get { return babyInfo; }
            private set { babyInfo = value; }
        }

        public bool ShowLvRewardTips;
        /// <summary>
        /// Reads the public ShowLvRewardTips field, so whatever code sets that field controls the
        /// tip.
        /// </summary>
        public override bool ShowTips
        {
            get
            {                
                return ShowLvRewardTips;
            }
        }

        public void UpdataBabyInfo(LoveBabyInfoMsg_77_6 msg)
        {
            BabyInfo = msg;
            checkLvRewardTips();
            DataUpdateWithParam(UPDATE_BABY_INFO, BabyInfo);
        }

        public void UpdataBabyLevel(LoveUpdateBabyLevelMsg_77_7 msg)
        {
            // Edits the stored object in place, so BabyInfo must already be set by UpdataBabyInfo.
            BabyInfo.level = msg.level;
            BabyInfo.exp = msg.exp;
            checkLvRewardTips();            
            DataUpdateWithParam(UPDATE_BABY_LEVEL, msg);
        }

        public void UpdataReward(byte level)
        {
            if (BabyInfo == null)
            {
                return;
            }
                
            // A level that is already claimed is not added a second time, so this path adds no
            // duplicates to awardLevels.
            if (!BabyInfo.awardLevels.Contains(level))
            {
                BabyInfo.awardLevels.Add(level);
            }
            checkLvRewardTips();            
            DataUpdateWithParam(UPDATE_BABY_REWARD, BabyInfo.awardLevels);
        }

        public void OnFeedOK(byte type)
        {
            // Counts a successful feed on the client, and the type argument does not change the
            // count.
            BabyInfo.feedTimes ++;
            DataUpdateWithParam(UPDATE_BABY_FEEDTIMES, BabyInfo.feedTimes);
        }
        void checkLvRewardTips()
        {

        }
        public void OnEnterLoveHome()
        {
        }
    }
}
