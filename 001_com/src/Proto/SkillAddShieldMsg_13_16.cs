/*
 * Decodes a shield placed by a skill: the ulong id, the skill id, the ushort x and y coordinates
 * and the shield's ulong hp, read in that order.
 */
using System.IO;

namespace Proto
{
	/// <summary>
	/// [ 13-16 ] 技能线下护盾
	/// </summary>
    public class SkillAddShieldMsg_13_16 : BaseProto
    {		
    	public ulong id;
    	public uint skillId;
    	public ushort x;
    	public ushort y;
    	public ulong hp;
    	
    	public SkillAddShieldMsg_13_16()
    	{
        				}
    	
    	/// <summary>
    	/// 3344 is 13 × 256 + 16.
    	/// </summary>
    	public static new int getCode()
        {
            return 3344;
        }
		
        public void read(MemoryStream msdata)
        {
			id = proto_util.readULong(msdata);
						skillId = proto_util.readUInt(msdata);
						x = proto_util.readUShort(msdata);
						y = proto_util.readUShort(msdata);
						hp = proto_util.readULong(msdata);
						        }
		
    }
}
