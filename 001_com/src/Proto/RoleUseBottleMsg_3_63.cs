/*
 * Defines a message with no body; read takes nothing from the stream.
 */
using System.IO;
using PCustomDataType;
using Proto;
namespace Proto {
//tolua_begin
public class RoleUseBottleMsg_3_63 : BaseProto
{
    public static int getCode()
    {
		
        // 831 is 3 × 256 + 63.
        return 831;
    }
    public void read(MemoryStream msdata)
    {
    }
}
//tolua_end

}
