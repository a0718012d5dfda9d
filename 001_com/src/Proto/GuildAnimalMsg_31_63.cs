/*
 * Decodes a guild animal update; read takes the level, the experience and the feed flag from the
 * stream in that order.
 */
using System.IO;
using PCustomDataType;
using Proto;
namespace Proto {
//tolua_begin
//公会动物
public class GuildAnimalMsg_31_63 : BaseProto
{
	//动物等级
    public byte lvl;
	//动物经验
    public uint exp;
	//动物是否喂养
    public byte isFeed;

    public static int getCode()
    {
		
        // 7999 is 31 × 256 + 63, the two numbers in the class name.
        return 7999;
    }
    public void read(MemoryStream msdata)
    {
        lvl = proto_util.readUByte(msdata);
		
        exp = proto_util.readUInt(msdata);
		
        isFeed = proto_util.readUByte(msdata);
    }
}
//tolua_end

}
