/*
 * Decodes a point update: a one-byte type followed by the point amount.
 */
using System.IO;
using PCustomDataType;
using Proto;
namespace Proto {
//tolua_begin
public class RolePointMsg_3_51 : BaseProto
{
    public byte type;
    public uint point;

    public static int getCode()
    {
		
        // 819 is 3 × 256 + 51.
        return 819;
    }
    public void read(MemoryStream msdata)
    {
        type = proto_util.readUByte(msdata);
        point = proto_util.readUInt(msdata);
    }
}
//tolua_end

}
