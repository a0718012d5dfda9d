/*
 * Holds client-side state for two reward activities, a lucky-cat draw and a gold roulette, filled
 * from server messages. Each Updata method stores or patches the data from one message, then calls
 * DataUpdate with its own code so listeners can tell which part changed. The lucky-cat info
 * handler picks one entry and asks the controller for that entry's log, so the log message follows
 * the info message. The roulette draw and times handlers only patch entries already in
 * m_LuckyGoldLoglist, so the roulette info message has to arrive before them.
 */
using com.game.module.test;
using Proto;
using PCustomDataType;
using System.Collections.Generic;
namespace com.game.module.Fortunecat
{
    public class FortunecatMode : BaseMode<FortunecatMode>
    {
        /// <summary>
        /// Codes passed to DataUpdate, one per handler below; no code 4 is used here.
        /// </summary>
        public readonly int UPDATE_CODE_1 = 1;
        public readonly int UPDATE_CODE_2 = 2;
        public readonly int UPDATE_CODE_3 = 3;
        public readonly int UPDATE_CODE_5 = 5;
        public readonly int UPDATE_CODE_6 = 6;
        public readonly int UPDATE_CODE_7 = 7;

        public bool IsPlayAnimation = true;
        public bool _isFirstOpen = true;
        public PCustomDataType.PLuckyCat pLuckyVo;//福运点灯活动数据
        public uint getrate;//抽中的档次
        public GiftDrawLuckyCatMsg_29_121 giftDrawLuckyCat;
        public List<PCustomDataType.PLuckyCatLog> PLuckyCatLoglist = new List<PCustomDataType.PLuckyCatLog>();//福运点灯动态数据
        public List<PCustomDataType.PGoldRoulette> m_LuckyGoldLoglist = new List<PGoldRoulette>();    //幸运转运动态数据
        public DivineDrawGoldRouletteMsg_79_6 m_LuckyGoldRoulette;    //幸运转运

        /// <summary>
        /// Reports only the roulette state; the lucky-cat state is checked separately by
        /// IsOpenDiam.
        /// </summary>
        public bool IsOpen
        {
            get
            {
                return IsOpenGold;
            }
        }

        public bool IsOpenDiam
        {
            get
            {
                // Open while endTime, cast through ulong to long, is later than server time and
                // times has not reached sumTimes; a null pLuckyVo reads as closed.
                return pLuckyVo != null && (long)(ulong)Singleton<FortunecatMode>.Instance.pLuckyVo.endTime >
                    SystemData.ServerTime.Instance.Timestamp && !(pLuckyVo.times == pLuckyVo.sumTimes);
            }
        }

        public bool IsOpenGold
        {
            get
            {
                return m_LuckyGoldLoglist != null && m_LuckyGoldLoglist.Count> 0;
            }
        }

        public bool isFirstOpen
        {
            get
            {
                // Stays true while the first roulette entry has free times left, even after the
                // setter stores false.
                return _isFirstOpen || (m_LuckyGoldLoglist != null && m_LuckyGoldLoglist.Count > 0 && m_LuckyGoldLoglist[0].freeTimes > 0);
            }
            set
            {
                _isFirstOpen = value;
            }
        }

        public void UpdataGiftLuckyCatInfoMsg(GiftLuckyCatInfoMsg_29_120 giftLuckyCatInfo)
        {
            uint id = 0;
            if (giftLuckyCatInfo.list.Count > 0)
                id = giftLuckyCatInfo.list[0].id;
            else
                return;
            // Finds the smallest id: for ids 7, 3, 5 the entry with id 3 is kept. An empty list
            // returns above without calling DataUpdate.
            for (int i = 0; i < giftLuckyCatInfo.list.Count; i++)
            {
                if (id>giftLuckyCatInfo.list[i].id)
                {
                    id = giftLuckyCatInfo.list[i].id;
                }
            }
            for (int i = 0; i < giftLuckyCatInfo.list.Count; i++)
            {
                if (giftLuckyCatInfo.list[i].id == id)
                {
                    pLuckyVo = giftLuckyCatInfo.list[i];
                }
            }
            if (pLuckyVo!=null)
            {
                Singleton<FortunecatControl>.Instance.GiftLuckyCatLogMsg(Singleton<FortunecatMode>.Instance.pLuckyVo.id);
            }
            DataUpdate(UPDATE_CODE_1);
        }

        public void UpdataGiftDrawLuckyCatMsg(GiftDrawLuckyCatMsg_29_121 giftDrawLuckyCat)
        {
            getrate = giftDrawLuckyCat.rate;
            // Needs pLuckyVo from an earlier info message; only times is written back to it, and
            // the rate is kept in getrate.
            pLuckyVo.times = giftDrawLuckyCat.times;
            this.giftDrawLuckyCat = giftDrawLuckyCat;
            DataUpdate(UPDATE_CODE_2);
        }

        public void UpdataGiftLuckyCatLogMsg(GiftLuckyCatLogMsg_29_122 giftLuckyCatLog)
        {
            PLuckyCatLoglist = giftLuckyCatLog.list;
            DataUpdate(UPDATE_CODE_3);
        }

        public void UpdataLuckyGoldLogMsg(DivineGoldRouletteInfoMsg_79_5 giftLuckyCatLog)
        {
            m_LuckyGoldLoglist = giftLuckyCatLog.list;
            // Shows or hides the button with id 389 in ExperienceMode according to whether the new
            // list has any entries.
            Singleton<com.game.module.Experience.ExperienceMode>.Instance.UpdateActBtn(389, IsOpen);
            DataUpdate(UPDATE_CODE_5);
        }

        public void UpdataLuckyGoldRoulette(DivineDrawGoldRouletteMsg_79_6 msg)
        {
            // Matching entries are patched in place; a message with an unknown id changes no entry
            // but is still kept in m_LuckyGoldRoulette.
            foreach (var lucky in m_LuckyGoldLoglist)
            {
                if (msg.id == lucky.id)
                {
                    lucky.times = msg.times;
                    lucky.freeTimes = msg.freeTimes;
                    lucky.firstTimes = msg.firstTimes;
                    lucky.lastWinner = msg.lastWinner;
                    lucky.logList = msg.logList;
                    lucky.pool = msg.pool;
                }
            }
            m_LuckyGoldRoulette = msg;
            DataUpdate(UPDATE_CODE_6);
        }

        public void UpdataLuckyGoldRouletteMsg(DivineGoldRouletteTimesMsg_79_7 giftLuckyCatLog)
        {
            foreach (var lucky in m_LuckyGoldLoglist)
            {
                // Only the first element of the message's list is applied, and only its three
                // count fields.
                if (giftLuckyCatLog.list[0].id == lucky.id)
                {
                    lucky.times = giftLuckyCatLog.list[0].times;
                    lucky.freeTimes = giftLuckyCatLog.list[0].freeTimes;
                    lucky.firstTimes = giftLuckyCatLog.list[0].firstTimes;
                }
            }
            DataUpdate(UPDATE_CODE_7);
        }
    }
}
