/*
 * Decodes a rebirth reply: a status code and then the rebirth level, both unsigned shorts.
 */
using System.IO;
using PCustomDataType;
using Proto;
namespace Proto {
//tolua_begin
public class RoleRebirthMsg_3_54 : BaseProto
{
    public ushort code;
    public ushort rebirthLvl;

    public static int getCode()
    {
		
        // 822 is 3 × 256 + 54.
        return 822;
    }
    public void read(MemoryStream msdata)
    {
        code = proto_util.readUShort(msdata);
        rebirthLvl = proto_util.readUShort(msdata);
    }
}
//tolua_end

}
