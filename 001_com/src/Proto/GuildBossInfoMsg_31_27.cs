/*
 * Decodes the guild boss status: six single-byte fields followed by the boss's current and maximum
 * health. All eight values come from one stream in declaration order, so moving or removing any
 * read shifts every field after it.
 */
using System.IO;
using PCustomDataType;
using Proto;
namespace Proto {
//tolua_begin
//公会BOSS信息
public class GuildBossInfoMsg_31_27 : BaseProto
{
	//批次ID(PBuffCsv 1 ~ N)
    public byte seqId;
	//BOSS是否开启
    public byte isOpen;
	//当前进入BOSS人数
    public byte peopleNum;
	//当前人数已满
    public byte roomFull;
	//可进入BOSS次数
    public byte enterTimes;
	//累计进入展示次数
    public byte totalEnterTimes;
	//Boss血量
    public uint bossHp;
	//Boss血量上限
    public uint bossHpFull;

    public static int getCode()
    {
		
        // 7963 is 31 × 256 + 27.
        return 7963;
    }
    public void read(MemoryStream msdata)
    {
        seqId = proto_util.readUByte(msdata);
		
        isOpen = proto_util.readUByte(msdata);
		
        peopleNum = proto_util.readUByte(msdata);
		
        roomFull = proto_util.readUByte(msdata);
		
        enterTimes = proto_util.readUByte(msdata);
		
        totalEnterTimes = proto_util.readUByte(msdata);
		
        // The two health values are the only unsigned integers here and are read after all six
        // byte fields.
        bossHp = proto_util.readUInt(msdata);
		
        bossHpFull = proto_util.readUInt(msdata);
    }
}
//tolua_end

}
