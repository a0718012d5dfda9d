/*
 * Decodes a single unsigned integer time value and declares no base class.
 */
using System.IO;
using PCustomDataType;
using Proto;
namespace Proto {
//tolua_begin
public class RoleOffHookTimeMsg_3_56
{
    public uint time;

    public static int getCode()
    {
		
        // 824 is 3 × 256 + 56, shared with RoleOffHookUpdateMsg_3_56.
        return 824;
    }
    public void read(MemoryStream msdata)
    {
        time = proto_util.readUInt(msdata);
    }
}
//tolua_end

}
