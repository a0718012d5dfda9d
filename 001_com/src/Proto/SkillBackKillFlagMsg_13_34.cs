/*
 * Decodes a counter-kill mark for the tower mode, sent as a type byte and a ulong id.
 */
using System.IO;

namespace Proto
{
	/// <summary>
	/// [ 13-34 ] 弑神之塔 反杀标记
	/// </summary>
    public class SkillBackKillFlagMsg_13_34 : BaseProto
    {		
    	public byte type;
    	public ulong id;
    	
    	public SkillBackKillFlagMsg_13_34()
    	{
        				}
    	
    	/// <summary>
    	/// 3362 is 13 × 256 + 34, which matches [13-34].
    	/// </summary>
    	public static new int getCode()
        {
            return 3362;
        }
		
        public void read(MemoryStream msdata)
        {
			type = proto_util.readUByte(msdata);
						id = proto_util.readULong(msdata);
						        }
		
    }
}
