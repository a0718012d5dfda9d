/*
 * Decodes a life-steal skill effect: a type byte, the ulong rid and the ulong amount of HP added.
 */
using System.IO;

namespace Proto
{
	/// <summary>
	/// [ 13-15 ] 对自已技效果-吸血
	/// </summary>
    public class SkillAbsorbHpMsg_13_15 : BaseProto
    {		
    	public byte type;
    	public ulong rid;
    	public ulong addHp;
    	
    	public SkillAbsorbHpMsg_13_15()
    	{
        				}
    	
    	/// <summary>
    	/// 3343 is 13 × 256 + 15, which matches [13-15].
    	/// </summary>
    	public static new int getCode()
        {
            return 3343;
        }
		
        public void read(MemoryStream msdata)
        {
			type = proto_util.readUByte(msdata);
						rid = proto_util.readULong(msdata);
						addHp = proto_util.readULong(msdata);
						        }
		
    }
}
