/*
 * Decodes two byte fields, type then remain, each ranging from 0 to 255; getCode returns 0x7807,
 * which is 120*256+7.
 */
using Proto;
using System.IO;

namespace Proto
{
    public class TreasureBagTimesUpdateMsg_120_7 : BaseProto
    {
        //=====auto create don't modify=====
        public byte type;
        public byte remain;

        public TreasureBagTimesUpdateMsg_120_7()
        {
        }

        public static int getCode()
        {
            return 0x7807;
        }

        public void read(MemoryStream msdata)
        {
            type = proto_util.readUByte(msdata);
            remain = proto_util.readUByte(msdata);
        }
    }
}
