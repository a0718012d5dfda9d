/*
 * Holds the marriage-seeking data received by MarrySeekControl and notifies the views through
 * update events tagged with the UPDATE constants. OnInfo and OnMyHeart replace the stored lists
 * with those in the messages, while OnMyFollow only forwards its message.
 */
using com.game.module.test;
using XLua;
using System.Collections.Generic;
using Proto;
using PCustomDataType;
using com.game.manager;

namespace com.game.module.MarrySeek
{
    [Hotfix]
    internal class MarrySeekMode : BaseMode<MarrySeekMode>
    {
        public const byte UPDATE_INFO = 1;
        public const byte UPDATE_MYHEART = 2;
        public const byte UPDATE_MYFOLLOW = 3;
        public const byte UPDATE_HEARTBEATTIPS = 4;

        private List<PMarriageSeekingInfo> seekingInfo;

        private bool transMitting = false;
        public float CD;

        public bool HasNewFans;

        public List<PMarriageSeekingInfo> SeekingInfo
        {
            get
            {
                return seekingInfo;
            }
            private set
            {
                this.seekingInfo = value;
            }
        }

        public bool TransMitting
        {
            get
            {
                return transMitting;
            }
            private set
            {
                transMitting = value;
            }
        }

        public void OnInfo(MarriageSeekingInfoMsg_123_1 msg)
        {
            // Only an isIssue value of 1 counts as having an entry published; any other value
            // clears the flag.
            TransMitting = msg.isIssue == 1;
            SeekingInfo = msg.list;

            DataUpdateWithParam(UPDATE_INFO, SeekingInfo);
        }

        /// <summary>
        /// Updates the cached entry in place after a successful heartbeat: a hot value of 4 becomes
        /// 5, and isHeartbeat becomes 1. The UPDATE_INFO event is raised even when no entry has
        /// that id.
        /// </summary>
        public void UpDateInfo(ulong id)
        {
            PMarriageSeekingInfo info = SeekingInfo.Find(i=>i.id == id);
            if (info != null)
            {
                info.isHeartbeat = 1;
                info.hot += 1;
            }

            DataUpdateWithParam(UPDATE_INFO, SeekingInfo);
        }


        private List<PMarriageSeekingHeartbeat> myHeartbeat;

        public List<PMarriageSeekingHeartbeat> MyHeartbeat
        {
            get
            {
                return myHeartbeat;
            }

            private set
            {
                myHeartbeat = value;
            }
        }

        public void OnMyHeart(MarriageSeekingMyHeartbeatMsg_123_5 msg)
        {
            MyHeartbeat = msg.list;
            
            // Listeners receive the whole message as the parameter, not the stored list.
            DataUpdateWithParam(UPDATE_MYHEART, msg);
        }

        public void OnMyFollow(MarriageSeekingMyFollowMsg_123_8 msg)
        {
            DataUpdateWithParam(UPDATE_MYFOLLOW, msg);
        }

        public void OnHeartBeatTips()
        {
            DataUpdate(UPDATE_HEARTBEATTIPS);
        }
    }
}
