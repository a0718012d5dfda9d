/*
 * Decodes a ushort code followed by a list of PTreaBagSelect entries stored in selectInfo; getCode
 * returns 0x7805, which is 120*256+5.
 */
using Proto;
using System.Collections.Generic;
using System.IO;

namespace Proto
{
    public class TreasureBagResetMsg_120_5 : BaseProto
    {
        //=====auto create don't modify=====
        public ushort code;
        public List<PCustomDataType.PTreaBagSelect> selectInfo;

        public TreasureBagResetMsg_120_5()
        {
            selectInfo = new List<PCustomDataType.PTreaBagSelect>();
        }

        public static int getCode()
        {
            return 0x7805;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            // readLoop begins right after the two-byte code is consumed, so code must stay first.
            PCustomDataType.PTreaBagSelect.readLoop(msdata, selectInfo);
        }
    }
}
