/*
 * Decodes two lists in a row that share one element type, PTreaBagSelect: first selected, then
 * selectInfo.
 */
using Proto;
using System.Collections.Generic;
using System.IO;

namespace Proto
{
    public class TreasureBagSelectInfoMsg_120_2 : BaseProto
    {
        //=====auto create don't modify=====
        public List<PCustomDataType.PTreaBagSelect> selected;
        /// <summary>
        /// 区间信息
        /// </summary>
        public List<PCustomDataType.PTreaBagSelect> selectInfo;

        public TreasureBagSelectInfoMsg_120_2()
        {
            selected = new List<PCustomDataType.PTreaBagSelect>();
            selectInfo = new List<PCustomDataType.PTreaBagSelect>();
        }

        public static int getCode()
        {
            return 0x7802;
        }

        public void read(MemoryStream msdata)
        {
            // Both lists use the same readLoop, so only the call order tells them apart. Swapping
            // these lines would put each list's entries into the other field.
            PCustomDataType.PTreaBagSelect.readLoop(msdata, selected);
            PCustomDataType.PTreaBagSelect.readLoop(msdata, selectInfo);
        }
    }
}
