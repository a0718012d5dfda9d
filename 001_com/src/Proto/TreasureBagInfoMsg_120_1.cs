/*
 * Decodes the largest message in this group: six uint values followed by four lists, each filled
 * by its element type's readLoop. The constructor creates all four lists, so none is null before
 * or after read. read takes every value from one stream in a fixed sequence, so each field relies
 * on all earlier ones having been consumed exactly.
 */
using Proto;
using System.Collections.Generic;
using System.IO;

namespace Proto
{
    public class TreasureBagInfoMsg_120_1 : BaseProto
    {
        //=====auto create don't modify=====
        public uint expire;
        /// <summary>
        /// 付费重置需要的钻石
        /// </summary>
        public uint payDiam;
        /// <summary>
        /// 再聚一聚需要的钻石
        /// </summary>
        public uint resetDiam;
        /// <summary>
        /// drawTimes, remainDrawTimes and resetTimes are read as separate uints; nothing here
        /// derives one from another.
        /// </summary>
        public uint drawTimes;
        public uint remainDrawTimes;
        public uint resetTimes;
        public List<PCustomDataType.PTreaExtraReward> extraReward;
        public List<PCustomDataType.PTreaBagSelect> selected;
        /// <summary>
        /// 个人抽取日志
        /// </summary>
        public List<PCustomDataType.PGoodsSimple> myDrawLog;
        /// <summary>
        /// 全服抽取日志
        /// </summary>
        public List<PCustomDataType.PTreaBagLog> globalDrawLog;

        public TreasureBagInfoMsg_120_1()
        {
            extraReward = new List<PCustomDataType.PTreaExtraReward>();
            selected = new List<PCustomDataType.PTreaBagSelect>();
            myDrawLog = new List<PCustomDataType.PGoodsSimple>();
            globalDrawLog = new List<PCustomDataType.PTreaBagLog>();
        }

        public static int getCode()
        {
            return 0x7801;
        }

        public void read(MemoryStream msdata)
        {
            // The six scalar reads come first; adding or moving one would shift the start of every
            // list below.
            expire = proto_util.readUInt(msdata);
            payDiam = proto_util.readUInt(msdata);
            resetDiam = proto_util.readUInt(msdata);
            drawTimes = proto_util.readUInt(msdata);
            remainDrawTimes = proto_util.readUInt(msdata);
            resetTimes = proto_util.readUInt(msdata);
            // The lists are read in the order extraReward, selected, myDrawLog, then
            // globalDrawLog, and that order must match the stream.
            PCustomDataType.PTreaExtraReward.readLoop(msdata, extraReward);
            PCustomDataType.PTreaBagSelect.readLoop(msdata, selected);
            PCustomDataType.PGoodsSimple.readLoop(msdata, myDrawLog);
            PCustomDataType.PTreaBagLog.readLoop(msdata, globalDrawLog);
        }
    }
}
