/*
 * Decodes one PKeyValue, which reads its own fields from the stream into the time object created
 * along with the message.
 */
using System.IO;
using PCustomDataType;
using Proto;
namespace Proto {
//tolua_begin
public class RoleOffHookUpdateMsg_3_56 : BaseProto
{
    public PCustomDataType.PKeyValue time = new PCustomDataType.PKeyValue();

    public static int getCode()
    {
		
        // 824 is 3 × 256 + 56.
        return 824;
    }
    public void read(MemoryStream msdata)
    {
        time.read(msdata);
    }
}
//tolua_end

}
