/*
 * Holds the client-side treasure-bag state fed by TreasureBagControl. info keeps the draw and
 * reset counters, the current selection, extra reward tiers and draw logs, while chooseInfo keeps
 * the selectable goods grouped by color. Each Update method changes this state from a server
 * reply, then calls DataUpdate with an UPDATE_ constant so listeners can refresh only the affected
 * part. Several updates edit info in place instead of replacing it, so they depend on an earlier
 * info reply having filled its lists. UpdateDraw reads chooseInfo's color groups, so the
 * selectable info must be loaded before draws are processed.
 */
using System.Collections.Generic;
using com.game.module.SystemData;
using Proto;
using System.Linq;
using PCustomDataType;
using com.game.vo;
using com.game.module.test;

namespace com.game.module.TreasureBag
{
    public class TreasureBagMode  : BaseMode<TreasureBagMode>
    {
        /// <summary>
        /// These are event codes for DataUpdate, and one reply can raise several, e.g. a draw may
        /// raise UPDATE_EXTRA and UPDATE_GLOBE before UPDATE_DRAW.
        /// </summary>
        public const byte UPDATE_IINFO = 1;
        public const byte UPDATE_CHOOSEIINFO = 2;
        public const byte UPDATE_TIMES = 3;
        public const byte UPDATE_CHOOSE = 4;
        public const byte UPDATE_RESET = 5;
        public const byte UPDATE_DRAW = 6;

        public const byte UPDATE_GLOBE = 7;
        public const byte UPDATE_EXTRA = 8;

        public TreasureBagInfoMsg_120_1 info;
        public TreasureBagSelectInfoMsg_120_2 chooseInfo;
        public Dictionary<int, PGoods> celectDic;
        public bool isChoose
        {
            get
            {
                // True when the selected list holds at least one entry.
                return info.selected.Count > 0;
            }
        }

        public override bool ShowTips
        {
            get
            {
                // False before info exists; otherwise true for any nonzero remaining draw count.
                return info == null?false : info.remainDrawTimes != 0;
            }
        }
        

        public TreasureBagMode()
        {
            // The defaults keep info and chooseInfo non-null until the first reply replaces them.
            info = new TreasureBagInfoMsg_120_1();
            chooseInfo = new TreasureBagSelectInfoMsg_120_2();
			celectDic = new Dictionary<int, PGoods>();
        }

        List<PGoodsSimple> redList
        {
            get
            {
                // Returns the goods of the first color-6 group; chooseInfo.selectInfo must hold
                // such a group, since ToList()[0] is indexed directly.
                return chooseInfo.selectInfo.Where(i => i.color == 6).ToList()[0].goodsList;
            }

        }
        List<PGoodsSimple> orangeList
        {
            get
            {
                // Same as redList but for the first color-5 group, with the same requirement.
                return chooseInfo.selectInfo.Where(i => i.color == 5).ToList()[0].goodsList;
            }
        }
        public bool IsOpen
        {
            get
            {
                // Open only while the expiry lies after the current server timestamp and both
                // checks for id 321 pass.
                return Singleton<TreasureBagMode>.Instance.info.expire > ServerTime.Instance.Timestamp && GameConfig.isFuncOpen(321) && OpenLevelLimitManager.CheckOpenState(321, false);
            }
        }

        public void UpdateInfo(TreasureBagInfoMsg_120_1 info)
        {
            this.info = info;
            // A zero expire closes an open view before listeners are told about the new info.
            if (info.expire == 0 && Singleton<TreasureBagView>.Instance.IsOpened)
            {
                Singleton<TreasureBagView>.Instance.CloseView();
            }
            DataUpdate(UPDATE_IINFO);
        }

        public void UpdateSelectInfo(TreasureBagSelectInfoMsg_120_2 msg)
        {
            chooseInfo = msg;
            DataUpdate(UPDATE_CHOOSEIINFO);

        }


        public void UpdateTimes(TreasureBagTimesUpdateMsg_120_7 msg)
        {
            // Type 1 sets the remaining draw count, and every other type sets the reset count.
            if (msg.type == 1)
            {
                info.remainDrawTimes = msg.remain;
            }
            else
            {
                info.resetTimes = msg.remain;
            }
            DataUpdate(UPDATE_TIMES);
        }

        public void UpdateChoose(List<PTreaBagSelect> list)
        {
            info.selected = list;
            DataUpdate(UPDATE_CHOOSE);
        }

        public void UpdateRewardInfo(TreasureBagGetExtraRewardMsg_120_6 msg)
        {
            // Marks the claimed tier as state 2; a tier with matching times must exist, because
            // Find's result is dereferenced.
            info.extraReward.Find(o => o.times == msg.times).state = 2;
            DataUpdate(UPDATE_EXTRA);
        }

        public void UpdateReset(TreasureBagResetMsg_120_5 msg)
        {
            // A reset clears the local selection, takes the new selectable groups from the reply
            // and uses up one reset.
            info.selected.Clear();
            chooseInfo.selectInfo = msg.selectInfo;
            info.resetTimes--;
            DataUpdate(UPDATE_RESET);
        }

        public void UpdateDraw(TreasureBagDrawMsg_120_4 msg)
        {
            // Example: remainDrawTimes 10, drawTimes 4 and msg.count 1 give 9 and 5, and a tier
            // with times 5 still at state 0 moves to state 1, reachable but not yet claimed.
            info.remainDrawTimes -= msg.count;
            info.drawTimes += msg.count;
            var unlockExtra = false;
            for (int i = 0; i < info.extraReward.Count; i++)
            {
                if (info.extraReward[i].state == 0 && info.extraReward[i].times <= info.drawTimes)
                {
                    info.extraReward[i].state = 1;
                    unlockExtra = true;
                }
            }
            if (unlockExtra)
                DataUpdate(UPDATE_EXTRA);
            var hasSpecial = false;
            for (int i = 0; i < msg.list.Count; i++)
            {
                PTreasureBagDraw pb = msg.list[i];
                PGoodsSimple pgoods = new PGoodsSimple();
                pgoods.id = pb.goodsId;
                pgoods.count = pb.num;
                // Inserting at index 0 keeps the personal log newest-first.
                info.myDrawLog.Insert(0,pgoods);
                // An item is special when both its id and count match an entry in the red or
                // orange group; only then is it added to the global log under the player's own
                // name.
                if (redList.Where(r => r.count == pgoods.count && r.id == pgoods.id).Count() > 0 || orangeList.Where(r => r.count == pgoods.count && r.id == pgoods.id).Count() > 0)
                {
                    PTreaBagLog log = new PTreaBagLog();
                    log.name = MeVo.instance.Name;
                    // The count is narrowed to a byte for the log entry.
                    log.num = (byte)pgoods.count;
                    log.goodsId = pgoods.id;
                    info.globalDrawLog.Insert(0,log);
                    hasSpecial = true;
                }
            }
            if (hasSpecial)
                DataUpdate(UPDATE_GLOBE);
            // UPDATE_DRAW is raised last, after any extra-reward and global-log events.
            DataUpdate(UPDATE_DRAW);
        }

    }
}
