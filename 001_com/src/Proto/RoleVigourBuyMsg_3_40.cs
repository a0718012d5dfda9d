/*
 * Decodes the vigour purchase reply: a status code, then the currency type byte.
 */
using System.IO;
using PCustomDataType;
using Proto;
namespace Proto {
//tolua_begin
//C>S购买体力
public class RoleVigourBuyMsg_3_40 : BaseProto
{
    public ushort code;
	//1 元宝 2 金币
    public byte type;

    public static int getCode()
    {
		
        // 808 is 3 × 256 + 40.
        return 808;
    }
    public void read(MemoryStream msdata)
    {
        code = proto_util.readUShort(msdata);
        type = proto_util.readUByte(msdata);
    }
}
//tolua_end

}
