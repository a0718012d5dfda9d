/*
 * Decodes message 3596, reading just a ushort result code from the stream into code.
 */
using System.IO;
using Proto;

namespace Proto
{
    public class SmeltPolishSaveMsg_14_12 : BaseProto
    {
        public static int getCode()
        {
            return 3596;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
        }

        public ushort code;
    }
}
