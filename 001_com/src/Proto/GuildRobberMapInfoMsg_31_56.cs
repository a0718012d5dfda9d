/*
 * Decodes a uint npc followed by two bytes, num and maxNum, in that order; both byte fields range
 * from 0 to 255.
 */
using System.IO;
namespace Proto
{
using XLua;

    [Hotfix]
    public class GuildRobberMapInfoMsg_31_56 : BaseProto
    {
        public uint npc;

        public byte num;

        public byte maxNum;



        public GuildRobberMapInfoMsg_31_56() : base()
        {
        }

        public static int getCode()
        {
            return 7992;

        }



        public new void read(MemoryStream msdata)
        {
            npc = proto_util.readUInt(msdata);
            num = proto_util.readUByte(msdata);
            maxNum = proto_util.readUByte(msdata);
        }
    }
}
