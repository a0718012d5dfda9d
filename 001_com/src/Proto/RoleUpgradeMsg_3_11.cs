/*
 * Decodes a level update: the level, then the current and full experience as 64-bit unsigned
 * values.
 */
using System.IO;
using PCustomDataType;
using Proto;
namespace Proto {
//tolua_begin
public class RoleUpgradeMsg_3_11 : BaseProto
{
    public ushort lvl;
    public ulong exp;
    public ulong expFull;

    public static int getCode()
    {
		
        // 779 is 3 × 256 + 11.
        return 779;
    }
    public void read(MemoryStream msdata)
    {
        lvl = proto_util.readUShort(msdata);
        exp = proto_util.readULong(msdata);
        expFull = proto_util.readULong(msdata);
    }
}
//tolua_end

}
