/*
 * Decodes a response from the stream: a ushort code, a uint goods value, then a list of
 * PDiggerTreasure entries that PDiggerTreasure.readLoop fills.
 */
namespace Proto
{
    using PCustomDataType;
    using System.Collections.Generic;
    using System.IO;

    public class DiggerDoMsg_67_2 : BaseProto
    {
        public ushort code;
        public uint goods;
        public List<PDiggerTreasure> list;

        public DiggerDoMsg_67_2()
        {
            // Created here so read can hand readLoop a non-null list.
            this.list = new List<PDiggerTreasure>();
        }

        public static int getCode() => 
            0x4302;

        public void read(MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
            this.goods = proto_util.readUInt(msdata);
            PDiggerTreasure.readLoop(msdata, this.list);
        }
    }
}
