/*
 * Decodes a ushort code and then a list of PTreaBagSelect entries in selected. The constructor
 * creates the list so readLoop always gets a non-null target.
 */
using Proto;
using System.Collections.Generic;
using System.IO;

namespace Proto
{
    public class TreasureBagSelectMsg_120_3 : BaseProto
    {
        //=====auto create don't modify=====
        public ushort code;
        public List<PCustomDataType.PTreaBagSelect> selected;

        public TreasureBagSelectMsg_120_3()
        {
            selected = new List<PCustomDataType.PTreaBagSelect>();
        }

        public static int getCode()
        {
            // 0x7803 equals 120*256+3, matching the 120_3 suffix.
            return 0x7803;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            PCustomDataType.PTreaBagSelect.readLoop(msdata, selected);
        }
    }
}
