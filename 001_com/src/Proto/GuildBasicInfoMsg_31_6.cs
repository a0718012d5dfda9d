/*
 * Decodes basic guild information: after the status code, the nested PGuildBase and then the
 * PGuildOtherInfo each read their own part of the same stream.
 */
using System.IO;
using PCustomDataType;
using Proto;
namespace Proto {
//tolua_begin
//公会基本信息
public class GuildBasicInfoMsg_31_6 : BaseProto
{
    public ushort code;
    public PCustomDataType.PGuildBase info = new PCustomDataType.PGuildBase();
    public PCustomDataType.PGuildOtherInfo other = new PCustomDataType.PGuildOtherInfo();

    public static int getCode()
    {
		
        // 7942 is 31 × 256 + 6.
        return 7942;
    }
    public void read(MemoryStream msdata)
    {
		
        code = proto_util.readUShort(msdata);
        // The two nested objects share one stream, so info must be read before other or each would
        // start at the wrong place.
        info.read(msdata);
        other.read(msdata);
    }
}
//tolua_end

}
