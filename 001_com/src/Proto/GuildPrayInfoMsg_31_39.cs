/*
 * Decodes three single-byte values, prayTimes, maxPrayTimes and pos, in that fixed order; being
 * bytes, each holds 0 to 255.
 */
using System.IO;
namespace Proto
{
using XLua;

    [Hotfix]
    public class GuildPrayInfoMsg_31_39 : BaseProto
    {
        public byte prayTimes;

        public byte maxPrayTimes;

        public byte pos;



        public GuildPrayInfoMsg_31_39() : base()
        {
        }

        public static int getCode()
        {
            return 7975;

        }



        /// <summary>
        /// The order of the three reads must match the sender's layout, since nothing in the stream
        /// tells the fields apart.
        /// </summary>
        public new void read(MemoryStream msdata)
        {
            prayTimes = proto_util.readUByte(msdata);
            maxPrayTimes = proto_util.readUByte(msdata);
            pos = proto_util.readUByte(msdata);
        }
    }
}
