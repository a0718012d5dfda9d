/*
 * Decodes the vigour gift claim reply as a single status code.
 */
using System.IO;
using PCustomDataType;
using Proto;
namespace Proto {
//tolua_begin
//领取体力礼包
public class RoleVigourGiftGetMsg_3_39 : BaseProto
{
    public ushort code;

    public static int getCode()
    {
		
        // 807 is 3 × 256 + 39.
        return 807;
    }
    public void read(MemoryStream msdata)
    {
        code = proto_util.readUShort(msdata);
    }
}
//tolua_end

}
