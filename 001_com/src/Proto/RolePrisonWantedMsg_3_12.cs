/*
 * Decodes the wanted notice as a single status code.
 */
using System.IO;
using PCustomDataType;
using Proto;
namespace Proto {
//tolua_begin
//非罪犯攻击罪犯，罪犯被通缉
public class RolePrisonWantedMsg_3_12 : BaseProto
{
    public ushort code;

    public static int getCode()
    {
		
        // 780 is 3 × 256 + 12.
        return 780;
    }
    public void read(MemoryStream msdata)
    {
        code = proto_util.readUShort(msdata);
    }
}
//tolua_end

}
