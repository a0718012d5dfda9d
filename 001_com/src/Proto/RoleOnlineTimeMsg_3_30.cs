/*
 * Decodes the role's online time and adult-threshold flag, reading the time first.
 */
using System.IO;
using PCustomDataType;
using Proto;
namespace Proto {
//tolua_begin
public class RoleOnlineTimeMsg_3_30 : BaseProto
{
	//在线时间,单位:s
    public uint time;
	//是否达到成年时间阈值,0  未到达,1 已到达
    public byte cm;

    public static int getCode()
    {
		
        // 798 is 3 × 256 + 30.
        return 798;
    }
    public void read(MemoryStream msdata)
    {
        time = proto_util.readUInt(msdata);
        cm = proto_util.readUByte(msdata);
    }
}
//tolua_end

}
