/*
 * Holds the client's trump-mark state: the spirit (wakan) value, plus the free-summon time left
 * and price that the controller writes directly. Each change ends in DataUpdate with a code for
 * its kind, so listeners refresh only what changed. A summon stores the new mark on its trump
 * before raising the full and red-dot updates.
 */
namespace Com.Game.Module.Trump
{
    using com.game.module.test;
    using com.game.data;
    using com.game.manager;
    using com.game.vo;
    using PCustomDataType;
    using System.Diagnostics;

    internal class TrumpMarkMode : BaseMode<TrumpMarkMode>
    {
        public readonly int UPDATE_ALL = 13;
        public readonly int UPDATE_WAKAN = 0x12;
        public readonly int UPDATE_RED = 1;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private uint wakanValue;
        public ushort remainTime;
        public ushort price;

        public override bool ShowTips
        {
            get
            {
                return base.ShowTips;
            }
            set
            {
                base.ShowTips = value;
            }
        }

        public uint wakan
        {
            get
            {
                return this.wakanValue;
            }
            private set
            {
                this.wakanValue = value;
            }
        }

        public bool isMarkFree
        {
            get
            {
                // A price of 0 is not enough by itself; the open-level check for id 100 must also
                // pass.
                return (this.price == 0 && OpenLevelLimitManager.CheckOpenState(100, false));
            }
        }

        public int getMarkOpenLv(byte holeIndex)
        {
            // Holes map to consecutive SysGuideLimitVo ids: hole 1 reads 0x65, and hole 3 reads
            // 0x67.
            return BaseDataMgr.instance.GetDataById<SysGuideLimitVo>((uint) (0x65 + (holeIndex - 1))).lvl;
        }

        public int getMarkUpNeedWakan(PTrumpMark pMark)
        {
            return 1;
        }

        public void markUpSucced()
        {
            DataUpdate(UPDATE_ALL);
        }

        public void setWakanValue(uint value)
        {
            this.wakan = value;
            DataUpdate(UPDATE_WAKAN);
        }

        public void summomMarkSucced(uint id, ushort markId)
        {
            TrumpVo trumpById = Singleton<TrumpMode>.Instance.GetTrumpById(id);
            trumpById.setUnEmbedMarks(markId);
            DataUpdate(UPDATE_ALL);
            DataUpdate(UPDATE_RED);
        }
    }
}
