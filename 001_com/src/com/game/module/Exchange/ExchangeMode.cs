/*
 * Holds client-side exchange state: PVP and tower point totals, plus the limited-time exchange
 * list and the set of goods ids it costs. ExchangeControl feeds server messages into SetPoint,
 * SetActExchanges and UpdateDoActExchange. Each of these stores data and raises a DataUpdate code
 * that views such as ActExchangeView listen for. SetActExchanges also turns entry countdowns into
 * absolute times and recomputes the holiday-celebration flags. RequestActExchange and DoExchange
 * only build and send requests; their replies come back through ExchangeControl.
 */
using Com.Game.Module.Role;
using Com.Game.Module.Waiting;
using com.game;
using com.game.module.SystemData;
using com.game.module.test;
using Proto;
using System.Collections.Generic;
using System.IO;

namespace Com.Game.Module.Exchange
{
    public class ExchangeMode : BaseMode<ExchangeMode>
    {
        public enum LimitType
        {
            No,//无限制
            Day,//每日
            Time//有时间限制永久只能兑换一次
        }
        /// <summary>
        /// Values compared against RolePointMsg_3_51.type in SetPoint.
        /// </summary>
        public static readonly byte Type_PVP = 1;//竞技场
        public static readonly byte Type_TOWER =2;//爬塔
        public List<PCustomDataType.PExchange> pvpExchange = new List<PCustomDataType.PExchange>();
        public List<PCustomDataType.PExchange> towerExchange = new List<PCustomDataType.PExchange>();
        /// <summary>
        /// Codes passed to DataUpdate and checked in listeners' DataUpdated handlers.
        /// </summary>
        public static readonly int UPDATE_PVP_POINT = 3;//取pvp点数
        public static readonly int UPDATE_TOWER_POINT = 4; //取爬塔点
        public static readonly int UPDATE_ACT_EXCHANGE = 5;//取限时兑换
        public static readonly int UPDATE_DO_ACT_EXCHANGE = 6;//刷新限时
        public int DoActExchangeId;
         private uint _pvprefreshtime;
        public uint PVPRefreshTime
        {
            get
            {
                return this._pvprefreshtime;
            }
            private set
            {
                this._pvprefreshtime = value;
            }
        }

        private uint _towerrefreshtime;
        public uint TowerRefreshTime
        {
            get
            {
                return this._towerrefreshtime;
            }
            private set
            {
                this._towerrefreshtime = value;
            }
        }
        private uint _pvpPoint;
        public uint PvpPoint
        {
            get
            {
                return this._pvpPoint;
            }
            private set
            {
                this._pvpPoint = value;
            }
        }

        private uint _towerPoint;
        public uint TowerPoint
        {
            get
            {
                return this._towerPoint;
            }
            private set
            {
                this._towerPoint = value;
            }
        }
      

        public void SetPoint(RolePointMsg_3_51 point)
        {
            // A point type other than PVP or tower changes nothing and raises no update.
            if (point.type == Type_PVP)
            {
                this.PvpPoint = point.point;
                DataUpdate(UPDATE_PVP_POINT);
            }
            else if (point.type == Type_TOWER)
            {
                this.TowerPoint = point.point;
                DataUpdate(UPDATE_TOWER_POINT);
            }
        }

         public List<PCustomDataType.PExchange> ActExchanges = new List<PCustomDataType.PExchange>();
         /// <summary>
         /// Every goods id that appears in any entry's cost list, rebuilt from scratch on each
         /// SetActExchanges call.
         /// </summary>
         public HashSet<uint> ExchangeGoodsIds = new HashSet<uint>();
         public void SetActExchanges(List<PCustomDataType.PExchange> list)
         {
             // The received list replaces the old one by reference, so later count decrements act
             // directly on this list.
             this.ActExchanges = list;

             this.ExchangeGoodsIds.Clear();
             for (int i = 0; i < this.ActExchanges.Count; i++)
             {
                 for (int j = 0; j < this.ActExchanges[i].costList.Count; j++)
                 {
                     this.ExchangeGoodsIds.Add( this.ActExchanges[i].costList[j].id);
                 }
             }
             // Runs before the notification, so listeners see converted countdowns and current
             // flags.
             UpdateActivity();

             DataUpdate(UPDATE_ACT_EXCHANGE);
         }

        // 红紫橙 三日庆典
        private uint _timestamp;
        public bool showHHHdHolidayCelebrations = false;
        public bool ShowHHHdHolidayCelebrations {
            // True only while the stored flag is set and the latest countdown end, kept in
            // _timestamp by UpdateActivity, is still after the current server time.
            get { return showHHHdHolidayCelebrations && this._timestamp > ServerTime.Instance.Timestamp; }
        }

        public bool isOpenHolidayCelebrations = false;
        public void UpdateActivity()
        {
            this._timestamp = 0;
            isOpenHolidayCelebrations = false;
            // Entries with a countdown of zero are skipped by the timing below.
            var acts = Singleton<ExchangeMode>.Instance.ActExchanges.FindAll(o => o.countdown != 0);
            if (acts.Count > 0) {
                isOpenHolidayCelebrations = true;
                var goods = Singleton<GoodsMode>.Instance.GetPGoodsByGoodsId(acts[0].costList[0].id);

                ushort count = goods != null ? (ushort)goods.count : (ushort)0;
                for (int i = 0; i < acts.Count; i++)
                {
                    // The received countdown is offset by the current server timestamp to make an
                    // absolute end time; for example, 3600 at server time 1000000 becomes 1003600.
                    acts[i].countdown += (uint)ServerTime.Instance.Timestamp;
                    if (acts[i].countdown > this._timestamp) {
                        this._timestamp = acts[i].countdown;
                    }

                    // The holiday-celebration end time is only moved forward here, never back.
                    if (acts[i].countdown > Singleton<com.game.module.HolidayCelebrations.HolidayCelebrationsMode>.Instance.endTime)
                    {
                        Singleton<com.game.module.HolidayCelebrations.HolidayCelebrationsMode>.Instance.endTime = acts[i].countdown;
                    }
                }
            }

            UpdateActivityHHHd();
        }

        public void UpdateActivityHHHd()
        {
            showHHHdHolidayCelebrations = false;
            // Compares the absolute countdowns set in UpdateActivity with the current time, so
            // only entries whose end is still ahead are considered.
            var acts = Singleton<ExchangeMode>.Instance.ActExchanges.FindAll(o => o.countdown > ServerTime.Instance.Timestamp);
            if (acts.Count > 0)
            {
                var goods = Singleton<GoodsMode>.Instance.GetPGoodsByGoodsId(acts[0].costList[0].id);

                // Held amount of the first active entry's first cost goods, or zero when no such
                // goods is found.
                ushort count = goods != null ? (ushort)goods.count : (ushort)0;
                for (int i = 0; i < acts.Count; i++)
                {
                    // The flag turns on if any active entry still has exchanges left and the held
                    // amount covers that entry's first cost amount; for example, holding 5 against
                    // a cost of 3, with 1 left, sets it.
                    if (acts[i].count > 0 && count >= acts[i].costList[0].count)
                    {
                        showHHHdHolidayCelebrations = true;
                    } 
                }
            }
        }
        public void UpdateDoActExchange(ushort id, ushort num)
        {
            this.DoActExchangeId = id;
            // Queues the reward alert for the first matching entry only, using the entry's
            // per-exchange amount times num; for example, a num field of 10 and 3 exchanges give
            // 30.
            for (int i = 0; i < this.ActExchanges.Count; i++)
            {
                if (this.ActExchanges[i].id == id)
                {
                    Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView.Instance.addOneGoods(this.ActExchanges[i].goodsId, (uint)this.ActExchanges[i].num * (uint)num);
                    Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView.Instance.addComplete(3);
                    break;
                }
            }

            for (int i = 0; i < this.ActExchanges.Count; i++)
            {
                if (this.ActExchanges[i].id == id)
                {
                    // Unlike the alert loop, this loop does not break, so every entry with the id
                    // has its remaining count reduced.
                    this.ActExchanges[i].count -= num;
                }
            }

            DataUpdate(UPDATE_DO_ACT_EXCHANGE);
        }
        public void RequestActExchange()
        {
            // The reply is handled by ExchangeControl, which passes the decoded list to
            // SetActExchanges.
            MemoryStream stream = Module_16.write_16_1();
            AppNet.gameNet.send(stream);
        }

        public void DoExchange(ushort id, ushort num)
        {
            // The result comes back through ExchangeControl, which calls UpdateDoActExchange only
            // on success.
            MemoryStream stream = Module_16.write_16_2(id, num);
            AppNet.gameNet.send(stream);
        }
      
    
    }
}
