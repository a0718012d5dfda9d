/*
 * Holds the exploration state the server sends and raises data-update codes that views listen for.
 * updateAllData replaces the whole state and turns the cooldown into an absolute end time.
 * updateList patches the price and id into the existing state, and updateSweep stores the latest
 * sweep result. The two Apply methods only send requests, while ShowTips and isExplorationCopy
 * answer from the stored state and the map table.
 */
using com.game.consts;
using com.game.data;
using com.game.manager;
using Com.Game.Module.Role;
using com.game.Public.Message;
using com.game.vo;
using System.IO;
using Proto;
using com.net;
using com.game;
using com.game.module.SystemData;
using com.game.module;
using com.game.Public.Confirm;
using com.game.module.Guide;
using Com.Game.Module.CommonNewItemsAlert;
using com.game.module.Task;
using com.game.module.test;

namespace Com.Game.Module.Exploration
{
    public class ExplorationMode : BaseMode<ExplorationMode>
    {
        /// <summary>
        /// UPDATE_INFO and UPDATE_LIST share the value 1, so a listener that tests UPDATE_INFO
        /// first handles both codes there.
        /// </summary>
        public readonly int UPDATE_INFO = 1;
        public readonly int UPDATE_LIST = 1;
        public readonly int UPDATE_SWEEP = 11;

        public readonly int enterCountMax = 10;

        public DungeonExplorationMsg_8_30 data;
        public DungeonMopUpMsg_8_15 SweepMsg;
        public int endTimestamp;

        public override bool ShowTips
        {
            get
            {
                if (data == null) return false;
                // True only when the cooldown has run out, entries remain under enterCountMax and
                // open-level check 40 passes; 40 is also ExplorationView's panelID.
                return endTimestamp - ServerTime.Instance.Timestamp <= 0 && data.enterCounter < enterCountMax && OpenLevelLimitManager.CheckOpenState(40, false);
            }
        }

        public void updateAllData(DungeonExplorationMsg_8_30 msg)
        {
            data = msg;
            // coolTime arrives relative to now, and adding the current server time turns it into
            // an absolute end, e.g. 120 at timestamp 1000 gives 1120.
            endTimestamp = msg.coolTime + ServerTime.Instance.Timestamp;
            DataUpdate(UPDATE_INFO);
        }

        public void updateList(DungeonRefreshExplorationMsg_8_31 msg)
        {
            // A refresh only patches the price and id, so it is dropped until full data has
            // arrived.
            if(data != null)
            {
                data.price = msg.price;
                data.id = msg.id;
                DataUpdate(UPDATE_LIST);
            }
        }

        public void updateSweep(DungeonMopUpMsg_8_15 SweepMsg)
        {
            this.SweepMsg = SweepMsg;
            DataUpdate(UPDATE_SWEEP);
        }

        public void ApplyExplorationInfo()
        {
            MemoryStream msream = Module_8.write_8_30();
            gameNet.send(msream);
        }

        public void ApplyExplorationRefresh()
        {
            MemoryStream msream = Module_8.write_8_31();
            gameNet.send(msream);
        }

        public bool isExplorationCopy( uint mapId )
        {
            SysMapVo vo = BaseDataMgr.instance.GetMapVo(mapId);
            if (vo == null)
            {
                return false;
            }
            // An unknown map does not count as exploration; a known one must have type 2 and a
            // subtype from 8 to 15 inclusive.
            return((vo.type == 2) && (vo.subtype >= 8 && vo.subtype <= 15));
        }
    }
}
