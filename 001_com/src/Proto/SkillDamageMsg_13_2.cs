/*
 * Decodes a skill damage event: a seq byte, the skill id, a type byte and the ulong actId, then a
 * counted list of PDamage entries.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto
{
	/// <summary>
	/// [ 13-2 ] 技能伤害
	/// </summary>
    public class SkillDamageMsg_13_2 : BaseProto
    {		
    	public byte seq;
    	public uint skillId;
    	public byte type;
    	public ulong actId;
    	public List<PCustomDataType.PDamage> damage;
    
    	/// <summary>
    	/// damage is created here because read fills it through PDamage.readLoop and does not
    	/// assign a new list.
    	/// </summary>
    	public SkillDamageMsg_13_2()
    	{
        			damage = new List<PCustomDataType.PDamage>();
    				}
    	
    	/// <summary>
    	/// 3330 is 13 × 256 + 2.
    	/// </summary>
    	public static new int getCode()
        {
            return 3330;
        }
		
        public void read(MemoryStream msdata)
        {
			seq = proto_util.readUByte(msdata);
						skillId = proto_util.readUInt(msdata);
						type = proto_util.readUByte(msdata);
						actId = proto_util.readULong(msdata);
						PCustomDataType.PDamage.readLoop(msdata, damage);
						        }
		
    }
}
