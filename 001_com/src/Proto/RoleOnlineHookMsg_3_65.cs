/*
 * Decodes an online hook reply: a status code, then the experience value.
 */
using System.IO;
using PCustomDataType;
using Proto;
namespace Proto {
//tolua_begin
public class RoleOnlineHookMsg_3_65 : BaseProto
{
    public ushort code;
    public uint exp;

    public static int getCode()
    {
		
        // 833 is 3 × 256 + 65.
        return 833;
    }
    public void read(MemoryStream msdata)
    {
        code = proto_util.readUShort(msdata);
        exp = proto_util.readUInt(msdata);
    }
}
//tolua_end

}
