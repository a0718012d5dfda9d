/*
 * Holds client state for the gift lottery and tells the UI about changes through numbered update
 * codes. The basic info reply keeps every lottery, and one of them becomes the current one, whose
 * id later requests use. Draw info, draw results and the paged join log each store their data and
 * raise their own code, from 1 to 4 in that order.
 */
using com.game.module.SystemData;
using com.game.module.test;
using PCustomDataType;
using Proto;
using System.Collections.Generic;

namespace com.game.module.giftlottery
{
    class GiftLotteryMode : BaseMode<GiftLotteryMode>
    {
        public const int UPDATE_CODE_1 = 1;
        public const int UPDATE_CODE_2 = 2;
        public const int UPDATE_CODE_3 = 3;
        public const int UPDATE_CODE_4 = 4;

        public bool ShowGiftLottery
        {
            get
            {
                // The entry shows only if the panel is unlocked, the activity flag is set, and the
                // current lottery has not yet expired by server time.
                return OpenLevelLimitManager.CheckOpenState(Singleton<GiftLotteryView>.Instance.panelID, false) && isactivity && GiftLotteryBasicInfoMsg != null && GiftLotteryBasicInfoMsg.expire > ServerTime.Instance.Timestamp;
            }
        }

        public uint curId;

        bool isactivity;

        public PLottery GiftLotteryBasicInfoMsg = new PLottery();

        public GiftLotteryBasicInfoMsg_29_96 GiftLotteryBasicInfo = new GiftLotteryBasicInfoMsg_29_96();

        public void UpdateGiftLotteryBasicInfoMsg(GiftLotteryBasicInfoMsg_29_96 GiftLotteryBasicInfo)
        {
            this.GiftLotteryBasicInfo = GiftLotteryBasicInfo;
            // When the list is empty, the previous current lottery and its activity flag stay as
            // they were.
            if(GiftLotteryBasicInfo.list.Count > 0)
            {
                SetGiftLotteryBasicInfo(GiftLotteryBasicInfo.list[0]);
            }
        }

        public bool IsOpen(int type)
        {
            foreach(var i in GiftLotteryBasicInfo.list)
            {
                if(i.type == type)
                {
                    return true;
                }

            }
            return false;
        }

        public void SetCurInfo(int type)
        {
            // Find returns null when no entry has this type, so callers can check IsOpen first.
            GiftLotteryBasicInfoMsg = GiftLotteryBasicInfo.list.Find(i => i.type == type);
            curId = GiftLotteryBasicInfoMsg.id;
            DataUpdate (UPDATE_CODE_1);
        }

        public void SetGiftLotteryBasicInfo(PLottery msg)
        {
            // For example, an entry with id 5 whose expiry is later than now becomes the current
            // lottery and is marked active.
            if (msg.id > 0 && msg.expire > ServerTime.Instance.Timestamp)
            {
                isactivity = true;
                GiftLotteryBasicInfoMsg = msg;
            }
            else
            {
                isactivity = false;
                // An inactive entry does not replace the stored object; only its id and expiry are
                // copied in.
                GiftLotteryBasicInfoMsg.id = msg.id;
                GiftLotteryBasicInfoMsg.expire = msg.expire;
            }
            DataUpdate(UPDATE_CODE_1);
        }

        public GiftLotteryDrawInfoMsg_29_97 GiftLotteryDrawInfoMsg;

        public void UpdateGiftLotteryDrawInfoMsg(GiftLotteryDrawInfoMsg_29_97 msg)
        {
            GiftLotteryDrawInfoMsg = msg;
            // The player's numbers are sorted in ascending order before listeners are notified.
            GiftLotteryDrawInfoMsg.myNumList.Sort();
            DataUpdate (UPDATE_CODE_2);
        }

        public void UpdateGiftLotteryDrawMsg()
        {
            DataUpdate(UPDATE_CODE_3);
        }


        public GiftLotteryJoinInfoMsg_29_99 GiftLotteryJoinInfoMsg;

        public void UpdateGiftLotteryJoinInfoMsg(GiftLotteryJoinInfoMsg_29_99 msg)
        {

            // The first reply is kept whole. Later pages add their draw log entries to it and
            // update the page counters.
            if (GiftLotteryJoinInfoMsg == null)
            {
                GiftLotteryJoinInfoMsg = msg;
            }
            else
            {
                GiftLotteryJoinInfoMsg.page = msg.page;
                GiftLotteryJoinInfoMsg.maxPage = msg.maxPage;
                GiftLotteryJoinInfoMsg.drawLog.AddRange(msg.drawLog);
            }

            DataUpdate(UPDATE_CODE_4);
        }

    }
}
