/*
 * Decodes a reply whose only payload is a ushort result code, which read stores in code; getCode
 * returns a fixed constant for this message type.
 */
using System.IO;
namespace Proto
{
using XLua;

    [Hotfix]
    public class GuildModifyAnnouncementMsg_31_5 : BaseProto
    {
        public ushort code;



        public GuildModifyAnnouncementMsg_31_5() : base()
        {
        }

        public static int getCode()
        {
            return 7941;

        }



        /// <summary>
        /// Declared with new, so it hides BaseProto.read; a call made through a BaseProto-typed
        /// reference runs the base method instead of this one.
        /// </summary>
        public new void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
        }
    }
}
