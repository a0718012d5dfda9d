/*
 * Decodes a ushort result code followed by a uint id, read by position in that order.
 */
using System.IO;
namespace Proto
{
using XLua;

    [Hotfix]
    public class GuildStorageDelMsg_31_59 : BaseProto
    {
        public ushort code;

        public uint id;



        public GuildStorageDelMsg_31_59() : base()
        {
        }

        public static int getCode()
        {
            return 7995;

        }



        public new void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            id = proto_util.readUInt(msdata);
        }
    }
}
