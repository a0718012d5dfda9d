/*
 * Decodes a revive reply: the status code, the revive type, the role ID, and then the x and y
 * coordinates, read in that order.
 */
using System.IO;
using PCustomDataType;
using Proto;
namespace Proto {
//tolua_begin
public class RoleReviveMsg_3_20 : BaseProto
{
    public ushort code;
    public byte type;
    //角色ID
    public ulong id;
    public ushort x;
    public ushort y;

    public static int getCode()
    {
		
        // 788 is 3 × 256 + 20.
        return 788;
    }
    public void read(MemoryStream msdata)
    {
        code = proto_util.readUShort(msdata);
        type = proto_util.readUByte(msdata);
        // The role ID is read as a 64-bit unsigned value, wider than every other field here.
        id = proto_util.readULong(msdata);
        x = proto_util.readUShort(msdata);
        y = proto_util.readUShort(msdata);
    }
}
//tolua_end

}
