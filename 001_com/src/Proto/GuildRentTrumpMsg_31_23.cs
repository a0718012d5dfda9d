/*
 * Decodes two uint values, code then id. With no base class, read is a plain method; code here is
 * a uint rather than a ushort.
 */
using System.IO;
namespace Proto
{
using XLua;

    [Hotfix]
    public class GuildRentTrumpMsg_31_23
    {

        public uint code;

        public uint id;



        public GuildRentTrumpMsg_31_23() : base()
        {
        }

        public static int getCode()
        {
            return 7959;

        }



        public void read(MemoryStream msdata)
        {
            code = proto_util.readUInt(msdata);
            id = proto_util.readUInt(msdata);
        }
    }
}
